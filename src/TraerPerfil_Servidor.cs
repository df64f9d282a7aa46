/*
 * Describes a profile response: the user's profile along with a list of Perfil_Ciudad entries.
 * Perfil_Usuario is also the object that Storage saves and loads as the session. Perfil_Ciudad has
 * the NOMBRE_CIUDAD property that the city search list binds to. The address is split into several
 * string fields.
 */
using System.Collections.Generic;
using System.IO;

namespace GardeRel {

    public class TraerPerfil_Servidor {
        public Perfil_Usuario datos_usuario { get; set; }

        public List<Perfil_Ciudad> datos_ciudad { get; set; }
    }

    public class Perfil_Usuario {
        public string ID { get; set; }
        public string NOMBRE_COMPLETO { get; set; }
        public string CORREO { get; set; }
        public string TELEFONO_PRINCIPAL { get; set; }
        public string CIUDAD_ID { get; set; }
        public string DIRECCION_TIPOVIA_ID { get; set; }
        public string DIR_VIAPRINCIPAL { get; set; }
        public string DIR_VIASECUNDARIA { get; set; }
        public string DIR_NUMERO { get; set; }
        public string DIR_ESPECIFICACION { get; set; }
        public string BARRIO { get; set; }
        public string TELEFONO_SECUNDARIO { get; set; }
        /// <summary>
        /// The image can come either as a Stream or as a URL string held in the next property.
        /// </summary>
        public Stream STREAM_IMAGEN { get; set; }
        public string URL_IMAGEN { get; set; }
        public string puntos_go { get; set; }
    }

    public class Perfil_Ciudad {
        public string ID_CIUDAD { get; set; }
        public string NOMBRE_CIUDAD { get; set; }
    }

}
