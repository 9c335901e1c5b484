/*
 * Mirrors one Virman record from the JSON payload, grouping its VirmanLine entries with the store,
 * ERP status and ERP response.
 */
using System.Collections.Generic;

namespace IntegrationLib.Mivoria.Concrete
{
    public class Virman
    {
        public int id { get; set; }
        public int app { get; set; }
        public string number { get; set; }
        public int erp_status { get; set; }
        public object erp_response { get; set; }
        public int store { get; set; }
        public string description { get; set; }
        public List<VirmanLine> lines { get; set; }
    }
}
