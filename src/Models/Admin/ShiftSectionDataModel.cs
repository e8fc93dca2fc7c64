/*
 * Data holder that links a shift code to a section code, with an optional availability flag.
 */
using System;

namespace Models.Admin
{
    public class ShiftSectionDataModel
    {
        public int ShiftCode { get; set; }
        public string SectionCode { get; set; }
        public bool? Available { get; set; }
        public DateTime? MDT { get; set; }
    }
}
