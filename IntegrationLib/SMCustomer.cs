/*
 * Local row for a marketplace customer. AddSale looks it up by WebId and SanalMagazaId, adds one
 * when none matches, and overwrites its name, contact, tax and CompanyTitle fields with each
 * order's values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMCustomer")]
    public class SMCustomer : BaseEntity {
        [Key]
        public int Id { get; set; }
        public int WebId { get; set; }
        public int SanalMagazaId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string eMail { get; set; }
        public string Gsm { get; set; }
        public string TCKimlikNo { get; set; }
        public string TaxCode { get; set; }
        public string TaxOffice { get; set; }
        public string CompanyTitle { get; set; }
        /// <summary>
        /// The Logo customer card the customer was matched to or created as.
        /// </summary>
        public string LogoCode { get; set; }
        public int ERPID { get; set; }
    }
}
