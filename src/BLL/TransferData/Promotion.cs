/*
 * Carries one promotion or transfer request as a plain data object: the request code and serial,
 * the employee, the date with its PromotionDateHijri text, and the reason. It then holds old and
 * new values for location, division, department, section, position, level, cost center and general
 * type, side by side so a consumer can compare each pair. It also holds salary figures, Org4Code
 * to Org9Code, and a list of detail rows.
 */
using System;
using System.Collections.Generic;
using DAL.TransferData;

namespace BLL.TransferData
{
    /// <summary>
    /// Promotion or transfer request from the workflow, written to payroll Promotions and Employees.
    /// NewSalary and OldSalary are summed band by band, so they are not nullable.
    /// </summary>
    public class Promotion
    {
        public int PromotionRequestCode { get; set; }
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? PromotionDate { get; set; }
        public string PromotionDateHijri { get; set; }
        public int? PromotionReasonCode { get; set; }
        public int? OldLocation { get; set; }
        public int? NewLocation { get; set; }
        public int? OldDivision { get; set; }
        public int? NewDivision { get; set; }
        public int? OldDepartment { get; set; }
        public int? NewDepartment { get; set; }
        public int? OldSection { get; set; }
        public int? NewSection { get; set; }
        public int? OldPosition { get; set; }
        public int? NewPosition { get; set; }
        public int? OldLevel { get; set; }
        public int? NewLevel { get; set; }
        /// <summary>
        /// Cost centers are text, while the other old and new organizational fields are nullable
        /// ints.
        /// </summary>
        public string OldCostCenter { get; set; }
        public string NewCostCenter { get; set; }
        public int? OldGeneralType { get; set; }
        public int? NewGeneralType { get; set; }
        public double OldSalary { get; set; }
        public double NewSalary { get; set; }
        public double OldBasicSalary { get; set; }
        public double NewBasicSalary { get; set; }
        public double IncreasesAmount { get; set; }
        public string Org4Code { get; set; }
        public string Org5Code { get; set; }
        public string Org6Code { get; set; }
        public string Org7Code { get; set; }
        public string Org8Code { get; set; }
        public string Org9Code { get; set; }
        /// <summary>
        /// WebLinkSerial is a nullable decimal, unlike the int and double fields around it.
        /// </summary>
        public decimal? WebLinkSerial { get; set; }
        public DateTime? MDT { get; set; }
        /// <summary>
        /// Starts as null because it has no initializer, so callers must check it before iterating.
        /// </summary>
        public List<PromotionDetails> WF_PromotionRequestDetail { get; set; }
    }
}
