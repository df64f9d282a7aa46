/*
 * Starts the built GardeRel.Linux app as a child process for each run. Each run gets its own
 * temporary data folder, and the API and location addresses go in as environment variables.
 * Commands are written to standard input one per line, ending with salir, and output is collected
 * line by line. The app echoes each command as a '> command' line, which Ultima and Tras use to
 * cut the output into screens. A pause marker lets a test act mid-run once the app has caught up.
 */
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
        /// <summary>
        /// Each instance gets a new folder, so runs of different instances never share a session
        /// file. Dispose deletes the folder.
        /// </summary>
        public string Datos { get; } = Directory.CreateTempSubdirectory("garderel-prueba-").FullName;

        /// <summary>
        /// Walks up from the test binaries until it reaches a folder that holds GardeRel.sln.
        /// </summary>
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
            // Uses the same configuration as the tests. For example, Compilado("GardeRel.Linux")
            // gives <root>/GardeRel.Linux/bin/Debug/net10.0/GardeRel.Linux.dll when the tests run
            // from a Debug folder.
            string configuracion = AppContext.BaseDirectory.Contains("/Release/") ? "Release" : "Debug";
            return Path.Combine(Raiz(), proyecto, "bin", configuracion, "net10.0", Path.GetFileName(proyecto) + ".dll");
        }

        /// <summary>A closed local port: the app's requests fail at once, as with no backend.</summary>
        public const string SinServidor = "http://127.0.0.1:9/api/";

        /// <summary>The profile the seed's user ana@correo.com gets when signing in.</summary>
        public const string Ana = "{\"ID\":\"1\",\"NOMBRE_COMPLETO\":\"Ana Pérez\",\"CORREO\":\"ana@correo.com\",\"TELEFONO_PRINCIPAL\":\"3001234567\",\"CIUDAD_ID\":\"1\",\"DIRECCION_TIPOVIA_ID\":\"1\",\"DIR_VIAPRINCIPAL\":\"45\",\"DIR_VIASECUNDARIA\":\"12\",\"DIR_NUMERO\":\"30\",\"DIR_ESPECIFICACION\":\"Apto 301\",\"BARRIO\":\"Chapinero\",\"TELEFONO_SECUNDARIO\":\"\",\"URL_IMAGEN\":\"\",\"puntos_go\":\"120\"}";

        /// <summary>
        /// The app reads sessionData in its data folder as the stored profile, so writing it before
        /// a run starts the app signed in.
        /// </summary>
        public void GuardarSesion(string json) => File.WriteAllText(Path.Combine(Datos, "sessionData"), json);

        public string Sesion => HaySesion ? File.ReadAllText(Path.Combine(Datos, "sessionData")) : null;

        public bool HaySesion => File.Exists(Path.Combine(Datos, "sessionData"));

        public string Correr(string api, params string[] comandos) => CorrerEn(api, null, comandos);

        public string Correr(string api, string[] primeros, params string[] comandos) => CorrerEn(api, null, primeros.Concat(comandos).ToArray());

        /// <summary>
        /// Never sent as written: it marks where CorrerConPausa stops to run its action.
        /// </summary>
        public const string Pausa = "||";

        /// <summary>Runs the commands; at each `Pausa` it waits until the app has shown what came before, then runs the action.</summary>
        public string CorrerConPausa(string api, Action pausa, params string[] comandos) => CorrerEn(api, null, comandos, pausa);

        /// <summary>Runs with the stand-in location service answering `lat,lon`.</summary>
        public string CorrerEn(string api, string ubicacion, params string[] comandos) => CorrerEn(api, ubicacion, comandos, null);

        string CorrerEn(string api, string ubicacion, string[] comandos, Action pausa)
        {
            var inicio = new ProcessStartInfo("dotnet", "\"" + Compilado("GardeRel.Linux") + "\"")
            {
                RedirectStandardInput = true,
                StandardInputEncoding = new System.Text.UTF8Encoding(false),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // The inherited GARDEREL_API and GARDEREL_UBICACION are removed first. That way a
            // value in the test host's environment cannot reach the app when the matching argument
            // is null.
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
                // Standard error is drained in the background, so a full error pipe cannot stall
                // the app while its output is read.
                var error = proceso.StandardError.ReadToEndAsync();
                var salida = new System.Text.StringBuilder();
                // Output lines arrive on another thread, so every access to the builder takes the
                // lock.
                proceso.OutputDataReceived += (s, e) => { lock (salida) { salida.Append(e.Data).Append('\n'); } };
                proceso.BeginOutputReadLine();
                string Leido() { lock (salida) { return salida.ToString(); } }
                int pausas = 0;
                // salir is always appended, so the app ends after the script.
                foreach (var comando in comandos.Concat(new[] { "salir" }))
                {
                    if (comando != Pausa)
                    {
                        proceso.StandardInput.WriteLine(comando);
                        continue;
                    }
                    // At a pause the app is sent pantalla, and the loop waits until the number of
                    // echoed '> pantalla' lines reaches the pauses so far. It polls every 50 ms
                    // for up to 120 seconds, and the action then runs even if the wait timed out.
                    proceso.StandardInput.WriteLine("pantalla");
                    proceso.StandardInput.Flush();
                    pausas++;
                    var limite = DateTime.UtcNow.AddSeconds(120);
                    while (System.Text.RegularExpressions.Regex.Matches(Leido(), "^> pantalla$", System.Text.RegularExpressions.RegexOptions.Multiline).Count < pausas && DateTime.UtcNow < limite)
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    pausa();
                }
                // Closing input marks the end of the script.
                proceso.StandardInput.Close();
                // If the app has not ended within 180 seconds, its process tree is killed and the
                // output so far goes into the exception.
                if (!proceso.WaitForExit(180000))
                {
                    proceso.Kill(true);
                    throw new TimeoutException("la app no terminó:\n" + Leido());
                }
                // The parameterless wait also lets the asynchronous output events finish, so
                // trailing lines are not lost.
                proceso.WaitForExit();
                // Standard error is appended after standard output, so its text can appear at the
                // end of the last screen.
                return Leido() + error.Result;
            }
        }

        /// <summary>The screen printed after the last command before `salir`.</summary>
        public static string Ultima(string salida)
        {
            // Example: for '…\n> tocar Iniciar\nscreen\n> salir\n' it cuts at '> salir', finds the
            // '\n> tocar Iniciar' line and returns 'screen\n'. With no salir echo it works on the
            // whole output. With no command line before the cut it returns everything before the
            // cut.
            int fin = salida.LastIndexOf("> salir", StringComparison.Ordinal);
            var antes = fin < 0 ? salida : salida.Substring(0, fin);
            int desde = antes.LastIndexOf("\n> ", StringComparison.Ordinal);
            return desde < 0 ? antes : antes.Substring(antes.IndexOf('\n', desde + 1) + 1);
        }

        /// <summary>The screen printed after the command was typed (the first time, or the given time).</summary>
        public static string Tras(string salida, string comando, int vez = 1)
        {
            // Each round searches after the previous match, so vez 2 finds the second time the
            // command was typed. The '\n' after the command stops a longer command with the same
            // start from matching.
            int desde = -1;
            for (int i = 0; i < vez; i++)
            {
                desde = salida.IndexOf("> " + comando + "\n", desde + 1, StringComparison.Ordinal);
                if (desde < 0)
                {
                    // A command that was never echoed gives an empty screen.
                    return "";
                }
            }
            // Drops the echoed command line and keeps the lines up to the next '> ' line.
            var lineas = salida.Substring(desde).Split('\n').Skip(1);
            return string.Join("\n", lineas.TakeWhile(l => !l.StartsWith("> ")));
        }

        public void Dispose()
        {
            // A folder that cannot be deleted is left behind instead of failing the test.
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
