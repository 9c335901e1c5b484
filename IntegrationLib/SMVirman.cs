/*
 * Entity for the SMVirmans table: a header with Number, Description, WebId and SanalMagazaId that
 * owns SMVirmanLine rows, plus LogoStatus, LogoCode, ERPID and UpdateVirmanStatus.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib {
    [Table("SMVirmans")]
    public class SMVirman : BaseEntity {
        /// <summary>
        /// VirmanLines starts as an empty list, so lines can be added to a new header without a
        /// null check.
        /// </summary>
        public SMVirman() {
            VirmanLines = new List<SMVirmanLine>();
        }

        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Filled from SMVirmanLine.VirmanId; virtual lets Entity Framework lazy-load it.
        /// </summary>
        public virtual ICollection<SMVirmanLine> VirmanLines { get; set; }
        public int SanalMagazaId { get; set; }
        public int WebId { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }

        public bool LogoStatus { get; set; }
        public string LogoCode { get; set; }
        public int ERPID { get; set; }
        public bool UpdateVirmanStatus { get; set; } = false;
    }
}
