/*
 * Checks which screen the app opens first and what the backend's version record does. With no
 * stored session the app opens the login form, and with a stored one it opens the professional's
 * master page. A version record seeded into the backend can force an update, show a titled notice,
 * or switch the app to another backend address.
 */
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>The start picks its first screen from the stored session (App.cs).</summary>
    public class InicioTests
    {
        [Fact]
        public void SinSesionAbreElInicioDeSesionConSusAlertas()
        {
            using (var telefono = new Telefono())
            {
                // Runs with no server, because the login form's own checks need none. Regístrate
                // and then atras must return to the login screen.
                var salida = telefono.Correr(Telefono.SinServidor, "tocar Iniciar", "tocar Aceptar", "tocar Regístrate", "atras");
                Assert.Contains("[Correo electrónico: ]", salida);
                Assert.Contains("!! Notificación: Por favor completa el campo correo", Telefono.Tras(salida, "tocar Iniciar"));
                Assert.Contains("[Nombre completo *: ]", Telefono.Tras(salida, "tocar Regístrate"));
                Assert.Contains("¿Olvidaste tu contraseña?", Telefono.Tras(salida, "atras"));
            }
        }

        [Fact]
        public void ConSesionAbreMasterPage()
        {
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // No server is reachable, so the master page and the name in the menu come only
                // from the stored profile.
                var salida = telefono.Correr(Telefono.SinServidor, "menu");
                Assert.Contains("=== Profesional de belleza ===", salida);
                Assert.Contains("Ana Pérez", Telefono.Tras(salida, "menu"));
                Assert.Contains("> Mis servicios", Telefono.Tras(salida, "menu"));
            }
        }

        /// <summary>
        /// Builds a seed change for the Backend constructor. It sets the Android version record's
        /// codigo, a mensaje of 'Aviso ' plus the code, and the url.
        /// </summary>
        static System.Action<System.Text.Json.Nodes.JsonNode> Version(string codigo, string url = "") => semilla =>
        {
            semilla["version"]["Android"]["codigo"] = codigo;
            semilla["version"]["Android"]["mensaje"] = "Aviso " + codigo;
            semilla["version"]["Android"]["url"] = url;
        };

        [Fact]
        public void VersionObligaAActualizar()
        {
            using (var backend = new Backend(Version("406")))
            using (var telefono = new Telefono())
            {
                var salida = telefono.Correr(backend.Api, "tocar Ir a la tienda");
                Assert.Contains("!! IxraNix: Aviso 406  [Ir a la tienda]", salida);
                // The seed's url is empty here, so the store link that opens comes from the app
                // itself.
                Assert.Contains("~ enlace abierto: https://play.google.com/store/apps/details?id=com.garderel", Telefono.Tras(salida, "tocar Ir a la tienda"));
            }
        }

        /// <summary>
        /// Each row is one run. The code set in the seed decides the alert's title, and every case
        /// has an Aceptar button.
        /// </summary>
        [Theory]
        [InlineData("601", "Notificación")]
        [InlineData("602", "Información")]
        [InlineData("603", "Advertencia")]
        public void VersionMuestraAvisos(string codigo, string titulo)
        {
            using (var backend = new Backend(Version(codigo)))
            using (var telefono = new Telefono())
            {
                Assert.Contains("!! " + titulo + ": Aviso " + codigo + "  [Aceptar]", telefono.Correr(backend.Api));
            }
        }

        [Fact]
        public void VersionCambiaLaDireccion()
        {
            // otro is built first so its Api can be the url for code 202. The password works only
            // in otro, so a successful sign-in shows the app sent its request there instead of to
            // backend.
            using (var otro = new Backend(semilla => semilla["usuarios"][0]["password"] = "solo-en-el-otro"))
            using (var backend = new Backend(Version("202", otro.Api)))
            using (var telefono = new Telefono())
            {
                var salida = telefono.Correr(backend.Api, "escribir Correo electrónico = ana@correo.com", "escribir Contraseña = solo-en-el-otro", "tocar Iniciar");
                Assert.StartsWith("=== Profesional de belleza ===", Telefono.Ultima(salida));
            }
        }
    }
}
