/*
 * Holds one employee's amount for one band. The required EmployeeCode and BandCode come first,
 * then optional base and currency amounts, accumulated values, the amount in Arabic and English
 * text, a CalculateNumber and a special cost center.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Salary_Details
    {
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
        public string SpecialCostCenter { get; set; }
    }
}
