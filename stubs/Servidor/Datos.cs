// Replacement for the app's backend: the state it keeps, loaded from semilla.json at start and
// kept in memory while it runs.
namespace Servidor
{
    public class Semilla
    {
        public int porPagina { get; set; } = 4;
        public int diasAgenda { get; set; } = 3;
        public List<Dictionary<string, string>> ciudades { get; set; } = new();
        public List<Dictionary<string, string>> tiposVia { get; set; } = new();
        public Dictionary<string, string> contacto { get; set; } = new();
        public Dictionary<string, VersionSO> version { get; set; } = new();
        public List<Usuario> usuarios { get; set; } = new();
        public List<Profesional> profesionales { get; set; } = new();
        public List<Premio> premios { get; set; } = new();
        public List<Bono> bonos { get; set; } = new();
    }

    public class VersionSO
    {
        public string codigo { get; set; }
        public string mensaje { get; set; }
        public string url { get; set; }
        public string urlApple { get; set; }
        public string urlAndroid { get; set; }
    }

    public class Usuario
    {
        public int id { get; set; }
        public string nombre { get; set; }
        public string correo { get; set; }
        public string password { get; set; }
        public string telefono { get; set; }
        public string ciudadId { get; set; }
        public string tipoViaId { get; set; } = "0";
        public string viaPrincipal { get; set; } = "";
        public string viaSecundaria { get; set; } = "";
        public string numero { get; set; } = "";
        public string especificacion { get; set; } = "";
        public string barrio { get; set; } = "";
        public string telefonoSecundario { get; set; } = "";
        public string urlImagen { get; set; } = "";
        public int puntos { get; set; }
        public string token { get; set; } = "";
    }

    public class Profesional
    {
        public string id { get; set; }
        public string alias { get; set; }
        public string descripcion { get; set; }
        public bool disponible { get; set; }
        public string ciudadId { get; set; }
        public double latitud { get; set; }
        public double longitud { get; set; }
        public string fotoPortada { get; set; }
        public List<int> calificaciones { get; set; } = new();
        public string desde { get; set; } = "08:00";
        public string hasta { get; set; } = "18:00";
        public int cadaMinutos { get; set; } = 60;
        public List<Servicio> servicios { get; set; } = new();
    }

    public class Servicio
    {
        public string id { get; set; }
        public string nombre { get; set; }
        public string descripcion { get; set; }
        public int valor { get; set; }
        public int duracion { get; set; }
        public int recargoHorario { get; set; }
        public int puntosGo { get; set; }
        public string genero { get; set; }
        public string icono { get; set; }
        public List<string> fotos { get; set; } = new();
    }

    public class Premio
    {
        public string id { get; set; }
        public string ptos_requeridos { get; set; }
        public string descripcion { get; set; }
        public string icono { get; set; }
        public string valor_bono { get; set; }
        public string profesionalId { get; set; }
    }

    public class Bono
    {
        public string id { get; set; }
        public string profesionalId { get; set; }
        public int clienteId { get; set; }
        public int valor { get; set; }
        public string vigenciaHasta { get; set; }
        public bool usado { get; set; }
    }

    public class Item
    {
        public string servicioId { get; set; }
        public string nombre { get; set; }
        public string icono { get; set; }
        public int cantidad { get; set; }
        public int valor { get; set; }
        public int duracion { get; set; }
        public int puntosGo { get; set; }
    }

    public class Reserva
    {
        public int id { get; set; }
        public string codigo { get; set; }
        public int clienteId { get; set; }
        public string profesionalId { get; set; }
        public List<Item> items { get; set; } = new();
        public string fecha { get; set; }
        public string hora { get; set; }
        public Dictionary<string, string> direccion { get; set; } = new();
        public string telefono { get; set; }
        public string peticion { get; set; }
        public string bonoId { get; set; }
        public string total { get; set; }
        public string subtotal { get; set; }
        public string recargo { get; set; }
        public bool activa { get; set; } = true;
        public string estado { get; set; } = "Agendado";
        public string calificacion { get; set; } = "";
        public string observacion { get; set; }
        public string motivo { get; set; }
    }
}
