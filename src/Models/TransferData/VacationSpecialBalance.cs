/*
 * Data holder of one special balance change for an employee, with its year, period, date, reason,
 * and the user who added it.
 */
using System;

namespace Models.TransferData
{
    public class VacationSpecialBalance
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public double? Balance { get; set; }
        public int? VacationCollectCode { get; set; }
        public int? VacationEffectCode { get; set; }
        public DateTime? SpecialDate { get; set; }
        public string Reason { get; set; }
        public string AddBy { get; set; }
        /// <summary>
        /// WebRequestType and WebRequestId are nullable, so a balance row does not need to come
        /// from a request.
        /// </summary>
        public int? WebRequestType { get; set; }
        public int? WebRequestId { get; set; }
        public DateTime? MDT { get; set; }
    }
}
