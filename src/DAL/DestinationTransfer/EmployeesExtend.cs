/*
 * Holds extra employee fields keyed by the required EmployeeExtendCode. These are two optional
 * manager codes, schedule and shift codes, residence and passport details, extension and second
 * email text, the last start date, StandardNet, two flags and a pay way code.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class EmployeesExtend
    {
        public int EmployeeExtendCode { get; set; }
        public int? ManagerCode { get; set; }
        public int? ManagerCode2 { get; set; }
        public int? TimeScheduleTypeCode { get; set; }
        public string ResidenceNumber { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        /// <summary>
        /// The Hijri date text sits beside its DateTime? counterpart as a separate value, and
        /// nothing here keeps the two in step.
        /// </summary>
        public string ResidenceExpireDateHijri { get; set; }
        public string ResidenceJob { get; set; }
        public string ExtensionNumber { get; set; }
        public string EMail2 { get; set; }
        public DateTime? LastStartDate { get; set; }
        public string LastStartDateHijri { get; set; }
        public int? DefaultShiftCode { get; set; }
        public double? StandardNet { get; set; }
        public bool? OutOfTimePenaltiesActions { get; set; }
        public bool? HeHasNoRightToReceiveTheSalaryReceipt { get; set; }
        public string PassportNumber { get; set; }
        public DateTime? PassportIssueDate { get; set; }
        public DateTime? PassportExpireDate { get; set; }
        public int? SalaryPayWayCode { get; set; }
    }
}
