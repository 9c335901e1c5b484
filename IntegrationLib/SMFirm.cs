/*
 * Entity for the SMFirm table describing a firm by Name and Title, a Helper.AktifPasif Status, and
 * Logo_CompanyNr and Logo_PeriodNr numbers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMFirm")]
    public class SMFirm: BaseEntity {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public Helper.AktifPasif Status { get; set; }
        /// <summary>
        /// Int16 limits these two numbers to the range -32768 to 32767.
        /// </summary>
        public Int16 Logo_CompanyNr { get; set; }
        public Int16 Logo_PeriodNr { get; set; }
    }
}
