/*
 * Holds one vacation request row from the source side: request dates, a two-stage approval record
 * (Approved1 and Approved2, each with a user, date, comment and Hijri date text) and balance
 * figures. Almost every member is nullable, so missing column values stay null. The StringLength
 * limits are only enforced where DataAnnotations validation is run.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BLL.TransferData
{
    public class SourceVacationRequest
    {
        /// <summary>
        /// Serial and WebLinkSerial are the only members that cannot hold null; an unset instance
        /// has 0 in both.
        /// </summary>
        public double Serial { get; set; }

        public int? EmployeeCode { get; set; }

        public byte? VacationCode { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public double? DaysCount { get; set; }

        [StringLength(1000)]
        public string Comment { get; set; }

        [StringLength(15)]
        public string AddBy { get; set; }

        public DateTime? AddDate { get; set; }

        [StringLength(30)]
        public string ToUserNameSigner { get; set; }

        public byte? Approved1 { get; set; }

        [StringLength(30)]
        public string Approved1UserFullName { get; set; }

        public DateTime? Approved1Date { get; set; }

        [StringLength(1000)]
        public string Approved1Comment { get; set; }

        public byte? Approved2 { get; set; }

        [StringLength(30)]
        public string Approved2UserFullName { get; set; }

        public DateTime? Approved2Date { get; set; }

        [StringLength(1000)]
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

        /// <summary>
        /// Hijri dates are kept as text of at most 10 characters, beside the DateTime members for
        /// the same events.
        /// </summary>
        [StringLength(10)]
        public string FromDateHijri { get; set; }

        [StringLength(10)]
        public string ToDateHijri { get; set; }

        [StringLength(10)]
        public string AddDateHijri { get; set; }

        [StringLength(10)]
        public string Approved1DateHijri { get; set; }

        [StringLength(10)]
        public string Approved2DateHijri { get; set; }

        public int? ReplacementEmployeeCode { get; set; }

        public int? RequesStatus { get; set; }

        public int? TrackCode { get; set; }

        public int? StepNumber { get; set; }

        /// <summary>
        /// These are nullable ints here but bools in VacationRequest; ConvertBoolToInt in the
        /// repository maps a bool to 1 or 0.
        /// </summary>
        public int? SalaryAdvanceRequired { get; set; }

        public int? AirTicketRequired { get; set; }

        public bool? Canceled { get; set; }

        /// <summary>
        /// UnitNumber is a nullable double here, while VacationRequestSource and VacationRequest
        /// hold it as a long.
        /// </summary>
        public double? UnitNumber { get; set; }

        public DateTime? MDT { get; set; }

        public bool? ShowVacationTime { get; set; }

        public int? MissionPlaceCode { get; set; }

        public int? PYear { get; set; }

        public byte? Period { get; set; }

        public double WebLinkSerial { get; set; }
    }
}
