using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMSale")]
    public class SMSale : BaseEntity {
        public SMSale() {
            SaleLines = new List<SMSaleLine>();
            CreditCards = new List<SMCreditCard>();
        }

        [Key]
        public int Id { get; set; }
        public int SanalMagazaId { get; set; }
        /// <summary>
        /// The marketplace's order id; an order is stored once by it.
        /// </summary>
        public int WebId { get; set; }
        public string Number { get; set; }
        public string StoreNumber { get; set; }
        public string StoreName { get; set; }
        public DateTime OrderDate { get; set; }
        public string Description { get; set; }
        public decimal DiscountTotal { get; set; }
        public decimal ShipmentTotal { get; set; }
        public decimal SubTotal { get; set; }
        public decimal TaxTotal { get; set; }
        public decimal Total { get; set; }
        public string CargoFirm { get; set; }
        public string TrackNumber { get; set; }
        /// <summary>
        /// The type of the order's first payment: credit_card, bank_transfer or cash_on_delivery.
        /// </summary>
        public string PaymentType { get; set; }

        public virtual SMCustomer Customer { get; set; }
        [ForeignKey("Customer")]
        public int CustomerId { get; set; }

        public virtual ICollection<SMSaleLine> SaleLines { get; set; }
        public virtual ICollection<SMCreditCard> CreditCards { get; set; }

        /// <summary>
        /// Set when Logo takes the sale: its reference and code; LogoError holds Logo's answer when
        /// it refuses it. UpdateOrderStatus is set once the marketplace has the result.
        /// </summary>
        public bool LogoStatus { get; set; }
        public int ERPID { get; set; }
        public string LogoCode { get; set; }
        public string LogoError { get; set; }
        public bool UpdateOrderStatus { get; set; } = false;
    }
}
