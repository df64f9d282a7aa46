/*
 * These tests check the client's booking flow end to end. Each test starts its own Backend process
 * and Telefono, and saves the Telefono.Ana session first so the app opens already logged in. It
 * then runs a scripted list of steps such as "tocar", "escribir", "menu" and "deslizar", and
 * asserts on the screen printed after a given step (Telefono.Tras) or on the last screen
 * (Telefono.Ultima). Expected slot labels are built from today's date, so the tests hold on any
 * run day. Backend.Horas narrows the first professional's hours, and Backend.Agendar books slots
 * through the API beforehand to set up the state being checked.
 */
using System;
using System.Globalization;
using Xunit;

namespace GardeRel.Tests
{
    /// <summary>Booking a slot, my services, and a booking's detail with cancel and rating.</summary>
    public class AgendamientoTests
    {
        /// <summary>
        /// Formats today plus the given days in es-CO culture as abbreviated weekday, day without a
        /// leading zero and abbreviated month, and the tests append " - 10:00 AM" and the like to
        /// it to build a slot label.
        /// </summary>
        static string Dia(int dias) => DateTime.Today.AddDays(dias).ToString("ddd d MMM", new CultureInfo("es-CO"));

        /// <summary>
        /// These are the steps shared by the booking tests: leave the start screen, open the first
        /// professional, continue, ask for the service, add one unit with IconoPlus and finish the
        /// request at $35,000, which ends on the booking page where each test adds its own steps.
        /// </summary>
        static readonly string[] HastaAgendamiento =
        {
            "tocar Continuar", "tocar Laura Estilos", "tocar Continuar", "tocar Solicitar servicio", "tocar IconoPlus", "tocar FINALIZAR SOLICITUD ($35,000)"
        };

        [Fact]
        public void AgendarUnHorario()
        {
            // Limiting the first professional to 09:00–11:00 keeps the slot list short and makes
            // tomorrow's 10:00 AM slot exist.
            using (var backend = new Backend(Backend.Horas("09:00", "11:00")))
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                string horario = Dia(1) + " - 10:00 AM";
                // Tapping "00:00", the empty time field, opens the slot list
                // (HorarioTomadoNoSeOfrece reads the slots from that same screen). "#2" picks the
                // second field labelled "(opcional)", which is the special request.
                var salida = telefono.Correr(backend.Api, HastaAgendamiento, "tocar 00:00", "tocar " + horario, "escribir (opcional) #2 = Traer toalla",
                    "tocar Confirmar", "tocar Ir a mis servicios", "tocar Laura Estilos");
                // Before a slot is chosen, the booking page already shows the address fields and
                // the contact phone filled in from the saved session.
                var agendamiento = Telefono.Tras(salida, "tocar FINALIZAR SOLICITUD ($35,000)");
                Assert.Contains("{Calle: Calle}", agendamiento);
                Assert.Contains("[00B: 45]", agendamiento);
                Assert.Contains("[Teléfono de contácto: 3001234567]", agendamiento);
                var elegido = Telefono.Tras(salida, "tocar " + horario);
                Assert.Contains("10:00", elegido);
                // Once a slot is chosen, the amount field shows 35,000 directly above the
                // Confirmar button.
                Assert.Contains("[$0: 35,000]\nConfirmar", elegido);
                var resumen = Telefono.Tras(salida, "tocar Confirmar");
                Assert.Contains("Hora: 10:00 AM", resumen);
                Assert.Contains("Duración del servicio: 60 min", resumen);
                Assert.Contains("Valor a pagar: $35,000", resumen);
                // This is the first booking made on a freshly started backend, and the summary
                // must show code GR-0001.
                Assert.Contains("Código del servicio: GR-0001", resumen);
                Assert.Contains("Laura Estilos | Agendamiento: " + horario + " | Valor: 35,000 | Estado: Agendado", Telefono.Tras(salida, "tocar Ir a mis servicios"));
                // The last screen is the detail opened from "Mis servicios", and it shows the text
                // typed into the special-request field.
                Assert.Contains("Petición especial\n[: Traer toalla]", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void AgendarRechazaSinHorarioSinDireccionOSinTelefono()
        {
            // Hours 21:00–23:00 make a 10:00 PM slot exist for tomorrow.
            using (var backend = new Backend(Backend.Horas("21:00", "23:00")))
            using (var telefono = new Telefono())
            {
                telefono.GuardarSesion(Telefono.Ana);
                // The script confirms three times and expects a different notice each time. The
                // first confirm has no slot chosen. The second has a slot but the 00B address
                // field emptied. The third has the address restored but the contact phone emptied.
                // Each "tocar Aceptar" dismisses the notice before the next step.
                var salida = telefono.Correr(backend.Api, HastaAgendamiento, "tocar Confirmar", "tocar Aceptar",
                    "tocar 00:00", "tocar " + Dia(1) + " - 10:00 PM", "escribir 00B = ", "tocar Confirmar", "tocar Aceptar",
                    "escribir 00B = 45", "escribir Teléfono de contácto = ", "tocar Confirmar");
                Assert.Contains("!! Notificación: Debes seleccionar el agendamiento de tu servicio", Telefono.Tras(salida, "tocar Confirmar"));
                Assert.Contains("[$0: 8,000]", Telefono.Tras(salida, "tocar " + Dia(1) + " - 10:00 PM"));
                // The third argument picks the second occurrence of the step "tocar Confirmar" in
                // the output.
                Assert.Contains("!! Notificación: Debes colocar la dirección completa", Telefono.Tras(salida, "tocar Confirmar", 2));
                Assert.Contains("!! Notificación: Debes colocar un teléfono de contácto", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void HorarioTomadoNoSeOfrece()
        {
            using (var backend = new Backend(Backend.Horas("09:00", "12:00")))
            using (var telefono = new Telefono())
            {
                // Books tomorrow 10:00 for professional id "1", the one the app lists as the first
                // professional (CancelarYCalificarUnServicio opens this booking through that
                // name), so the app must leave 10:00 out of the offered slots.
                backend.Agendar("1", "11", DateTime.Today.AddDays(1), "10:00");
                telefono.GuardarSesion(Telefono.Ana);
                // With hours 09:00–12:00, the 9:00 and 11:00 AM slots must still be offered on
                // either side of the taken one.
                var pantalla = Telefono.Ultima(telefono.Correr(backend.Api, HastaAgendamiento, "tocar 00:00"));
                Assert.Contains(Dia(1) + " - 9:00 AM", pantalla);
                Assert.DoesNotContain(Dia(1) + " - 10:00 AM", pantalla);
                Assert.Contains(Dia(1) + " - 11:00 AM", pantalla);
            }
        }

        [Fact]
        public void MisServiciosConPestanasYPaginas()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // Makes five bookings two days ahead, one each hour from 08:00 to 12:00.
                for (int hora = 8; hora <= 12; hora++)
                {
                    backend.Agendar("1", "11", DateTime.Today.AddDays(2), hora.ToString("00") + ":00");
                }
                telefono.GuardarSesion(Telefono.Ana);
                // The first page of "Mis servicios" must not show the 8:00 AM booking; it only
                // appears after "deslizar", so the list is paged. "Historial" is empty because
                // none of the bookings has ended, and "Activos" returns to the active tab before
                // the 12:00 PM booking is opened.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Mis servicios", "deslizar", "tocar Historial", "tocar Activos", "tocar 12:00 PM");
                Assert.DoesNotContain("8:00 AM", Telefono.Tras(salida, "tocar Mis servicios"));
                Assert.Contains(Dia(2) + " - 8:00 AM", Telefono.Tras(salida, "deslizar"));
                Assert.Contains("No tienes datos", Telefono.Tras(salida, "tocar Historial"));
                Assert.Contains("[Horario: " + Dia(2) + " - 12:00 PM]", Telefono.Ultima(salida));
            }
        }

        [Fact]
        public void CancelarYCalificarUnServicio()
        {
            using (var backend = new Backend())
            using (var telefono = new Telefono())
            {
                // Books professional "1" at 9:00 with a special request and professional "2" at
                // 10:00. Backend.Agendar always sends a total of 50000, which is why both rows
                // show 50,000.
                backend.Agendar("1", "11", DateTime.Today.AddDays(1), "09:00", "Traer toalla");
                backend.Agendar("2", "21", DateTime.Today.AddDays(1), "10:00");
                telefono.GuardarSesion(Telefono.Ana);
                // The cancel dialog is opened with the first "Cancelar servicio" and confirmed
                // with the second ("#2"). The first confirm has no reason and must give a notice;
                // after a reason is typed, the second confirm cancels. The second booking is then
                // rated with the fourth empty star and a remark.
                var salida = telefono.Correr(backend.Api, "tocar Continuar", "menu", "tocar Mis servicios",
                    "tocar Laura Estilos", "tocar Cancelar servicio", "tocar Cancelar servicio #2", "tocar Aceptar",
                    "escribir Observación adicional = Tengo un viaje", "tocar Cancelar servicio #2",
                    "tocar Barbería Don Tito", "tocar Calificar servicio", "tocar estrellaVacia #4", "escribir Observación adicional = Muy bien", "tocar Calificar",
                    "tocar Historial", "tocar Barbería Don Tito");
                Assert.Contains("[: Traer toalla]", Telefono.Tras(salida, "tocar Laura Estilos"));
                Assert.Contains("!! Notificación: Es necesario que coloques la razón de la cancelación", Telefono.Tras(salida, "tocar Cancelar servicio #2"));
                // After the cancellation, the active list shown by the second "Cancelar servicio
                // #2" no longer holds the cancelled booking.
                Assert.DoesNotContain("Laura Estilos", Telefono.Tras(salida, "tocar Cancelar servicio #2", 2));
                var historial = Telefono.Tras(salida, "tocar Historial");
                Assert.Contains("Laura Estilos | Agendamiento: " + Dia(1) + " - 9:00 AM | Valor: 50,000 | Estado: Cancelado", historial);
                // Rating the booking moves it to the history as Finalizado, next to the cancelled
                // one.
                Assert.Contains("Barbería Don Tito | Agendamiento: " + Dia(1) + " - 10:00 AM | Valor: 50,000 | Estado: Finalizado", historial);
                var detalle = Telefono.Ultima(salida);
                // The detail of the rated booking shows the rating 4 under the professional's name
                // and offers neither cancelling nor rating again.
                Assert.Contains("Barbería Don Tito\n4\n", detalle);
                Assert.DoesNotContain("Cancelar servicio", detalle);
                Assert.DoesNotContain("Calificar servicio", detalle);
            }
        }
    }
}
