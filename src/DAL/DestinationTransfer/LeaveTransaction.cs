/*
 * Holds one leave record: the employee and VacationCode, and a date range with Hijri text for each
 * end. It also holds a day count, added-by and changed-by details with their dates, a request
 * serial, and status flags and codes.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class LeaveTransaction
    {
        /// <summary>
        /// Serial is a double, not an int, and it is the only field that cannot be null.
        /// </summary>
        public double Serial { get; set; }
        public int? EmployeeCode { get; set; }
        public byte? VacationCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public string Comment { get; set; }
        public double? DaysCount { get; set; }
        public string AddBy { get; set; }
        public DateTime? AddDate { get; set; }
        public string LastChangeBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public double? VacationRequestSerial { get; set; }
        public byte? MainType { get; set; }
        public bool? Return { get; set; }
        public bool? RequiredReturnNotification { get; set; }
        public bool? FCClosed { get; set; }
        public int? VacationStatusCode { get; set; }
    }
}
