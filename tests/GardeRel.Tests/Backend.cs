using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

namespace GardeRel.Tests
{
    /// <summary>The backend of stubs/Servidor on a free 127.0.0.1 port, with its seed or a changed one.</summary>
    public sealed class Backend : IDisposable
    {
        readonly Process proceso;
        /// <summary>
        /// This is the path of the temporary seed file. It stays null when no seed change was
        /// given, so Dispose has nothing to delete.
        /// </summary>
        readonly string semilla;

        public string Api { get; }

        /// <summary>A seed change: the first professional (Laura Estilos) works only these hours.</summary>
        public static Action<JsonNode> Horas(string desde, string hasta) => semilla =>
        {
            // The returned delegate writes into the seed's first professional, so the seed needs
            // at least one entry in "profesionales".
            semilla["profesionales"][0]["desde"] = desde;
            semilla["profesionales"][0]["hasta"] = hasta;
        };

        public int Puerto { get; }

        /// <summary>Starts the backend on a free port, or on the given one (to replace a stopped backend).</summary>
        public Backend(Action<JsonNode> cambiarSemilla = null, int puerto = 0)
        {
            // Port 0 means pick a free one. A caller passes a stopped backend's Puerto to restart
            // on the same address, so a phone already pointed at the old Api keeps reaching the
            // new server.
            Puerto = puerto = puerto == 0 ? PuertoLibre() : puerto;
            string dll = Telefono.Compilado("stubs/Servidor");
            string argumentos = "\"" + dll + "\" --urls http://127.0.0.1:" + puerto;
            if (cambiarSemilla != null)
            {
                // The seed being changed is the semilla.json next to the compiled server dll.
                var nodo = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "semilla.json")));
                cambiarSemilla(nodo);
                semilla = Path.GetTempFileName();
                File.WriteAllText(semilla, nodo.ToJsonString());
                argumentos += " --semilla \"" + semilla + "\"";
            }
            proceso = Process.Start(new ProcessStartInfo("dotnet", argumentos) { UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is redirected and drained by an empty handler, so the child is never
            // blocked writing to a full pipe.
            proceso.OutputDataReceived += (s, e) => { };
            proceso.BeginOutputReadLine();
            Api = "http://127.0.0.1:" + puerto + "/api/";
            var limite = DateTime.UtcNow.AddSeconds(60);
            // The loop polls every 100 ms until a connection succeeds. The exception filter lets
            // the SocketException escape the constructor once 60 seconds have passed or the
            // process has exited.
            while (true)
            {
                try
                {
                    using (var cliente = new TcpClient("127.0.0.1", puerto))
                    {
                        break;
                    }
                }
                catch (SocketException) when (DateTime.UtcNow < limite && !proceso.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>A free 127.0.0.1 port.</summary>
        public static int PuertoLibre()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return puerto;
        }

        /// <summary>Books a slot for the seed's user the way the app sends it (gs2-3), for tests that need bookings.</summary>
        public void Agendar(string idEstilista, string servicioId, DateTime fecha, string hora, string peticion = "")
        {
            using (var cliente = new System.Net.Http.HttpClient())
            using (var formulario = new System.Net.Http.MultipartFormDataContent())
            {
                // The client id is always "1" and the total always 50000. items holds one service
                // with quantity 1, and the hour gains seconds, so "10:00" is sent as "10:00:00".
                formulario.Add(new System.Net.Http.StringContent("1"), "idCliente");
                formulario.Add(new System.Net.Http.StringContent(idEstilista), "idEstilista");
                formulario.Add(new System.Net.Http.StringContent("[{\"servicio_id\":\"" + servicioId + "\",\"cantidad\":\"1\"}]"), "items");
                formulario.Add(new System.Net.Http.StringContent("50000"), "total");
                formulario.Add(new System.Net.Http.StringContent(fecha.ToString("yyyy-MM-dd")), "fecha_servicio");
                formulario.Add(new System.Net.Http.StringContent(hora + ":00"), "hora_servicio");
                formulario.Add(new System.Net.Http.StringContent(peticion), "peticion_especial");
                // The call blocks on the result. Any reply without a quoted "202" counts as a
                // failure and is thrown with its body, so a test stops before running the app
                // against a state it did not get.
                var respuesta = cliente.PostAsync(Api + "gs2-3.php", formulario).Result.Content.ReadAsStringAsync().Result;
                if (!respuesta.Contains("\"202\""))
                {
                    throw new InvalidOperationException(respuesta);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                // Kill(true) also ends any child processes. An InvalidOperationException from a
                // process that is already gone is swallowed, because
                // SesionTerminadaAlPedirHorarios disposes one instance twice, once mid-run and
                // once in its finally block.
                proceso.Kill(true);
                proceso.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            if (semilla != null)
            {
                File.Delete(semilla);
            }
        }
    }
}
