/*
 * Describes a list of services. precio prefixes "$ " to valor after running it through
 * gb.ParsearDinero, and assigning precio is ignored. cantidad defaults to "0".
 */
using System.Collections.Generic;

namespace GardeRel {
    public class TarjetasServicios {
        public List<ServiciosData> datos_estilista { get; set; }
      
    }

    public class ServiciosData {
        public string barbero_servicio_id { get; set; }
        public string servicio_id { get; set; }
        public string nombre { get; set; }
        public string descripcion { get; set; }
        public string valor { get; set; }
        public string precio 
        {
            get 
            {
                return "$ " + gb.ParsearDinero(valor);
            }
            set
            {
                
            }
        }
        public string icono { get; set; }
        public string genero { get; set; }
        public string valor_con_cantidad { get; set; }
        public string duracion { get; set; }
        public string recargo_horario { get; set; }

        /// <summary>
        /// puntos_go and puntos_go_mostrar share this field. With the "" default, an unset value
        /// shows as " Puntos".
        /// </summary>
        string puntos_go_local = "";
        public string puntos_go {
            get {
                return puntos_go_local;
            }
            set {
                puntos_go_local = value;
            }
        } 
        public string puntos_go_mostrar {
            get {
                return puntos_go_local + " Puntos";
            }
            set {
                // Writing here stores the raw value with no suffix. For example, "30" reads back
                // as "30" from puntos_go and "30 Puntos" from here. When both keys are
                // deserialized, the one written last wins.
                puntos_go_local = value;
            }
    } 
        public string cantidad { get; set; } = "0";
    }
}
