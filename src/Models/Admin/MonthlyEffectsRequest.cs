/*
 * Data holder of one monthly request line for an employee and band: the amount, the currency, the
 * cost center, and the pay year and period it falls in.
 */
using System;

namespace Models.Admin
{
    public class MonthlyEffectsRequest
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int BandCode { get; set; }
        public int CalculatedByCode { get; set; }
        /// <summary>
        /// Amount is a decimal here, whereas Transactions uses a double, so a copied value changes
        /// type between the two.
        /// </summary>
        public decimal Amount { get; set; }
        public bool IsFixedType { get; set; }
        public byte? ClosingNumber { get; set; }
        public int CurrencyCode { get; set; }
        public string CostCenter { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public DateTime? MDT { get; set; }
    }
}
