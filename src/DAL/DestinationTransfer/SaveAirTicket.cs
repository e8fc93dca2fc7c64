/*
 * Holds one employee's air ticket counts and amounts for a PYear and Period: taken and closed
 * counts, and closed amounts, for adults, children and infants, plus an optional MonthNumber.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class SaveAirTicket
    {
        public int? MonthNumber { get; set; }
        public int EmployeeCode { get; set; }
        public int PYear { get; set; }
        public byte Period { get; set; }
        /// <summary>
        /// The counts are double?, so fractional counts fit.
        /// </summary>
        public double? AdultTakenCount { get; set; }
        public double? AdultCloseCount { get; set; }
        public double? ChildTakenCount { get; set; }
        public double? ChildCloseCount { get; set; }
        public double? InfantTakenCount { get; set; }
        public double? InfantCloseCount { get; set; }
        public double? AdultCloseAmount { get; set; }
        public double? ChildCloseAmount { get; set; }
        public double? InfantCloseAmount { get; set; }
    }
}
