/*
 * Holds one penalty category: an int code, Name and Arabic_Name, an optional Closed flag and an
 * optional MDT date.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class PenaltyCategories
    {
        public int PenaltyCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public DateTime? MDT { get; set; }
    }
}
