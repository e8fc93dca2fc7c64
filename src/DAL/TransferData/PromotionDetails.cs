/*
 * Plain data holder for one band change of an employee under a serial: the old and new amounts,
 * with an optional currency amount and currency code.
 */
using System;

namespace DAL.TransferData
{
    public class PromotionDetails
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public int BandCode { get; set; }
        public double OldAmount { get; set; }
        public double NewAmount { get; set; }
        public double? NewCurrencyAmount { get; set; }
        public int? CurrencyCode { get; set; }
        public DateTime? MDT { get; set; }
    }
}
