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
        readonly string semilla;

        public string Api { get; }

        public Backend(Action<JsonNode> cambiarSemilla = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dll = Telefono.Compilado("stubs/Servidor");
            string argumentos = "\"" + dll + "\" --urls http://127.0.0.1:" + puerto;
            if (cambiarSemilla != null)
            {
                var nodo = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "semilla.json")));
                cambiarSemilla(nodo);
                semilla = Path.GetTempFileName();
                File.WriteAllText(semilla, nodo.ToJsonString());
                argumentos += " --semilla \"" + semilla + "\"";
            }
            proceso = Process.Start(new ProcessStartInfo("dotnet", argumentos) { UseShellExecute = false, RedirectStandardOutput = true });
            proceso.OutputDataReceived += (s, e) => { };
            proceso.BeginOutputReadLine();
            Api = "http://127.0.0.1:" + puerto + "/api/";
            var limite = DateTime.UtcNow.AddSeconds(60);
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

        public void Dispose()
        {
            try
            {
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
