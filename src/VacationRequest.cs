/*
 * Holds a vacation request in the destination's shape: a department approval and an HR approval in
 * place of two numbered stages, non-nullable ids and dates, and extra flags such as IsBridge and
 * IsCombined. UpdateUnitNumber reads only EmployeeId, FromDate, ToDate and UnitNumber from
 * WF_VacationRequest into this type, so the other members keep their type defaults there. It then
 * passes each object straight to the UPDATE as its parameters.
 */
using System;

namespace BLL.TransferData
{
    public class VacationRequest
    {
        public long VacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public byte DaysCount { get; set; }
        public string Comment { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public int? HRApprovalUserId { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public byte MainType { get; set; }
        public byte? Status { get; set; }
        public double? CalcelLink { get; set; }
        public long? CancelRequestNumber { get; set; }
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public string AddDateHijri { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public int? RequesStatus { get; set; }
        public int TrackCode { get; set; }
        public int? StepNumber { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool? Canceled { get; set; }
        public string FileName { get; set; }
        public bool IsBridge { get; set; }
        public bool IsCombined { get; set; }
        /// <summary>
        /// A long here, a nullable double in SourceVacationRequest, and a long in
        /// VacationRequestSource.
        /// </summary>
        public long UnitNumber { get; set; }
        public bool? ShowVacationTime { get; set; }
        public int? MissionPlaceCode { get; set; }
        public int? PYear { get; set; }
        public byte? Period { get; set; }
        public double? EffectDaysCount { get; set; }
        public string AddByUserName { get; set; }
    }
}
