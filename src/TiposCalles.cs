/*
 * Plain record of three string fields: id, nombre and estado.
 */
namespace GardeRel {
    public class TiposCalles {
        public string id { get; set; }
        public string nombre { get; set; }
        public string estado { get; set; }
    }
}
