/*
 * Customer block of a marketplace order as read from JSON; AddSale copies these fields onto the
 * SMCustomer row matched by id and store.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class Customer
    {
        public int id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string identity_number { get; set; }
        public string tax_number { get; set; }
        public string tax_office { get; set; }
    }
}
