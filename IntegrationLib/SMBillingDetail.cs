/*
 * Entity for the SMBillingDetail table holding one customer's billing address, city, district,
 * post code, full name, Gsm and company title.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMBillingDetail")]
    public class SMBillingDetail : BaseEntity {
        /// <summary>
        /// Customer is resolved through CustomerId via [ForeignKey("Customer")]; being virtual lets
        /// Entity Framework lazy-load it.
        /// </summary>
        public virtual SMCustomer Customer { get; set; }
        [ForeignKey("Customer")]
        public Int32 CustomerId { get; set; }

        [Key]
        public Int32 Id { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string PostCode { get; set; }

        public string FullName { get; set; }

        public string Gsm { get; set; }

        public string CompanyTitle { get; set; }
    }
}
