using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace IntegrationLib
{
    public static partial class Helper
    {
        /// <summary>
        /// The query's rows from the Logo database as a JSON array; on failure "" and the error text.
        /// </summary>
        public static string GetQueryJson(string query, ref string error)
        {
            try
            {
                return JsonConvert.SerializeObject(cLogoUtils.LogoSorgu(query));
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs the query builder that type names ("stock", "lastpurchaseprice") for the item code in data
        /// on the active firm and gives its rows as JSON. An unknown type or no active firm sets the error.
        /// </summary>
        public static string GetApiJson(string type, string data, ref string error)
        {
            if (type != "stock" && type != "lastpurchaseprice")
            {
                error = "Invalid type";
                return string.Empty;
            }
            try
            {
                SMFirm firm;
                using (var dbModel = new DbModel())
                    firm = dbModel.SMFirms.FirstOrDefault(f => f.Status == AktifPasif.Aktif);
                if (firm == null)
                {
                    error = "No active firm";
                    return string.Empty;
                }

                string companyNr = firm.Logo_CompanyNr.ToString(), periodNr = firm.Logo_PeriodNr.ToString();
                string query = type == "stock"
                    ? cLogoUtils.GetItemStockQuery(companyNr, periodNr, data)
                    : cLogoUtils.GetItemLastPurchasePriceQuery(companyNr, periodNr, data);
                return GetQueryJson(query, ref error);
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps the JSON in logs/&lt;name&gt;_&lt;timestamp&gt;.json beside the program.
        /// </summary>
        public static void JsonSave(string name, string json)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".json"), json);
        }

        public static string GetErrorJson(string message)
        {
            return JsonConvert.SerializeObject(new { error = message });
        }
    }
}
