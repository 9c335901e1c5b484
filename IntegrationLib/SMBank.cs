/*
 * Entity for the SMBank table that ties a BankDefinition belonging to one SanalMagazaId to
 * ERPHesapKodu, ERPHesapAciklama, an ERPID and an OdemePlani string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMBank")]
    public class SMBank : BaseEntity {
        [Key]
        public int Id { get; set; }

        public string BankDefinition { get; set; }
        public string ERPHesapKodu { get; set; }
        public string ERPHesapAciklama { get; set; }

        public int ERPID { get; set; }
        public string OdemePlani { get; set; }
        public int SanalMagazaId { get; set; }
    }
}
