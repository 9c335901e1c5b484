/*
 * Entity for the SMProduct table that links a marketplace product (ItemId, ProductId, title,
 * subtitle, seller code) to a LogoCode within one SanalMagazaId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMProduct")]
    public class SMProduct : BaseEntity {
        [Key]
        public int Id { get; set; }
        public string ItemId { get; set; }
        /// <summary>
        /// ProductId is a required string here, while SMSaleLine stores ProductId as an int.
        /// </summary>
        [Required]
        public string ProductId { get; set; }
        /// <summary>
        /// Price and KDV are nullable, so a product can be stored without either value.
        /// </summary>
        public decimal? Price { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string ProductSellerCode { get; set; }
        public string LogoCode { get; set; }
        public int SanalMagazaId { get; set; }
        public int? KDV { get; set; }
    }
}
