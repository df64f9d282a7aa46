using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plataforma;
using SkiaSharp;

namespace GardeRel.Linux
{
    /// <summary>HTTP clients for APIServices; the phone counts their requests in flight.</summary>
    public class GestorHttp : IHttpManager
    {
        /// <summary>
        /// The timeout is read from gb.timeOutSec each time a client is made, so later clients pick
        /// up a changed value.
        /// </summary>
        public HttpClient createClient(string BaseUrl)
        {
            // The counting handler wraps the standard handler, so every request sent with this
            // client passes through it.
            return new HttpClient(new PeticionesContadas(new HttpClientHandler()))
            {
                BaseAddress = new Uri(BaseUrl),
                Timeout = TimeSpan.FromSeconds(gb.timeOutSec)
            };
        }

        class PeticionesContadas : DelegatingHandler
        {
            public PeticionesContadas(HttpMessageHandler interno) : base(interno)
            {
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The count goes up before sending and down in finally, so a failed or cancelled
                // request is still subtracted. Without this, Bombear would see a request in flight
                // forever and run on to its 120-second limit.
                Bucle.PeticionIniciada();
                try
                {
                    var respuesta = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    // The body is buffered while the request still counts as in flight, so the
                    // loop waits for the whole answer, not just its headers.
                    await respuesta.Content.LoadIntoBufferAsync().ConfigureAwait(false);
                    return respuesta;
                }
                finally
                {
                    // This also stamps the answer time that Bucle's RespuestaSinAtender compares
                    // with the last work run.
                    Bucle.PeticionTerminada();
                }
            }
        }
    }

    /// <summary>
    /// The app's files, kept as text files in the folder of the setting GARDEREL_DATOS (by default
    /// a folder under the user's home).
    /// </summary>
    public class GestorArchivos : IFileManager
    {
        /// <summary>
        /// The folder is resolved on every call, so a changed GARDEREL_DATOS takes effect on the
        /// next file operation. CreateDirectory does nothing when the folder already exists.
        /// </summary>
        static string Carpeta()
        {
            var carpeta = Environment.GetEnvironmentVariable("GARDEREL_DATOS");
            if (string.IsNullOrEmpty(carpeta))
            {
                carpeta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".garderel");
            }
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>
        /// A null or empty path means the data folder. SaveText, LoadText and LoadFile always use
        /// the data folder, while exist and delete accept another folder.
        /// </summary>
        static string Ruta(string filename, string path = "")
        {
            return Path.Combine(string.IsNullOrEmpty(path) ? Carpeta() : path, filename);
        }

        public bool SaveText(string filename, string text, bool overWrite = true)
        {
            // With overWrite false the text is appended; either way a missing file is created. The
            // result is true whenever no exception is thrown.
            if (overWrite)
            {
                File.WriteAllText(Ruta(filename), text);
            }
            else
            {
                File.AppendAllText(Ruta(filename), text);
            }
            return true;
        }

        public string LoadText(string filename)
        {
            // A missing file gives null rather than an exception.
            return File.Exists(Ruta(filename)) ? File.ReadAllText(Ruta(filename)) : null;
        }

        public Stream LoadFile(string filename)
        {
            // The caller owns the returned stream and must dispose it. A missing file gives null.
            return File.Exists(Ruta(filename)) ? File.OpenRead(Ruta(filename)) : null;
        }

        public bool exist(string filename, string path = "")
        {
            return File.Exists(Ruta(filename, path));
        }

        public bool delete(string filename, string documentsPath = "")
        {
            var ruta = Ruta(filename, documentsPath);
            if (!File.Exists(ruta))
            {
                return false;
            }
            File.Delete(ruta);
            return true;
        }

        public string getFullPath()
        {
            return Carpeta();
        }
    }

    /// <summary>The stand-in phone's screen, clipboard, settings and loading indicator.</summary>
    public class Utilidades : IUtilities
    {
        public void WriteLine(string str) => Console.Error.WriteLine(str);

        public string bundleVersion() => typeof(Utilidades).Assembly.GetName().Version.ToString(3);

        public double screenWidth() => Telefono.Ancho;

        public double screenHeight() => Telefono.Alto;

        public void hideStatusBar(bool hide)
        {
        }

        public double getStatusBarHeight() => 0;

        public double nonStaticConvertDpToPixels(double dp) => dp;

        public double nonStaticConvertPixelsToDp(double pixels) => pixels;

        public string getHardwareVersion() => Environment.OSVersion.ToString();

        public string baseAppUrl() => App.rutaUniversalApi;

        public void CopyToClipboard(string text) => Telefono.Copiar(text);

        public double NavigationPageHeight() => 56;

        public void OpenSettings() => Telefono.Escribir("~ se abren los ajustes del teléfono");

        public void StartLoading() => Telefono.MostrarCargando();

        public void StopLoading() => Telefono.OcultarCargando();

        /// <summary>
        /// Decodes the picture and encodes it again as a JPEG that fits the box, keeping its
        /// proportions; null when the path holds no picture.
        /// </summary>
        public Stream resizeImage(string path, float maxWidth, float maxHeight)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            using (var original = SKBitmap.Decode(path))
            {
                if (original == null)
                {
                    return null;
                }
                // The scale is capped at 1, so small pictures are never enlarged. For example,
                // 4000x3000 into a 1000x1000 box gives min(1, 0.25, 0.333) = 0.25, which is
                // 1000x750.
                float escala = Math.Min(1f, Math.Min(maxWidth / original.Width, maxHeight / original.Height));
                // Max(1, …) keeps each side at least one pixel. For example, a 1000x2 picture at
                // scale 0.25 would truncate to 250x0, and this makes it 250x1.
                var tamano = new SKImageInfo(Math.Max(1, (int)(original.Width * escala)), Math.Max(1, (int)(original.Height * escala)));
                using (var reducida = original.Resize(tamano, new SKSamplingOptions(SKFilterMode.Linear)))
                using (var imagen = SKImage.FromBitmap(reducida))
                using (var datos = imagen.Encode(SKEncodedImageFormat.Jpeg, 85))
                {
                    // The bytes are copied out, so the returned stream outlives the SKData,
                    // SKImage and bitmaps disposed here.
                    return new MemoryStream(datos.ToArray());
                }
            }
        }
    }

    /// <summary>Camera and gallery: the stand-in phone asks the user for a picture file.</summary>
    public class GestorMedios : IMediaManager
    {
        /// <summary>
        /// Both camera and gallery ask in the same way, and the three flags are ignored.
        /// </summary>
        public Task<MediaResult> takePictureAsync(bool onlyPhoto = false, bool original = false, bool editing = false) => Pedir();

        public Task<MediaResult> selectPictureAsync(bool onlyPhoto = false, bool original = false, bool editing = false) => Pedir();

        static async Task<MediaResult> Pedir()
        {
            var ruta = await Telefono.PedirFoto();
            // A null or missing path prints a note and gives null, as a cancelled pick would.
            if (!File.Exists(ruta))
            {
                Telefono.Escribir("(no existe la foto " + ruta + ")");
                return null;
            }
            ruta = Path.GetFullPath(ruta);
            // Two separate read streams on the same file, so each can be read and disposed on its
            // own. FileUri holds the absolute path.
            return new MediaResult
            {
                ImageStream = File.OpenRead(ruta),
                ImageStreamMostrar = File.OpenRead(ruta),
                FileUri = ruta
            };
        }
    }

    /// <summary>The stand-in phone grants camera and storage.</summary>
    public class Permisos : IPermissions
    {
        /// <summary>
        /// Every permission name is granted.
        /// </summary>
        public Task<bool> PermissionMethod(string permission) => Task.FromResult(true);
    }

    public class Avisos : IMessageToast
    {
        public void LongAlert(string message) => Telefono.Aviso(message);

        public void ShortAlert(string message) => Telefono.Aviso(message);
    }
}
