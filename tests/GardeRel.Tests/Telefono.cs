using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace GardeRel.Tests
{
    /// <summary>
    /// Runs the app's start (GardeRel.Linux) as a user does: its own data folder, the settings
    /// given, and the typed commands; returns what the screen printed.
    /// </summary>
    public sealed class Telefono : IDisposable
    {
        public string Datos { get; } = Directory.CreateTempSubdirectory("garderel-prueba-").FullName;

        static string Raiz()
        {
            var carpeta = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(carpeta.FullName, "GardeRel.sln")))
            {
                carpeta = carpeta.Parent;
            }
            return carpeta.FullName;
        }

        public static string Compilado(string proyecto)
        {
            string configuracion = AppContext.BaseDirectory.Contains("/Release/") ? "Release" : "Debug";
            return Path.Combine(Raiz(), proyecto, "bin", configuracion, "net10.0", Path.GetFileName(proyecto) + ".dll");
        }

        public void GuardarSesion(string json) => File.WriteAllText(Path.Combine(Datos, "sessionData"), json);

        public bool HaySesion => File.Exists(Path.Combine(Datos, "sessionData"));

        public string Correr(string api, params string[] comandos) => CorrerEn(api, null, comandos);

        /// <summary>Runs with the stand-in location service answering `lat,lon`.</summary>
        public string CorrerEn(string api, string ubicacion, params string[] comandos)
        {
            var inicio = new ProcessStartInfo("dotnet", "\"" + Compilado("GardeRel.Linux") + "\"")
            {
                RedirectStandardInput = true,
                StandardInputEncoding = new System.Text.UTF8Encoding(false),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            inicio.Environment["GARDEREL_DATOS"] = Datos;
            inicio.Environment.Remove("GARDEREL_API");
            inicio.Environment.Remove("GARDEREL_UBICACION");
            if (api != null)
            {
                inicio.Environment["GARDEREL_API"] = api;
            }
            if (ubicacion != null)
            {
                inicio.Environment["GARDEREL_UBICACION"] = ubicacion;
            }
            using (var proceso = Process.Start(inicio))
            {
                var error = proceso.StandardError.ReadToEndAsync();
                var salida = proceso.StandardOutput.ReadToEndAsync();
                foreach (var comando in comandos.Concat(new[] { "salir" }))
                {
                    proceso.StandardInput.WriteLine(comando);
                }
                proceso.StandardInput.Close();
                if (!proceso.WaitForExit(180000))
                {
                    proceso.Kill(true);
                    throw new TimeoutException("la app no terminó:\n" + salida.Result);
                }
                return salida.Result + error.Result;
            }
        }

        /// <summary>The screen printed after the last command.</summary>
        public static string Ultima(string salida)
        {
            int desde = salida.LastIndexOf("\n> ", StringComparison.Ordinal);
            var resto = desde < 0 ? salida : salida.Substring(desde + 1);
            return string.Join("\n", resto.Split('\n').Skip(1).TakeWhile(l => !l.StartsWith("> salir")));
        }

        /// <summary>The screen printed after the given command (its first occurrence from the end).</summary>
        public static string Tras(string salida, string comando)
        {
            int desde = salida.LastIndexOf("> " + comando + "\n", StringComparison.Ordinal);
            if (desde < 0)
            {
                return "";
            }
            var lineas = salida.Substring(desde).Split('\n').Skip(1);
            return string.Join("\n", lineas.TakeWhile(l => !l.StartsWith("> ")));
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Datos, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
