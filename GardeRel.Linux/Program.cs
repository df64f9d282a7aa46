using System;
using Plataforma;
using Xamarin.Forms;

namespace GardeRel.Linux
{
    /// <summary>
    /// The app's start on this machine, as a phone project would give it: the stand-in phone, the
    /// app's platform services, then App, driven by the commands typed on standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Telefono.Iniciar(Console.Out);
            DependencyService.Register<IHttpManager, GestorHttp>();
            DependencyService.Register<IFileManager, GestorArchivos>();
            DependencyService.Register<IUtilities, Utilidades>();
            DependencyService.Register<IMediaManager, GestorMedios>();
            DependencyService.Register<IPermissions, Permisos>();
            DependencyService.Register<IMessageToast, Avisos>();

            var pantalla = new Pantalla();
            var app = new App();
            var api = Environment.GetEnvironmentVariable("GARDEREL_API");
            if (!string.IsNullOrEmpty(api))
            {
                App.rutaUniversalApi = api;
            }
            pantalla.Ejecutar(app, Console.In);
            return 0;
        }
    }
}
