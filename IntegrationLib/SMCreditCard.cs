/*
 * Entity for the SMCreditCard table recording one payment of a sale: card holder and number, IBAN,
 * POS expense, month count and ratio, currency and exchange price, payment plan, and ERP fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMCreditCard")]
    public class SMCreditCard : BaseEntity {
        /// <summary>
        /// Sale is linked through SaleId by [ForeignKey("Sale")]; virtual lets Entity Framework
        /// lazy-load it.
        /// </summary>
        public virtual SMSale Sale { get;  set; }
        [ForeignKey("Sale")]
        public int SaleId { get;  set; }

        [Key]
        public Int32 Id { get; set; }
        public bool ERPStatus { get; set; }
        public int ERPID { get; set; }
        public string ERPCode { get; set; }
        public string ERPBankAccCode { get; set; }
        /// <summary>
        /// CustomerId and SanalMagazaId are plain ints with no navigation property, so no foreign
        /// key is declared for them here.
        /// </summary>
        public int CustomerId { get; set; }
        public int SanalMagazaId { get; set; }
        public string IBanNo { get; set; }
        /// <summary>
        /// PaymentDate is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime PaymentDate { get; set; }
        public string CreditCardHolder { get; set; }
        public string CreditCardNumber { get; set; }
        public double PosExpense { get; set; }
        public double TaxInTotalPrice { get; set; }
        public int PosMonth { get; set; }
        public double PosRatio { get; set; }
        public string PaymentDescription { get; set; }
        public double ExchangePrice { get; set; }
        public string CurrencyCode { get; set; }
        public string RatioDescription { get; set; }
        public string PaymentPlan { get; set; }
        public int PaymentId { get; set; }
    }
}
