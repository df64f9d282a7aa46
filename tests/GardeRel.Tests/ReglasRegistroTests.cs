/*
 * Calls the static Core checks directly, without running the app. Each InlineData row is one case.
 */
using GardeRel;
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>
    /// The field checks that registration rests on (Registrar.CrearCuentaApi).
    /// </summary>
    public class ReglasRegistroTests
    {
        [Theory]
        [InlineData("ana@correo.com", true)]
        [InlineData("ana@correo", false)]
        [InlineData("anacorreo.com", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void CorreoValido(string correo, bool esperado)
        {
            // A missing dot after the @ fails, and so does a missing @. Null and empty input must
            // give false rather than throw.
            Assert.Equal(esperado, Core.checkEmailEntry(correo));
        }

        [Theory]
        [InlineData("3001234567", true)]
        [InlineData("300 123 4567", false)]
        [InlineData(null, false)]
        public void TelefonoSoloDigitos(string telefono, bool esperado)
        {
            // Spaces make a phone invalid, so only plain digits pass.
            Assert.Equal(esperado, Core.checkTelEntry(telefono));
        }

        [Theory]
        [InlineData("12345678", true)]
        [InlineData("1234567", false)]
        [InlineData(null, false)]
        public void PasswordOchoOMas(string password, bool esperado)
        {
            // Seven characters fail and eight pass, so the limit includes eight.
            Assert.Equal(esperado, Core.checkPasswordEntry(password));
        }
    }
}
