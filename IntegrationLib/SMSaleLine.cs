/*
 * Entity for the SMSaleLine table: one line of an SMSale with invoice amount, price, quantity,
 * Kdv, discount, descriptions, a campaign number and a promotion flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMSaleLine")]
    public class SMSaleLine : BaseEntity {
        /// <summary>
        /// Sale is reached through SaleId via [ForeignKey("Sale")] and can be lazy-loaded because
        /// it is virtual.
        /// </summary>
        public virtual SMSale Sale { get;  set; }
        [ForeignKey("Sale")]
        public int SaleId { get;  set; }
        public int Id { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public int ProductId { get; set; }
        public int Kdv { get; set; }
        public decimal DiscountTotal { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// These three strings start as "" rather than null, so a newly created line holds empty
        /// text until they are set.
        /// </summary>
        public string SaleLineId { get; set; } = "";
        public string CustomerDescription { get; set; } = "";
        public string CampaignNumber { get; set; } = "";
        public bool IsPromotion { get; set; }
    }
}
