/*
 * Holds one contract type: a byte code, Name and Arabic_Name, optional Period and probation
 * lengths, WDName text, and optional FixedTerm, Closed and ContractGroupCode fields.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Contract
    {
        public byte ContractCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? Period { get; set; }
        public int? Probation { get; set; }
        public int? ProbationDurationByDays { get; set; }
        public string WDName { get; set; }
        public bool? FixedTerm { get; set; }
        public bool? Closed { get; set; }
        public int? ContractGroupCode { get; set; }
    }
}
