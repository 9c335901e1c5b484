/*
 * Entity for the SMVirmanLines table: one line of an SMVirman with web ids, ErpOrder, ErpInvoice,
 * a Total and a description.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib {
    [Table("SMVirmanLines")]
    public class SMVirmanLine : BaseEntity {
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Virman and VirmanId are the many side of SMVirman.VirmanLines; VirmanWebId below is a
        /// plain int with no foreign key.
        /// </summary>
        public virtual SMVirman Virman { get; set; }
        [ForeignKey("Virman")]
        public int VirmanId { get; set; }

        public int WebId { get; set; }
        public int WebOrderId { get; set; }
        public string ErpOrder { get; set; }
        public string ErpInvoice { get; set; }
        public double Total { get; set; }

        public string Description { get; set; }

        public int VirmanWebId { get; set; }
    }
}
