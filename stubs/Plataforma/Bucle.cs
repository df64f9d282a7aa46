// Stand-in for the phone's UI thread: one loop that runs posted work, Device timers and the
// animation ticker, and tells when the app is idle (nothing queued, no request in flight).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Plataforma
{
    public class Bucle : SynchronizationContext
    {
        readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
        readonly List<(DateTime cuando, TimeSpan intervalo, Func<bool> accion)> temporizadores = new List<(DateTime, TimeSpan, Func<bool>)>();
        readonly Thread hilo;
        static int peticionesEnCurso;

        public Bucle()
        {
            hilo = Thread.CurrentThread;
        }

        public bool EsHiloUI => Thread.CurrentThread == hilo;

        /// <summary>Run after each piece of work, so the platform can follow page changes.</summary>
        public Action DespuesDeCadaTarea;

        public TickerTexto Ticker { get; } = new TickerTexto();

        /// <summary>Requests the app has sent and not yet got an answer for.</summary>
        public static void PeticionIniciada() => Interlocked.Increment(ref peticionesEnCurso);
        public static void PeticionTerminada()
        {
            Volatile.Write(ref ultimaRespuesta, Stopwatch.GetTimestamp());
            Interlocked.Decrement(ref peticionesEnCurso);
        }

        static long ultimaRespuesta;
        long ultimaTarea;

        /// <summary>
        /// An answer is only handled once the app's continuation runs on this loop, which may
        /// take a moment after the request ends: until some work runs after it, the loop waits.
        /// </summary>
        bool RespuestaSinAtender()
        {
            long respuesta = Volatile.Read(ref ultimaRespuesta);
            return respuesta > ultimaTarea && Stopwatch.GetElapsedTime(respuesta) < TimeSpan.FromSeconds(5);
        }

        public override void Post(SendOrPostCallback d, object state) => cola.Add(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        public void Encolar(Action accion) => cola.Add(accion);

        public void Temporizador(TimeSpan intervalo, Func<bool> accion)
        {
            lock (temporizadores)
            {
                temporizadores.Add((DateTime.UtcNow + intervalo, intervalo, accion));
            }
        }

        void Ejecutar(Action accion)
        {
            ultimaTarea = Stopwatch.GetTimestamp();
            try
            {
                accion();
            }
            catch (Exception ex)
            {
                Telefono.Escribir("(error de la app: " + ex.GetType().Name + ": " + ex.Message + ")");
            }
            DespuesDeCadaTarea?.Invoke();
        }

        bool TemporizadorPronto(TimeSpan margen)
        {
            lock (temporizadores)
            {
                foreach (var t in temporizadores)
                {
                    if (t.cuando <= DateTime.UtcNow + margen)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        void CorrerTemporizadores()
        {
            List<(DateTime cuando, TimeSpan intervalo, Func<bool> accion)> vencidos;
            lock (temporizadores)
            {
                vencidos = temporizadores.FindAll(t => t.cuando <= DateTime.UtcNow);
                temporizadores.RemoveAll(t => t.cuando <= DateTime.UtcNow);
            }
            foreach (var t in vencidos)
            {
                Ejecutar(() =>
                {
                    if (t.accion())
                    {
                        Temporizador(t.intervalo, t.accion);
                    }
                });
            }
        }

        /// <summary>
        /// Runs the loop until the app is idle: nothing queued, no request in flight, no animation
        /// running and no timer due soon, for a short quiet spell; or for the given time at least.
        /// </summary>
        public void Bombear(TimeSpan minimo = default)
        {
            var reloj = Stopwatch.StartNew();
            var limite = TimeSpan.FromSeconds(120);
            var quieto = Stopwatch.StartNew();
            while (reloj.Elapsed < limite)
            {
                if (cola.TryTake(out var accion, 5))
                {
                    Ejecutar(accion);
                    quieto.Restart();
                    continue;
                }
                CorrerTemporizadores();
                if (Ticker.Habilitado)
                {
                    Ticker.Senal();
                    DespuesDeCadaTarea?.Invoke();
                    quieto.Restart();
                    continue;
                }
                bool ocupado = Volatile.Read(ref peticionesEnCurso) > 0 || RespuestaSinAtender() || TemporizadorPronto(TimeSpan.FromSeconds(1));
                if (ocupado)
                {
                    quieto.Restart();
                }
                else if (quieto.ElapsedMilliseconds >= 60 && reloj.Elapsed >= minimo)
                {
                    return;
                }
            }
        }
    }

    /// <summary>The animation clock: the loop signals it while an animation runs.</summary>
    public class TickerTexto : Xamarin.Forms.Internals.Ticker
    {
        public bool Habilitado { get; private set; }

        protected override void EnableTimer() => Habilitado = true;

        protected override void DisableTimer() => Habilitado = false;

        public void Senal()
        {
            System.Threading.Thread.Sleep(8);
            SendSignals();
        }
    }
}
