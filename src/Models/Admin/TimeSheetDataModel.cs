/*
 * Data holder of one employee's sheet line for a pay year and period. It holds thirteen numeric
 * totals, one string for each day of the month, and the approval fields. It has no behaviour, so
 * every check is left to its callers.
 */
using System;

namespace Models.Admin
{
    /// <summary>
    /// A TimeSheet row; the day columns [01] to [31] are read and written as C01 to C31.
    /// </summary>
    public class TimeSheetDataModel
    {
        public int EmployeeCode { get; set; }
        public int Period { get; set; }
        public int PYear { get; set; }
        /// <summary>
        /// FirstDay and LastDay are nullable, and nothing here ties them to Period or PYear.
        /// </summary>
        public DateTime? FirstDay { get; set; }
        public DateTime? LastDay { get; set; }
        public double? TotalDays { get; set; }
        /// <summary>
        /// VT1 to VT13 are a fixed run of thirteen nullable numbers, each read and written as its
        /// own property.
        /// </summary>
        public double? VT1 { get; set; }
        public double? VT2 { get; set; }
        public double? VT3 { get; set; }
        public double? VT4 { get; set; }
        public double? VT5 { get; set; }
        public double? VT6 { get; set; }
        public double? VT7 { get; set; }
        public double? VT8 { get; set; }
        public double? VT9 { get; set; }
        public double? VT10 { get; set; }
        public double? VT11 { get; set; }
        public double? VT12 { get; set; }
        public double? VT13 { get; set; }
        /// <summary>
        /// LineType and Type are two distinct nullable ints, so a row can carry either one, both or
        /// neither.
        /// </summary>
        public int? LineType { get; set; }
        /// <summary>
        /// Each day is plain text, and an empty day is null or empty depending on what was stored.
        /// </summary>
        public string C01 { get; set; }
        public string C02 { get; set; }
        public string C03 { get; set; }
        public string C04 { get; set; }
        public string C05 { get; set; }
        public string C06 { get; set; }
        public string C07 { get; set; }
        public string C08 { get; set; }
        public string C09 { get; set; }
        public string C10 { get; set; }
        public string C11 { get; set; }
        public string C12 { get; set; }
        public string C13 { get; set; }
        public string C14 { get; set; }
        public string C15 { get; set; }
        public string C16 { get; set; }
        public string C17 { get; set; }
        public string C18 { get; set; }
        public string C19 { get; set; }
        public string C20 { get; set; }
        public string C21 { get; set; }
        public string C22 { get; set; }
        public string C23 { get; set; }
        public string C24 { get; set; }
        public string C25 { get; set; }
        public string C26 { get; set; }
        public string C27 { get; set; }
        public string C28 { get; set; }
        public string C29 { get; set; }
        public string C30 { get; set; }
        public string C31 { get; set; }
        /// <summary>
        /// Serial is a nullable double, so a sheet row can exist without one.
        /// </summary>
        public double? Serial { get; set; }
        public int? Type { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// HRApproval and DepApproval are nullable bytes, so a row may have no approval state at
        /// all.
        /// </summary>
        public byte? HRApproval { get; set; }
        public double? WorkingDays { get; set; }
        public byte? DepApproval { get; set; }
    }
}
