/*
 * Entity for the SMSanalMagazaEslestirme table; for one SanalMagazaId, a row pairs a
 * Helper.EslestirmeTipi TYPE_ and a Helper.EslestirmeAlani ESLESTIRMEALAN with the string Etiket.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMSanalMagazaEslestirme")]
    public class SMSanalMagazaEslestirme : BaseEntity {
        [Key]
        public Int32 Id { get; set; }
        public Int32 SanalMagazaId { get; set; }
        public Helper.EslestirmeTipi TYPE_ { get; set; }
        public Helper.EslestirmeAlani ESLESTIRMEALAN { get; set; }
        public string Etiket { get; set; }
    }
}
