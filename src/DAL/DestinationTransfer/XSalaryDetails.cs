/*
 * Plain data holder for one salary detail row, with no behaviour. Most columns are nullable, so an
 * absent value stays null.
 */
using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A row of the monthly X_Salary_DetailsYYYYMM table (the columns of CheckXSalaryfound).
    /// </summary>
    public class XSalaryDetails
    {
        /// <summary>
        /// EmployeeCode and BandCode are the identifying columns. Together with SerialAuto they are
        /// the only non-nullable ints.
        /// </summary>
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        public double? Amount { get; set; }
        public byte? CurrencyCode { get; set; }
        public double? CurrencyAmount { get; set; }
        public double? AmountAcc { get; set; }
        public double? CurrencyAmountAcc { get; set; }
        public double? TempChangeValue { get; set; }
        public string ArabicAmount { get; set; }
        public int? CalculateNumber { get; set; }
        public string EnglishAmount { get; set; }
        public int SerialAuto { get; set; }
        public string SpecialCostCenter { get; set; }
        /// <summary>
        /// Each date is paired with a string property of the same name ending in Hijri. The two are
        /// separate and are not kept in step.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public string StartDateHijri { get; set; }
        public DateTime? EndDate { get; set; }
        public string EndDateHijri { get; set; }
        public string RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        /// <summary>
        /// MDT has the name of the change-date column that TransferTable filters rows by and
        /// removes before writing.
        /// </summary>
        public DateTime? MDT { get; set; }
    }
}
