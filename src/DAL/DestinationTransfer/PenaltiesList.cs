/*
 * Holds one penalty: an int code, Name and Arabic_Name, four optional amounts, AmountValue and
 * Closed flags, and an optional PenaltyCategoryCode. That code is an int, like the
 * PenaltyCategories key.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class PenaltiesList
    {
        public int PenaltyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? Amount1 { get; set; }
        public double? Amount2 { get; set; }
        public double? Amount3 { get; set; }
        public double? Amount4 { get; set; }
        public bool? AmountValue { get; set; }
        public bool? Closed { get; set; }
        public int? PenaltyCategoryCode { get; set; }
    }
}
