/*
 * One VirmanLine record: an order id with its ERP order and invoice references, a string total,
 * store and description.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class VirmanLine
    {
        public int id { get; set; }
        public int app { get; set; }
        public int order { get; set; }
        public string erp_order { get; set; }
        public string erp_invoice { get; set; }
        public string total { get; set; }
        public int store { get; set; }
        public string description { get; set; }
        public int virman { get; set; }
    }
}
