/*
 * Data holder of one payroll transaction for an employee and band, with amount, currency, payment
 * and link fields.
 */
using System;

namespace Models.Admin
{
    /// <summary>
    /// Payroll transaction row, written to Transactions, WebTransactions or FixedTransaction.
    /// </summary>
    public class Transactions
    {
        /// <summary>
        /// Serial is a plain int with no key attribute, unlike the WF_ records.
        /// </summary>
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public DateTime? TransactionDate { get; set; }
        public double? Amount { get; set; }
        public int? CurrencyCode { get; set; }
        public double? CurrencyAmount { get; set; }
        public int BandCode { get; set; }
        public byte? PayWay { get; set; }
        public int? CalculateType { get; set; }
        public byte? CalculateNumber { get; set; }
        /// <summary>
        /// LinkSerial and WebLinkSerial are nullable doubles, the same type as the double request
        /// ids such as WF_VacationRequest.VacationRequestId.
        /// </summary>
        public double? LinkSerial { get; set; }
        public double? WebLinkSerial { get; set; }
        public string SpecialCostCenter { get; set; }
        public string Comment { get; set; }
        public string AddBy { get; set; }
        public DateTime? MDT { get; set; }
    }
}
