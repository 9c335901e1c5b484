/*
 * A store with its numeric id, name, and type as both name and id.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class Store
    {
        public int id { get; set; }
        public string name { get; set; }
        public string type_name { get; set; }
        public int type_id { get; set; }
    }
}
