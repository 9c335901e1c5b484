/*
 * Shipping address of an order as read from JSON; AddSale copies it onto the customer's shipping
 * row.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class ShipmentAddress
    {
        public string full_name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string district { get; set; }
        public string post_code { get; set; }
        public string phone { get; set; }
    }
}
