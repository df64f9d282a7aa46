/*
 * These tests cover the client's account pages, each against its own Backend and Telefono,
 * starting from a saved session. Besides plain step scripts, they change the seed so the user's
 * city and street type match nothing, run with Telefono.SinServidor and no backend, or save a
 * session whose ID the backend does not know. Another variant restarts the backend mid-run through
 * CorrerConPausa so the app's next request finds its data gone. Clipboard and toast output is read
 * from the "~" lines the phone prints.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>The side menu, vouchers, GO points, profile, settings, customer service and an ended session.</summary>
    public class CuentaClienteTests
    {
        [Fact]
        public void MenuAbreCadaPagina()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                var salida = telefono.Correr(backend.Api, "tocar Continuar",
                    "menu", "tocar Mi perfil", "menu", "tocar Mis servicios", "menu", "tocar Bonos", "menu", "tocar Mis puntos GO",
                    "menu", "tocar Servicio al cliente", "menu", "tocar Ajustes", "menu", "tocar Profesional de belleza");
                // After the first "menu", the side menu greets the name stored in the saved
                // session.
                Assert.Contains("Bienvenido\nAna Pérez", Telefono.Tras(salida, "menu"));
                // Each row pairs a menu item with the header its page must start with. Every item
                // appears only once in the script, so Tras finds the page opened by that item.
                string[,] paginas =
                {
                    { "Mi perfil", "=== Perfil ===" }, { "Mis servicios", "=== Mis servicios ===" }, { "Bonos", "=== Bonos ===" },
                    { "Mis puntos GO", "=== Mis puntos GO ===" }, { "Servicio al cliente", "=== Servicio al cliente ===" },
                    { "Ajustes", "=== Ajustes ===" }, { "Profesional de belleza", "=== Profesional de belleza ===" }
                };
                for (int i = 0; i < paginas.GetLength(0); i++)
                {
                    Assert.StartsWith(paginas[i, 1], Telefono.Tras(salida, "tocar " + paginas[i, 0]));
                }
            }
        }

        [Fact]
        public void RedimirBonos()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // "Redimir #2" tries the second voucher, which has expired and only gives a
                // notice. The first voucher's "Redimir" then opens the first professional's
                // services, where one is added and the request finished.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Bonos", "tocar Redimir #2", "tocar Aceptar",
                    "tocar Redimir", "tocar IconoPlus", "tocar FINALIZAR SOLICITUD ($35,000)");
                Assert.Contains("Laura Estilos | Vigencia hasta: 2099-12-31 | Redimir | $10,000", Telefono.Tras(salida, "tocar Bonos"));
                Assert.Contains("!! Notificación: Este bono venció el 2020-01-31", Telefono.Tras(salida, "tocar Redimir #2"));
                Assert.Contains("Corte dama | Corte y secado", Telefono.Tras(salida, "tocar Redimir"));
                var agendamiento = Telefono.Ultima(salida);
                // The booking page must show the voucher's 10,000 and the reduced amount to pay.
                Assert.Contains("Valor bono\n[$0: 10,000]", agendamiento);
                Assert.Contains("Valor a pagar\n[$0: 33,000]", agendamiento);
            }
        }

        [Fact]
        public void ReclamarConPuntosGo()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // "Reclamar #2" is the prize the user cannot afford. With 120 points and 380
                // missing, it costs 500. The first "Reclamar" succeeds, and after its notice is
                // dismissed the app lands on Bonos.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Mis puntos GO", "tocar Reclamar #2", "tocar Aceptar", "tocar Reclamar", "tocar Aceptar");
                Assert.Contains("(Tienes 120 Puntos)", Telefono.Tras(salida, "tocar Mis puntos GO"));
                Assert.Contains("!! Notificación: Te faltan 380 puntos para reclamar este premio", Telefono.Tras(salida, "tocar Reclamar #2"));
                Assert.Contains("!! Notificación: Reclamaste tu premio", Telefono.Tras(salida, "tocar Reclamar"));
                var bonos = Telefono.Ultima(salida);
                Assert.StartsWith("=== Bonos ===", bonos);
                // The voucher won from the prize is valid until three months from today.
                Assert.Contains("  > Profesional: Laura Estilos | Vigencia hasta: " + System.DateTime.Today.AddMonths(3).ToString("yyyy-MM-dd") + " | Redimir | $10,000", bonos);
            }
        }

        [Fact]
        public void GuardarPerfilConFoto()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // foto.png sits in the test output folder. The "foto" step hands its path to the
                // gallery picker opened by "Abrir galeria".
                string foto = Path.Combine(System.AppContext.BaseDirectory, "foto.png");
                telefono.GuardarSesion(Telefono.Ana);
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Mi perfil", "tocar logoIxraNix", "tocar Abrir galeria",
                    "foto " + foto, "escribir Nombre completo = Ana María Pérez", "escribir Barrio = Rosales", "tocar Guardar", "tocar Aceptar", "menu");
                Assert.Contains("[Barrio: Chapinero]", Telefono.Tras(salida, "tocar Mi perfil"));
                Assert.Contains("!! Notificación: Tu perfil fue actualizado", Telefono.Tras(salida, "tocar Guardar"));
                Assert.Contains("Ana María Pérez", Telefono.Ultima(salida));
                // Sesion is the stored session JSON after saving. It must carry the new
                // neighbourhood and, in URL_IMAGEN, where the uploaded picture can be fetched.
                var sesion = telefono.Sesion;
                Assert.Contains("\"BARRIO\":\"Rosales\"", sesion);
                string url = System.Text.RegularExpressions.Regex.Match(sesion, "\"URL_IMAGEN\":\"([^\"]+)\"").Groups[1].Value;
                using (var cliente = new System.Net.Http.HttpClient())
                {
                    // The picture served back is read as JPEG and must measure 400 by 300.
                    var (ancho, alto) = Imagen.TamanoJpeg(cliente.GetByteArrayAsync(url).Result);
                    Assert.Equal((400, 300), (ancho, alto));
                }
            }
        }

        [Fact]
        public void PerfilSinCiudadNiCalleConocidasOSinBackend()
        {
            // The seed gives the user city id 99 and street-type id 9. The profile must still
            // open, save and print no "(error de la app" line.
            using (var backend = new Backend(semilla => { semilla["usuarios"][0]["ciudadId"] = "99"; semilla["usuarios"][0]["tipoViaId"] = "9"; }))
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Mi perfil", "tocar Guardar");
                Assert.Contains("[Barrio: Chapinero]\n[Número de teléfono alternativo: ]", Telefono.Tras(salida, "tocar Mi perfil"));
                Assert.Contains("!! Notificación: Tu perfil fue actualizado", Telefono.Ultima(salida));
                Assert.DoesNotContain("(error de la app", salida);
            }
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // Without a server, the city search is opened, typed into and closed, and Guardar
                // must leave the app on a screen still showing Guardar rather than failing.
                var salida = telefono.Correr(Telefono.SinServidor, "tocar Continuar", "menu", "tocar Mi perfil", "tocar Ciudad",
                    "escribir Buscar ciudad ... = bo", "tocar Icono_Cerrar", "tocar Guardar");
                Assert.Contains("Guardar", Telefono.Ultima(salida));
                Assert.DoesNotContain("(error de la app", salida);
            }
        }

        [Fact]
        public void CambiarPassword()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // The first attempt uses a wrong current password and must fail. The second
                // corrects only that field and must succeed. The user then logs out and back in
                // with the new password, which must lead to the "Profesional de belleza" page.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Ajustes", "tocar Cambiar contraseña",
                    "escribir Contraseña actual = otra1234", "escribir Nueva contraseña = nueva12345", "escribir Confirmar contraseña = nueva12345",
                    "tocar Cambiar", "tocar Aceptar", "escribir Contraseña actual = clave1234", "tocar Cambiar", "tocar Aceptar",
                    "menu", "tocar Cerrar sesión", "escribir Correo electrónico = ana@correo.com", "escribir Contraseña = nueva12345", "tocar Iniciar");
                Assert.Contains("!! Fallido: La contraseña actual no es correcta", Telefono.Tras(salida, "tocar Cambiar"));
                Assert.Contains("!! Exitoso: Tu contraseña fue cambiada", Telefono.Tras(salida, "tocar Cambiar", 2));
                Assert.StartsWith("=== Profesional de belleza ===", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void Terminos()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Ajustes", "tocar Términos y condiciones");
                // The page header is asserted as the app prints it, "Término" in the singular.
                Assert.Contains("=== Término y condiciones ===\n[web: POLÍTICAS Y CONDICIONES", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void ServicioAlCliente()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // Each tapped contact must be copied to the phone's clipboard and followed by its
                // own toast.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Servicio al cliente",
                    "tocar 6015550100", "tocar 3005550100", "tocar ayuda@garderel.test");
                Assert.Contains("~ portapapeles: 6015550100\n~ aviso: Número de línea nacional copiada", salida);
                Assert.Contains("~ portapapeles: 3005550100\n~ aviso: Número de WhatsApp copiado", salida);
                Assert.Contains("~ portapapeles: ayuda@garderel.test\n~ aviso: Correo electrónico copiado", salida);
            }
        }

        [Theory]
        [InlineData("Mi perfil")]
        [InlineData("Mis puntos GO")]
        public void SesionTerminada(string pagina)
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // Changing the session's ID from "1" to "99" points it at a user the backend does
                // not have. Opening the page must then end the session, clear it from the phone
                // and, after Aceptar, show the login form with an empty email.
                telefono.GuardarSesion(Telefono.Ana.Replace("\"ID\":\"1\"", "\"ID\":\"99\""));
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar " + pagina, "tocar Aceptar");
                Assert.Contains("!! Notificación: Tu sesión ha finalizado, inicia sesión de nuevo", Telefono.Tras(salida, "tocar " + pagina));
                Assert.Contains("[Correo electrónico: ]", Telefono.Ultima(salida));
                Assert.False(telefono.HaySesion);
            }
        }
    
        [Theory]
        [InlineData("tocar Laura Estilos")]
        [InlineData("tocar Laura Estilos", "tocar Continuar", "tocar Solicitar servicio", "tocar IconoPlus", "tocar FINALIZAR SOLICITUD ($35,000)", Telefono.Pausa, "tocar 00:00")]
        public void SesionTerminadaAlPedirHorarios(params string[] hastaHorarios)
        {
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // The backend is created outside a using block because it is replaced mid-run. The
                // finally block disposes both instances, so the first one is disposed twice.
                var backend = new Backend();
                Backend otro = null;
                try
                {
                    // The backend starts again without the first professional before the last step
                    // that asks for its slots: from the list, or from the booking page.
                    var pasos = hastaHorarios.Length == 1 ? new[] { Telefono.Pausa, hastaHorarios[0] } : hastaHorarios;
                    var salida = telefono.CorrerConPausa(backend.Api, () =>
                    {
                        backend.Dispose();
                        // The new server reuses the old port, so the app's Api address still
                        // works. Its seed lacks the first professional, and the app's next request
                        // for that professional's slots must end the session.
                        otro = new Backend(semilla => semilla["profesionales"].AsArray().RemoveAt(0), backend.Puerto);
                    }, new[] { "tocar Continuar" }.Concat(pasos).Concat(new[] { "tocar Aceptar", "atras" }).ToArray());
                    Assert.Contains("!! Notificación: Tu sesión ha finalizado, inicia sesión de nuevo", Telefono.Tras(salida, pasos[pasos.Length - 1]));
                    // The final "atras", pressed on the login screen, sends the app to the
                    // background. The screen printed before that has an empty title and an empty
                    // email field.
                    Assert.Contains("(atrás: la app pasa a segundo plano)\n===  ===\n[Correo electrónico: ]", Telefono.Tras(salida, "atras"));
                    Assert.False(telefono.HaySesion);
                }
                finally
                {
                    backend.Dispose();
                    otro?.Dispose();
                }
            }
        }
    }
}
