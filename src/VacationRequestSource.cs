/*
 * Carries the same source-side vacation request columns as SourceVacationRequest, in the same
 * order up to UnitNumber. It has no StringLength limits and no MDT, ShowVacationTime,
 * MissionPlaceCode, PYear, Period or WebLinkSerial. Every member except Serial and UnitNumber can
 * hold null, so those two read as 0 when unset.
 */
using System;

namespace BLL.TransferData
{
    public class VacationRequestSource
    {
        public double Serial { get; set; }
        public int? EmployeeCode { get; set; }
        public byte? VacationCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public double? DaysCount { get; set; }
        public string Comment { get; set; }
        public string AddBy { get; set; }
        public DateTime? AddDate { get; set; }
        public string ToUserNameSigner { get; set; }
        /// <summary>
        /// Approved1 and Approved2 are byte codes for the two approval stages; each stage has its
        /// own user name, date, comment and Hijri date text.
        /// </summary>
        public byte? Approved1 { get; set; }
        public string Approved1UserFullName { get; set; }
        public DateTime? Approved1Date { get; set; }
        public string Approved1Comment { get; set; }
        public byte? Approved2 { get; set; }
        public string Approved2UserFullName { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2Comment { get; set; }
        public byte? MainType { get; set; }
        public bool? BusTicketFrom { get; set; }
        public bool? BusTicketTo { get; set; }
        public byte? Status { get; set; }
        public byte? BusDirectionCode { get; set; }
        public double? CalcelLink { get; set; }
        public double? CancelRequestNumber { get; set; }
        public double? LeaveTransactionSerial { get; set; }
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public string AddDateHijri { get; set; }
        public string Approved1DateHijri { get; set; }
        public string Approved2DateHijri { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public int? RequesStatus { get; set; }
        public int? TrackCode { get; set; }
        public int? StepNumber { get; set; }
        public int? SalaryAdvanceRequired { get; set; }
        public int? AirTicketRequired { get; set; }
        public bool? Canceled { get; set; }
        /// <summary>
        /// A non-nullable long here but a nullable double in SourceVacationRequest, so copying
        /// between them needs a cast and a choice for null.
        /// </summary>
        public long UnitNumber { get; set; }
    }
}
