/*
 * Defines the data objects that screens bind to and that carry server payloads: sessions,
 * bookings, services, stylists, photos, schedules, vouchers and business cards. Most classes are
 * either a wrapper with a single list property or a flat record of string fields, so numbers such
 * as prices and durations stay as text until shown. A few computed properties call into gb for
 * money formatting and colours, and into Imagenes for fallback pictures. Those getters run on
 * every read, so gb.initColors must already have run for the availability colour to be set.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// Logged-in user's profile and address data; nombre_completo starts as an empty string instead
    /// of null, unlike the other fields.
    /// </summary>
    public class Session {
        public string id { get; set; }
        public string correo { get; set; }
        public string nombre_completo { get; set; } = "";
        public string telefono_principal { get; set; }
        public string ciudad_id { get; set; }
        public string direccion_tipovia_id { get; set; }
        public string dir_viaprincipal { get; set; }
        public string dir_numero { get; set; }
        public string dir_especificacion { get; set; }
        public string barrio { get; set; }
        public string telefono_secundario { get; set; }
        public string url_imagen { get; set; }
        public string perfil_id { get; set; }
        public string estado { get; set; }

    }

    /// <summary>
    /// Wrapper whose datos_servicio is a list, unlike DatosAgendamientos where the same property
    /// name holds a single object.
    /// </summary>
    public class DatosAgendamientoProfesional { 
        public List<ObjetoAgendamientoProfesional> datos_servicio { get; set; }
    }

    public class ObjetoAgendamientoProfesional { 
        public string id { get; set; }
        public string disponibilidad { get; set; }

    }

    /// <summary>
    /// Wrapper around one booking result; datos_servicio here is a single ObjetoAgendamientos, not
    /// a list.
    /// </summary>
    public class DatosAgendamientos
    {
        public ObjetoAgendamientos datos_servicio { get; set; }
    }

    public class ObjetoAgendamientos
    {
        public string codigo { get; set; }
        public string duracion { get; set; }
        public string hora { get; set; }
        
    }

    public class DatosDetalleMisServicios {
        public List<DetalleDatosMisServicios> datos_detalle { get; set; }
    }

    public class DetalleDatosMisServicios { 
        public string servicio { get; set; }
        public string icono { get; set; }
        public string total { get; set; }
        public string cantidad { get; set; }
    }

    public class DatosEstilista {
        public List<DataEstilista> datos_estilista { get; set; }
    }


    /// <summary>
    /// One service row offered by a stylist; valor, duracion, recargo_horario and puntos_go are
    /// kept as unparsed strings.
    /// </summary>
    public class DataEstilista { 
        public string genero { get; set; }
        public string icono { get; set; }
        public string idServicio { get; set; }
        public string servicio { get; set; }
        public string cant_servicios { get; set; }
        public string descripcion { get; set; }
        public string valor { get; set; }
        public string duracion { get; set; }
        public string recargo_horario { get; set; }
        public string puntos_go { get; set; }

    }

    public class DatosFotosPorServicio
    {
        public List<FotosEstilistas> datos_foto { get; set; }
    }

    public class FotosEstilistas { 
        public string foto { get; set; }
    }

    /// <summary>
    /// Bindable holder for three photo slots, L, R and C; each setter raises PropertyChanged with
    /// its own property name so a bound view refreshes only that slot.
    /// </summary>
    public class LogicaFotosEstilistas : System.ComponentModel.INotifyPropertyChanged
    {
        private FotosEstilistas l;
        public FotosEstilistas L
        {
            get { return l; }
            set
            {
                l = value;
                OnPropertyChanged("L");
            }
        }

        private FotosEstilistas r;
        public FotosEstilistas R
        {
            get { return r; }
            set
            {
                r = value;
                OnPropertyChanged("R");
            }
        }

        private FotosEstilistas c;
        public FotosEstilistas C
        {
            get { return c; }
            set
            {
                c = value;
                OnPropertyChanged("C");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when there is at least one subscriber, so setting a slot before
        /// any binding exists does nothing extra.
        /// </summary>
        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
        }
    }

    public class FiltroBarberos { 
        public List<Filtros> datos_filtro { get; set; }
    }

    public class Filtros { 
        public string filtro_nombre { get; set; }
    }

    public class Horarios { 
        public List<DatosHorarios> datos_horarios { get; set; }
    }

    public class DatosHorarios { 
        public string horario_disponible { get; set; }
        public string fecha { get; set; }
        public string hora { get; set; }

    }

    public class DatosServicioCliente { 
        public string linea_atencion { get; set; }
        public string num_wp { get; set; }
        public string correo { get; set; }

    }

    public class imageSourse { 
        
    }

    /// <summary>
    /// Entry of the side menu; IconoVisible lets a row keep its title while hiding the icon.
    /// </summary>
    public class MasterMenu { 
        public string Titulo { get; set; }
        public ImageSource Icono { get; set; }
        public bool IconoVisible { get; set; }
    }

    public class TarjetaBonos { 
        public string Id_Bono { get; set; }
        public string Valor { get; set; }
        public string Negocio { get; set; }
        public string Vigencia { get; set; }
    }

    public class TarjetaMisServicios { 
        public List<DetalleMisServicios> datos_servicios { get; set; }
    }

    public class DetalleMisServicios { 
        public string id { get; set; }
        public string profesional { get; set; }
        public string agendamiento { get; set; }
        /// <summary>
        /// Raw amount as set; the public valor property formats it on every read.
        /// </summary>
        private string valor_local;
        public string valor
        {
            // Read goes through gb.ParsearDinero, so setting "1500000" reads back grouped, e.g.
            // "1,500,000" under an en-US culture; a null raw value throws on read because
            // ParsearDinero reads Length first.
            get
            {
                return gb.ParsearDinero(valor_local);
            }
            set
            {
                this.valor_local = value;
            }
        }
        public string  estado { get; set; }
        public string  clientes_id { get; set; }
        public string calificacion { get; set;}
        public string peticion_especial { get; set; }
        public string foto_portada { get; set; }
        public string barberos_bonos_id { get; set; }
        public string puntos_go { get; set; }

    }

    public class TarjetasBarberias
    {
        public string id { get; set; }
        public string alias { get; set; }
        public string descripcion { get; set; }
        public string estado_servicio { get; set; }
        public string estrellas { get; set; }
        public string distancia_km { get; set; }
        public string distancia_tiempo { get; set; }
        public string foto_portada { get; set; }
        /// <summary>
        /// Derived only from estado_servicio: an exact, case-sensitive match on "Disponible" gives
        /// gb.coloreVerdeDisponible, anything else gives red; assignments are discarded, and a null
        /// estado_servicio throws.
        /// </summary>
        public Color color_disponibilidad
        {
            get
            {
                if (estado_servicio.Equals("Disponible"))
                {
                    return gb.coloreVerdeDisponible;
                }
                else
                {
                    return Color.Red;
                }

            }
            set { }
        }
        /// <summary>
        /// Five star slots, one per star, filled with IconoEstrellaLlena or IconoEstrellaVacia by
        /// the code that builds the card.
        /// </summary>
        public ImageSource EstrellaUno { get; set; }
        public ImageSource EstrellaDos { get; set; }
        public ImageSource EstrellaTres { get; set; }
        public ImageSource EstrellaCuatro { get; set; }
        public ImageSource EstrellaCinco { get; set; }
        public ImageSource ImagenTarjeta { get; set; } = Imagenes.IconoTarjetaCortadaDerecha;

    }

    public class Datos_Barberos
    {

        /// <summary>
        /// ObservableCollection rather than List so a bound list view updates when cards are added
        /// or removed.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TarjetasBarberias> datos_barberias { get; set; }
    }

    public class TarjetasBonos { 
        public List<TarjetasBonosData> datos_bonos { get; set; }
    }

    public class TarjetasBonosData { 
        public string foto_portada{ get; set; }
        public string idEstilista { get; set; }
        public string barberos_bonos_id { get; set; }
        public string valor { get; set; }
        public string alias{ get; set; }
        public string vigencia_hasta { get; set; }
        public string cliente_id { get; set; }
        public string estado { get; set; }

        /// <summary>
        /// An empty or null foto_portada falls back to the logo image; otherwise the string
        /// converts implicitly, so an absolute non-file URI loads from the web and any other value
        /// loads as a local file.
        /// </summary>
        public ImageSource avatar_bono {
            get {
                if (!String.IsNullOrEmpty(foto_portada)) {
                    return foto_portada;
                } 
                return Imagenes.Icono_Logo_IxraNix;
            }
            set { }
        }

        /// <summary>
        /// Prefixes the grouped amount with a dollar sign, e.g. valor "50000" shows as "$50,000";
        /// writes are ignored and a null valor throws.
        /// </summary>
        public string valor_bono { 
            get {
                return "$" + gb.ParsearDinero(valor);
            }
            set { }
        }
    }
}
