// Stand-in for the phone and its renderer: gives Xamarin.Forms a platform (main thread, timers,
// animation clock, text sizes, storage), and holds what the phone shows besides the page: the
// loading indicator, toasts, opened links, the clipboard and the picture the app asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Plataforma
{
    public static class Telefono
    {
        public const double Ancho = 375;
        public const double Alto = 667;

        public static Bucle Bucle { get; private set; }
        static TextWriter salida = Console.Out;

        /// <summary>Readies Xamarin.Forms on this thread, which becomes the phone's UI thread.</summary>
        public static void Iniciar(TextWriter escritor)
        {
            salida = escritor;
            Bucle = new Bucle();
            SynchronizationContext.SetSynchronizationContext(Bucle);
            Device.PlatformServices = new ServiciosPlataforma();
            Device.Info = new InfoPantalla();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(Bucle.Ticker);
            DependencyService.Register<ISystemResourcesProvider, RecursosSistema>();
            DependencyService.Register<IDeserializer, Propiedades>();
        }

        public static void Escribir(string linea)
        {
            salida.WriteLine(linea);
            salida.Flush();
        }

        static int cargando;

        /// <summary>The phone's own loading indicator, shown as a line on the screen.</summary>
        public static bool Cargando => cargando > 0;
        public static void MostrarCargando() => cargando++;
        public static void OcultarCargando() => cargando = Math.Max(0, cargando - 1);

        public static void Aviso(string mensaje) => Escribir("~ aviso: " + mensaje);

        public static string Portapapeles { get; private set; }

        public static void Copiar(string texto)
        {
            Portapapeles = texto;
            Escribir("~ portapapeles: " + texto);
        }

        static TaskCompletionSource<string> fotoPedida;

        /// <summary>The app asks for a picture: the user answers with the `foto` command.</summary>
        public static Task<string> PedirFoto()
        {
            fotoPedida = new TaskCompletionSource<string>();
            return fotoPedida.Task;
        }

        public static bool EsperaFoto => fotoPedida != null && !fotoPedida.Task.IsCompleted;

        public static bool EntregarFoto(string ruta)
        {
            if (!EsperaFoto)
            {
                return false;
            }
            fotoPedida.SetResult(ruta);
            return true;
        }
    }

    class ServiciosPlataforma : IPlatformServices
    {
        public bool IsInvokeRequired => !Telefono.Bucle.EsHiloUI;

        /// <summary>
        /// The theme is always Light here, while on a device Xamarin.Forms reports the theme chosen
        /// in the system settings.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// The platform is fixed as Android, so code that checks Device.RuntimePlatform takes its
        /// Android branch even though no Android system is running.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Telefono.Bucle.Encolar(action);

        public Ticker CreateTicker() => Telefono.Bucle.Ticker;

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 14;
                case NamedSize.Large: return 18;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Header: return 14;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>Nothing draws images here, so none is downloaded.</summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);

        public IIsolatedStorageFile GetUserStoreForApplication() => new AlmacenAislado();

        /// <summary>
        /// The link is only written to the output here; on a device Xamarin.Forms hands the URI to
        /// the system, which opens it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Telefono.Escribir("~ enlace abierto: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => Telefono.Bucle.Temporizador(interval, callback);

        public void QuitApplication() => Telefono.Escribir("~ la app se cierra");

        /// <summary>
        /// Text is measured as if every character were half the font size wide and a line 1.2
        /// times its height; other views take what they request, or a small default.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string texto = null;
            double fuente = 14;
            switch (view)
            {
                case Label label:
                    texto = label.FormattedText?.ToString() ?? label.Text;
                    fuente = label.FontSize;
                    break;
                case Button boton:
                    texto = boton.Text;
                    fuente = boton.FontSize;
                    break;
                case Entry entrada:
                    texto = string.IsNullOrEmpty(entrada.Text) ? entrada.Placeholder : entrada.Text;
                    fuente = entrada.FontSize;
                    break;
                case Picker selector:
                    texto = selector.SelectedItem?.ToString() ?? selector.Title;
                    fuente = selector.FontSize;
                    break;
            }
            if (fuente <= 0)
            {
                fuente = 14;
            }
            if (texto == null)
            {
                double w = view.WidthRequest >= 0 ? view.WidthRequest : 40;
                double h = view.HeightRequest >= 0 ? view.HeightRequest : 40;
                return new SizeRequest(new Size(w, h));
            }
            double anchoTexto = Math.Max(1, texto.Length) * fuente * 0.5;
            double lineas = 1;
            if (!double.IsInfinity(widthConstraint) && widthConstraint > 0 && anchoTexto > widthConstraint)
            {
                lineas = Math.Ceiling(anchoTexto / widthConstraint);
                anchoTexto = widthConstraint;
            }
            return new SizeRequest(new Size(anchoTexto, lineas * fuente * 1.2 + 4));
        }
    }

    class InfoPantalla : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Telefono.Ancho, Telefono.Alto);

        public override Size ScaledScreenSize => new Size(Telefono.Ancho, Telefono.Alto);

        public override double ScalingFactor => 1;
    }

    class RecursosSistema : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties live in memory for the run.</summary>
    class Propiedades : IDeserializer
    {
        static IDictionary<string, object> guardadas = new Dictionary<string, object>();

        /// <summary>
        /// Properties live only in this static dictionary, so they are lost when the process ends,
        /// unlike a device, where Xamarin.Forms saves them to a file in the app's storage.
        /// </summary>
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(guardadas));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            guardadas = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's isolated storage: a folder in the machine's temporary files.</summary>
    class AlmacenAislado : IIsolatedStorageFile
    {
        static readonly string raiz = Path.Combine(Path.GetTempPath(), "plataforma-almacen");

        string Ruta(string ruta) => Path.Combine(raiz, ruta);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Ruta(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Ruta(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Ruta(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Ruta(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Ruta(path)));
            return Task.FromResult<Stream>(new FileStream(Ruta(path), mode, access, share));
        }
    }
}
