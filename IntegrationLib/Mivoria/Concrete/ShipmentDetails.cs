/*
 * One shipment entry: the cargo firm and its tracking number.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class ShipmentDetails
    {
        public string cargo_firm { get; set; }
        public string track_number { get; set; }
    }
}
