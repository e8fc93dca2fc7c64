using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.TransferData
{
    /// <summary>
    /// Payroll signature of a resignation request (entity of SourceEntities), one row per
    /// signer, keyed on LinkSerial and SignerNumber.
    /// </summary>
    public class ResignationRequestsSignatures
    {
        [Key]
        [Column(Order = 0)]
        public int LinkSerial { get; set; }
        [Key]
        [Column(Order = 1)]
        public int SignerNumber { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string UserArabic_Name { get; set; }
        public byte? Approved { get; set; }
        public DateTime? SignDate { get; set; }
        public TimeSpan? SignTime { get; set; }
        public string SignComment { get; set; }
        public bool? Turn { get; set; }
        public string SignDatehijri { get; set; }
        public DateTime? MDT { get; set; }
    }
}
