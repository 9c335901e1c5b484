/*
 * Mirrors one order from the JSON payload, nesting customer, addresses, shipment details, lines
 * and payments. Money totals are strings and need explicit parsing before summing or comparing,
 * while id, status and store are ints.
 */
using System.Collections.Generic;

namespace IntegrationLib.Mivoria.Concrete
{
    public class Order
    {
        public int id { get; set; }
        public string date { get; set; }
        public string number { get; set; }
        public string store_number { get; set; }
        public object erp_code { get; set; }
        public object erp_response { get; set; }
        public int status { get; set; }
        public string description { get; set; }
        public string discount_total { get; set; }
        public string store_discount { get; set; }
        public string store_commission { get; set; }
        public string shipment_total { get; set; }
        public string additional_total { get; set; }
        public string sub_total { get; set; }
        public string tax_total { get; set; }
        public string total { get; set; }
        /// <summary>
        /// Numeric store id; store_name carries the matching display name.
        /// </summary>
        public int store { get; set; }
        public string store_name { get; set; }
        public Customer customer { get; set; }
        public ShipmentAddress shipment_address { get; set; }
        /// <summary>
        /// A list, so one order may carry several cargo firm and tracking number pairs.
        /// </summary>
        public IList<ShipmentDetails> shipment_details { get; set; }
        public InvoiceAddress invoice_address { get; set; }
        public IList<Line> lines { get; set; }
        public IList<Payment> payments { get; set; }
    }
}
