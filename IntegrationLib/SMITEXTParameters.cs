/*
 * Entity for the SMITEXTParameters table; each row belongs to one SanalMagazaId and holds an
 * integer Type_, a Caption, a Label and an IsActive flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib {
    [Table("SMITEXTParameters")]
    public class SMITEXTParameters : BaseEntity {
        [Key]
        public int Id { get; set; }
        public int SanalMagazaId { get; set; }
        public int Type_ { get; set; }
        public string Caption { get; set; }
        public string Label { get; set; }
        public bool IsActive { get; set; }
    }
}
