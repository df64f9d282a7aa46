/*
 * Walks a signed-in user through the professionals list and a professional's pages against a local
 * backend. It checks list paging, the category filter, ordering by distance when a location is
 * given, and free slots. It also checks profile photos and the running total when services are
 * picked. Each test stores Ana's profile first, so the app opens past the login.
 */
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>Browsing professionals, their free slots, their profile and work, and choosing services.</summary>
    public class ProfesionalesTests
    {
        [Fact]
        public void ListaSinUbicacionConFiltroYPaginas()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // deslizar loads the next page and refrescar goes back to the first. The service
                // filter narrows the list until cancelar_categoria clears it.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "deslizar", "refrescar",
                    "tocar Servicio", "escribir Buscar nombre ... = cab", "tocar Corte caballero", "tocar cancelar_categoria");
                // Without a location the app warns and still lists professionals.
                Assert.Contains("!! Notificación: Actualmente tienes deshabilitado el permitir tu ubicación", salida);
                Assert.Contains("Laura Estilos | Disponible", Telefono.Tras(salida, "tocar Continuar"));
                Assert.Contains("Belleza Sofía | Disponible", Telefono.Tras(salida, "deslizar"));
                // After refrescar only the first page is shown again, so a name from the second
                // page disappears.
                Assert.DoesNotContain("Belleza Sofía", Telefono.Tras(salida, "refrescar"));
                Assert.Contains("Laura Estilos", Telefono.Tras(salida, "refrescar"));
                Assert.DoesNotContain("Corte dama", Telefono.Tras(salida, "escribir Buscar nombre ... = cab"));
                var filtrada = Telefono.Tras(salida, "tocar Corte caballero");
                Assert.Contains("Barbería Don Tito", filtrada);
                Assert.DoesNotContain("Laura Estilos", filtrada);
                Assert.Contains("Laura Estilos", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void ListaConUbicacionPorDistancia()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // The location is given as lat,lon. pantalla is the only command, so Ultima
                // returns the screen printed after it.
                var pantalla = Telefono.Ultima(telefono.CorrerEn(backend.Api, "4.676,-74.048", "pantalla"));
                Assert.DoesNotContain("!!", pantalla);
                // Studio Mateo, a minute away, must come before Laura Estilos. The screen is
                // passed as the failure message.
                Assert.True(pantalla.IndexOf("Studio Mateo | Disponible | 1 min") < pantalla.IndexOf("Laura Estilos"), pantalla);
            }
        }

        [Fact]
        public void HorariosDelProfesionalYSinHorarios()
        {
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // One phone and two backends reuse the same stored session. The second seed sets
                // diasAgenda to 0, so no slots exist.
                using (var backend = new Backend())
                {
                    var salida = telefono.Correr(backend.Api, "tocar Continuar", "tocar Barbería Don Tito");
                    // The first slot is tomorrow at 9:00 AM. The date is written with es-CO names:
                    // abbreviated weekday, day and abbreviated month.
                    Assert.Contains("  > " + System.DateTime.Today.AddDays(1).ToString("ddd d MMM", new System.Globalization.CultureInfo("es-CO")) + " - 9:00 AM", Telefono.Ultima(salida));
                }
                using (var backend = new Backend(semilla => semilla["diasAgenda"] = 0))
                {
                    var salida = telefono.Correr(backend.Api, "tocar Continuar", "tocar Barbería Don Tito");
                    Assert.Contains("Disponibilidad de horarios", Telefono.Ultima(salida));
                    Assert.Contains("Actualmente no hay horarios para este profesional", Telefono.Ultima(salida));
                }
            }
        }

        [Fact]
        public void PerfilYTrabajosDelProfesional()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // The second 'tocar Continuar' opens Laura's profile, hence the 2 in Tras. A work
                // with photos opens its gallery, and a photo opens a view that Cerrar closes. A
                // work without photos gives an alert. Nails Carolina is not available, so her
                // request is refused.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "tocar Laura Estilos", "tocar Continuar",
                    "tocar Corte dama", "tocar laura_corte_2", "atras", "tocar Cerrar", "tocar Tinte", "tocar Aceptar",
                    "atras", "deslizar", "tocar Nails Carolina", "tocar Continuar", "tocar Solicitar servicio");
                Assert.Contains("=== Perfil del profesional ===", Telefono.Tras(salida, "tocar Continuar", 2));
                Assert.Contains("[imagen laura_corte_4]", Telefono.Tras(salida, "tocar Corte dama"));
                Assert.Contains("[imagen cerrar_password]", Telefono.Tras(salida, "tocar laura_corte_2"));
                Assert.Contains("!! Notificación: Actualmente no existen fotos para el trabajo seleccionado", Telefono.Tras(salida, "tocar Tinte"));
                Assert.Contains("!! Notificación: Actualmente no se puede solicitar el servicio ya que el profesional no se encuentra disponible", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void ElegirServicios()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // 'IconoPlus #2' is the second plus button on the page. The first two plus taps
                // add Corte dama twice.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "tocar Laura Estilos", "tocar Continuar", "tocar Solicitar servicio",
                    "tocar FINALIZAR SOLICITUD ($0)", "tocar Aceptar", "tocar IconoPlus", "tocar IconoPlus", "tocar IconoPlus #2", "tocar IconoMenos");
                Assert.Contains("!! Advertencia: Recuerda que el valor a pagar para agendar debe ser superior a $0", salida);
                // Worked total: two Corte dama at 35,000 make 70,000, so the 160,000 shown puts
                // the other service at 90,000. One IconoMenos then leaves 35,000 + 90,000 =
                // 125,000.
                Assert.Contains("(FINALIZAR SOLICITUD ($160,000))", Telefono.Tras(salida, "tocar IconoPlus #2"));
                Assert.Contains("Corte dama | Corte y secado | $ 35,000 | Mujer | 20 Puntos | (IconoMenos) | 1 | (IconoPlus)", Telefono.Ultima(salida));
                Assert.Contains("(FINALIZAR SOLICITUD ($125,000))", Telefono.Ultima(salida));
            }
        }
    }
}
