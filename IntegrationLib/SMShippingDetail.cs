/*
 * Entity for the SMShippingDetail table holding one customer's shipping address, city, district,
 * full name, post code and Gsm.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMShippingDetail")]
    public class SMShippingDetail : BaseEntity {
        /// <summary>
        /// Customer is linked through CustomerId by [ForeignKey("Customer")] and can be lazy-loaded
        /// because it is virtual.
        /// </summary>
        public virtual SMCustomer Customer { get; set; }
        [ForeignKey("Customer")]
        public Int32 CustomerId { get; set; }

        [Key]
        public Int32 Id { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string FullName { get; set; }

        public string PostCode { get; set; }

        public string Gsm { get; set; }
        /// <summary>
        /// Unlike SMBillingDetail, this record carries LogoCode and ERPID but no CompanyTitle.
        /// </summary>
        public string LogoCode { get; set; }
        public int ERPID { get; set; }
    }
}
