/*
 * Describes a rewards list made of reward items and the current points. Each item stores
 * ptos_requeridos in a private field, and puntos is built from it as display text.
 */
using System.Collections.Generic;

namespace GardeRel {
    public class TarjetasPuntosGo {
        public List<TarjetasPuntosGoItem> datos_premios { get; set; }
        public string puntos_actuales { get; set; }
    }

    public class TarjetasPuntosGoItem {
        string puntos_mostrar;

        public string id { get; set; }
        public string ptos_requeridos {

            get {
                return puntos_mostrar;
            }
            set {
                puntos_mostrar = value;
            }

        }
        public string descripcion { get; set; }
        public string icono { get; set; }
        public string puntos {
            get {
                // Example: a ptos_requeridos of "50" reads here as "Reclama con 50 puntos".
                return "Reclama con " + puntos_mostrar + " puntos";
            }
            // The setter discards its value, so a puntos value in incoming JSON has no effect.
            set {

            }
        }
        public string valor_bono { get; set; }
        
    }
}
