using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// PenaltyCode is not nullable: the destination existence check reads it as int, which throws
    /// on NULL.
    /// </summary>
    public class Penalties
    {
        public double Serial { get; set; }
        public int? EmployeeCode { get; set; }
        public int PenaltyCode { get; set; }
        public bool? Once { get; set; }
        public DateTime? Date { get; set; }
        public double? Amount { get; set; }
        public byte? Period { get; set; }
        public int? PYear { get; set; }
        public bool? Closed { get; set; }
        public DateTime? ExpirationDate { get; set; }
    }
}
