/*
 * Flat data holder that joins a ticket request's own fields with those of its offer, so one query
 * row maps onto one object. Apart from the two int codes, every field is nullable.
 */
using System;

namespace DAL.TransferData
{
    /// <summary>
    /// Workflow air ticket request joined with its selected offer.
    /// </summary>
    public class AirTicketRequest
    {
        public int AirTicketRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Every date here has a string twin of the same name ending in Hijri. Both are set
        /// separately, and nothing keeps them equal.
        /// </summary>
        public DateTime? TicketFromDate { get; set; }
        public string TicketFromDateHijri { get; set; }
        public DateTime? TicketToDate { get; set; }
        public string TicketToDateHijri { get; set; }
        public string Comment { get; set; }
        public int? TrackCode { get; set; }
        public byte? DepartmentApproval { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByUserName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// PYear and Period are separate from PaymentYear and PaymentPeriod below, so a caller must
        /// choose which pair it means.
        /// </summary>
        public int? PYear { get; set; }
        public byte? Period { get; set; }
        public byte? MainType { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByUserName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? AirTicketConditionCode { get; set; }
        public int? GoingAirlineCode { get; set; }
        public int? BackAirlineCode { get; set; }
        /// <summary>
        /// The adult, child and infant counts pair with AdultPrice, ChildPrice and InfantPrice
        /// below. No total is computed here.
        /// </summary>
        public int? AdultsCount { get; set; }
        public int? ChildrensCount { get; set; }
        public int? InfantsCount { get; set; }
        public bool? IsVoucher { get; set; }
        public double? AmountBalance { get; set; }
        public double? AmountAgreement { get; set; }
        public byte? PaymentPeriod { get; set; }
        public int? PaymentYear { get; set; }
        /// <summary>
        /// The going and back legs each have a from date and a to date, and nothing checks their
        /// order.
        /// </summary>
        public DateTime? GoingFromDate { get; set; }
        public string GoingFromDateHijri { get; set; }
        public DateTime? GoingToDate { get; set; }
        public string GoingToDateHijri { get; set; }
        public DateTime? BackFromDate { get; set; }
        public string BackFromDateHijri { get; set; }
        public DateTime? BackToDate { get; set; }
        public string BackToDateHijri { get; set; }
        public int? AirlinesCompanyCode { get; set; }
        public double? AdultPrice { get; set; }
        public double? ChildPrice { get; set; }
        public double? InfantPrice { get; set; }
        /// <summary>
        /// MDT has the name of the change-date column that TransferTable filters on and strips.
        /// </summary>
        public DateTime? MDT { get; set; }
    }
}
