/*
 * Mirrors one order line in the snake_case JSON payload. Quantity, prices, totals and the
 * promotion flag arrive as strings, so callers must parse them before doing any arithmetic.
 */
namespace IntegrationLib.Mivoria.Concrete
{
    public class Line
    {
        public int product_id { get; set; }
        public string product_code { get; set; }
        public string product_title { get; set; }
        /// <summary>
        /// Typed object, so any JSON value, including null, deserializes here without a fixed type.
        /// </summary>
        public object product_erp_code { get; set; }
        public object product_type { get; set; }
        public string is_promotion { get; set; }
        public string quantity { get; set; }
        public int is_paired { get; set; }
        public string unit { get; set; }
        public string unit_price { get; set; }
        public string discount_total { get; set; }
        public string currency { get; set; }
        public string currency_rate { get; set; }
        public object tax_rate { get; set; }
        public string sub_total { get; set; }
        public string tax { get; set; }
        public object description { get; set; }
        public string total { get; set; }
    }
}
