/*
 * Drives the built app through account flows, against a local backend or against none. Each test
 * types a command script into a Telefono run. It then checks the printed screens with Tras, which
 * returns the screen after a given command, and Ultima, which returns the last screen before
 * salir. Some tests also check the session file the app leaves in its data folder. Every run
 * starts from an empty data folder unless GuardarSesion writes a stored profile first.
 */
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>Signing in, registering, recovering the password and signing out, against the backend.</summary>
    public class CuentaTests
    {
        [Fact]
        public void IniciarSesion()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // The first attempt uses a wrong password. Aceptar dismisses that alert, so the
                // right password can be written into the same form and sent again.
                var salida = telefono.Correr(backend.Api,
                    "escribir Correo electrónico = ana@correo.com", "escribir Contraseña = otra", "tocar Iniciar", "tocar Aceptar",
                    "escribir Contraseña = clave1234", "tocar Iniciar");
                // Tras takes the first 'tocar Iniciar', so this checks the failed attempt. Ultima
                // holds the screen after the second attempt.
                Assert.Contains("!! Notificación: El correo o la contraseña no son correctos", Telefono.Tras(salida, "tocar Iniciar"));
                Assert.Contains("=== Profesional de belleza ===", Telefono.Ultima(salida));
                // A successful sign-in leaves the profile in the session file, carrying the
                // signed-in email.
                Assert.Contains("\"CORREO\":\"ana@correo.com\"", telefono.Sesion);
            }
        }

        [Fact]
        public void IniciarSesionSinBackendOSinDatosMuestraElMensaje()
        {
            // The same three commands serve both halves: once with no server reachable, and once
            // with a server that answers every request with a failure.
            string[] comandos = { "escribir Correo electrónico = ana@correo.com", "escribir Contraseña = clave1234", "tocar Iniciar" };
            using (var telefono = new Telefono())
            {
                var pantalla = Telefono.Ultima(telefono.Correr(Telefono.SinServidor, comandos));
                Assert.Contains("!! Notificación: Hubo un error al conectarse al servidor", pantalla);
                // The loading indicator must be gone once the error is shown.
                Assert.DoesNotContain("(cargando…)", pantalla);
            }
            // A backend whose failure reply has a message and no datos.
            int puerto = Backend.PuertoLibre();
            // HttpListener stands in for a backend so the reply body is fixed exactly. Its prefix
            // covers the root, so the app's /api/ paths all reach it.
            using (var servidor = new System.Net.HttpListener())
            using (var telefono = new Telefono())
            {
                servidor.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
                servidor.Start();
                System.Threading.Tasks.Task.Run(() =>
                {
                    var respuesta = System.Text.Encoding.UTF8.GetBytes("{\"success\":\"0\",\"codigoRespuesta\":\"400\",\"mensaje\":\"Tu cuenta está suspendida\"}");
                    // Serves until the listener stops. GetContext then throws, and the filter
                    // swallows only an exception raised after listening has ended, so the task
                    // finishes quietly.
                    while (servidor.IsListening)
                    {
                        try
                        {
                            var contexto = servidor.GetContext();
                            contexto.Response.OutputStream.Write(respuesta);
                            contexto.Response.Close();
                        }
                        catch (System.Exception) when (!servidor.IsListening)
                        {
                        }
                    }
                });
                // The app's alert must show the backend's own mensaje rather than the generic
                // connection error.
                var salida = telefono.Correr("http://127.0.0.1:" + puerto + "/api/", comandos);
                Assert.Contains("!! Notificación: Tu cuenta está suspendida", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void Registrarse()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                var salida = telefono.Correr(backend.Api,
                    "tocar Regístrate", "tocar Ciudad*", "escribir Buscar ciudad ... = med", "tocar Medellín",
                    "escribir Nombre completo * = Beto Ruiz", "escribir Correo electrónico * = ana@correo.com",
                    "escribir Teléfono * = 3101234567", "tocar Registrar", "tocar Aceptar",
                    "escribir Contraseña * = clave5678", "tocar Aceptar",
                    "escribir Correo electrónico * = beto@correo.com", "tocar Registrar");
                Assert.DoesNotContain("Bogotá", Telefono.Tras(salida, "escribir Buscar ciudad ... = med"));
                Assert.Contains("!! Notificación: Por favor completa el campo contraseña", salida);
                Assert.Contains("!! Notificación: El correo ana@correo.com ya está registrado", salida);
                Assert.Contains("=== Profesional de belleza ===", Telefono.Ultima(salida));
                // The stored profile carries the id of the city picked in the search.
                Assert.Contains("\"CIUDAD_ID\":\"2\"", telefono.Sesion);
            }
        }

        [Fact]
        public void RecuperarPassword()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // Three Recuperar attempts: an empty field, an email the seed lacks and the seeded
                // one. Each ends with Aceptar to dismiss its alert.
                var salida = telefono.Correr(backend.Api,
                    "tocar ¿Olvidaste tu contraseña?", "tocar Recuperar", "tocar Aceptar",
                    "escribir Correo electrónico = nadie@correo.com", "tocar Recuperar", "tocar Aceptar",
                    "escribir Correo electrónico = ana@correo.com", "tocar Recuperar", "tocar Aceptar");
                Assert.Contains("No encontramos una cuenta con el correo nadie@correo.com", salida);
                Assert.Contains("Enviamos a ana@correo.com las instrucciones", salida);
                // After the success alert is dismissed, the app is back at the login screen.
                Assert.Contains("Regístrate", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void CerrarSesion()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // Writing the session before the run makes the app start signed in as Ana.
                telefono.GuardarSesion(Telefono.Ana);
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Cerrar sesión");
                // Signing out shows the login form with an empty email field and deletes the
                // session file.
                Assert.Contains("[Correo electrónico: ]", Telefono.Ultima(salida));
                Assert.False(telefono.HaySesion);
            }
        }
    }
}
