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
                var salida = telefono.Correr(null, "tocar Iniciar", "tocar Aceptar", "tocar Regístrate", "atras");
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
                telefono.GuardarSesion("{\"ID\":\"1\",\"NOMBRE_COMPLETO\":\"Ana Pérez\",\"CORREO\":\"ana@correo.com\",\"CIUDAD_ID\":\"1\",\"DIRECCION_TIPOVIA_ID\":\"0\"}");
                var salida = telefono.Correr("http://127.0.0.1:9/api/", "menu");
                Assert.Contains("=== Profesional de belleza ===", salida);
                Assert.Contains("Ana Pérez", Telefono.Tras(salida, "menu"));
                Assert.Contains("> Mis servicios", Telefono.Tras(salida, "menu"));
            }
        }
    }
}
