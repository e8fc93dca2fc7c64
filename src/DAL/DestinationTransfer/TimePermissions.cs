/*
 * Holds one payroll time permission: employee, reason, date with PermissionsDateHijri text, and
 * text start and end times. It also holds planned and actual minutes and type codes. There are two
 * approval stages, each with a byte value, a date and a comment, plus a Status, balances before
 * and after, PYear and Period, and link codes.
 */
using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// Payroll time permission row. TimeFrom and TimeTo are text such as "08:30"
    /// (RequestPermissionApproval parses them with TimeSpan.Parse).
    /// </summary>
    public class TimePermissions
    {
        public int MySerial { get; set; }
        public int? EmployeeCode { get; set; }
        public string Reason { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        /// <summary>
        /// TotalMinutes and TotalMinutesActual are separate double? values, and nothing here
        /// computes either one from TimeFrom and TimeTo.
        /// </summary>
        public double? TotalMinutes { get; set; }
        public double? TotalMinutesActual { get; set; }
        public DateTime? AddDate { get; set; }
        public DateTime? ChangeDate { get; set; }
        public byte? MainType { get; set; }
        public byte? ComeLateOrOutEarly { get; set; }
        public int? TimePermissionCode { get; set; }
        public bool? Closed { get; set; }
        public DateTime? EquivalentDate { get; set; }
        public byte? Approved1 { get; set; }
        public DateTime? Approved1Date { get; set; }
        public string Approved1Comment { get; set; }
        public byte? Approved2 { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2Comment { get; set; }
        public byte? Status { get; set; }
        /// <summary>
        /// CurrentBalance and NewBalance are separate nullable values, and this class does not keep
        /// them in step.
        /// </summary>
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string PermissionsDateHijri { get; set; }
        public int? PYear { get; set; }
        public byte? Period { get; set; }
        public int? InsteadOfTimeSignCode { get; set; }
        public int? PartCode { get; set; }
        public DateTime? MDT { get; set; }
    }
}
