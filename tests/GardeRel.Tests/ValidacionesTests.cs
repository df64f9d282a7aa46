/*
 * Checks that the login, password recovery, registration and password change forms refuse bad
 * input one field at a time. Each script fixes one field, submits again and dismisses the alert
 * with Aceptar. Rechazos then checks that the expected Notificación alerts appear in that order in
 * the output.
 */
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>The forms' checks, each refusal with its own alert, in the order the pages make them.</summary>
    public class ValidacionesTests
    {
        /// <summary>
        /// Each alert is searched from one character past the previous match, so the list must
        /// appear in order. A repeated text needs a separate occurrence. For example, alerts A then
        /// B pass on '…A…B…' and fail on '…B…A…'.
        /// </summary>
        static void Rechazos(string salida, params string[] alertas)
        {
            int desde = 0;
            foreach (var alerta in alertas)
            {
                int donde = salida.IndexOf("!! Notificación: " + alerta, desde, System.StringComparison.Ordinal);
                Assert.True(donde >= 0, "falta, en orden, la alerta «" + alerta + "»:\n" + salida);
                desde = donde + 1;
            }
        }

        [Fact]
        public void InicioYRecuperacionPidenSusCampos()
        {
            using (var telefono = new Telefono())
            {
                // Runs with no server, and both refusals still appear, since they happen before
                // any request.
                var salida = telefono.Correr(Telefono.SinServidor, "escribir Correo electrónico = ana@correo.com", "tocar Iniciar", "tocar Aceptar",
                    "tocar ¿Olvidaste tu contraseña?", "tocar Recuperar");
                Rechazos(salida, "Por favor completa el campo contraseña", "Por favor completa el campo correo");
            }
        }

        [Fact]
        public void RegistroRevisaCadaCampoEnOrden()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // '310-123' is refused as an invalid phone, while the all-digit '310123' gets past
                // that check, so the next alert is about the password.
                var salida = telefono.Correr(backend.Api, "tocar Regístrate", "tocar Política de Privacidad",
                    "tocar Registrar", "tocar Aceptar",
                    "escribir Nombre completo * = Beto Ruiz", "tocar Registrar", "tocar Aceptar",
                    "escribir Correo electrónico * = beto@correo", "tocar Registrar", "tocar Aceptar",
                    "escribir Correo electrónico * = beto@correo.com", "tocar Registrar", "tocar Aceptar",
                    "escribir Teléfono * = 310-123", "tocar Registrar", "tocar Aceptar",
                    "escribir Teléfono * = 310123", "tocar Registrar", "tocar Aceptar",
                    "escribir Contraseña * = 1234567", "tocar Aceptar",
                    "escribir Contraseña * = 12345678", "tocar Aceptar",
                    "tocar Ciudad*", "tocar Cali", "tocar casilla", "tocar Registrar");
                // The privacy link opens outside the app and is reported as an opened link.
                Assert.Contains("~ enlace abierto: https://privacidad.example/politica-privacidad/", salida);
                Rechazos(salida, "Por favor completa el campo nombre", "Por favor completa el campo correo electrónico",
                    "Por favor coloca un correo valido", "Por favor completa el campo teléfono", "Por favor coloca un teléfono valido",
                    "Por favor completa el campo contraseña", "Tu contraseña debe tener 8 o más caracteres", "Debes seleccionar una ciudad",
                    "Debes aceptar la Política de privacidad y tratamiento de los datos");
            }
        }

        [Fact]
        public void CambioDePasswordRevisaSusCampos()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // Each Cambiar comes after one more field is filled: current password, new
                // password, then a confirmation that differs from the new one, which gives the
                // mismatch alert.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Ajustes", "tocar Cambiar contraseña",
                    "tocar Cambiar", "tocar Aceptar",
                    "escribir Contraseña actual = clave1234", "tocar Cambiar", "tocar Aceptar",
                    "escribir Nueva contraseña = nueva12345", "tocar Cambiar", "tocar Aceptar",
                    "escribir Confirmar contraseña = otra12345", "tocar Cambiar", "tocar Aceptar");
                Rechazos(salida, "Por favor completa el campo contraseña actual", "Por favor completa el campo contraseña nueva",
                    "Por favor completa el campo confirmación de la contraseña", "Las contraseña no coinciden, intenta de nuevo");
            }
        }
    }
}
