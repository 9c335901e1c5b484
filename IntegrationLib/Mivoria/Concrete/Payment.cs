/*
 * Mirrors one payment record from the JSON payload, linked by int ids to its customer, store and
 * order. The two timestamps deserialize into DateTime, while total and currency_rate stay strings.
 */
using Newtonsoft.Json;
using System;

namespace IntegrationLib.Mivoria.Concrete
{
    public class Payment
    {
        public int id { get; set; }
        /// <summary>
        /// Maps the JSON key "string" onto a property name that avoids the C# keyword.
        /// </summary>
        [JsonProperty("string")]
        public string String { get; set; }
        public int App { get; set; }
        public int customer { get; set; }
        public int store { get; set; }
        public int order { get; set; }
        public object number { get; set; }
        public string description { get; set; }
        public int status { get; set; }
        public string total { get; set; }
        public int currency { get; set; }
        public string currency_rate { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
        public int erp_status { get; set; }
        public object erp_response { get; set; }
        public string type { get; set; }
    }
}
