/*
 * Holds a server call's outcome as a success flag, a JSON payload, a message and a text response
 * code; the constructor takes them as success, data, message, code.
 */
using Newtonsoft.Json.Linq;

namespace GardeRel
{
    public struct Response
    {
        public JToken datos;
        public string mensaje;
        public string codigoRespuesta;
        public bool exitoso;

        public Response(bool success, JToken data, string message, string responseCode)
        {
            this.datos = data;
            this.mensaje = message;
            this.codigoRespuesta = responseCode;
            this.exitoso = success;
        }
    }
}
