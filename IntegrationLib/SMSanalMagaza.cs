/*
 * Entity for the SMSanalMagaza table describing a store: StoreName, App_Id, StoreId,
 * SanalMagazaAciklamasi, SanalMagazaUrl and a Helper.AktifPasif Status.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMSanalMagaza")]
    public class SMSanalMagaza : BaseEntity {
        [Key]
        public int Id { get; set; }
        [Required]
        public string StoreName { get; set; }
        /// <summary>
        /// App_Id is a non-nullable int, so [Required] is satisfied even by 0.
        /// </summary>
        [Required]
        public int App_Id { get; set; }
        public int StoreId { get; set; }
        [Required]
        public string SanalMagazaAciklamasi { get; set; }
        public string SanalMagazaUrl { get; set; }

        public Helper.AktifPasif Status { get; set; }
    }
}
