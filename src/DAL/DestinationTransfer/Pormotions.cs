/*
 * Holds one Promotions row, with a double Serial as the only field that cannot be null. It carries
 * the employee, reason and date, then paired old and new values for salary, basic salary, section,
 * position, level, location, project and grade. It also carries currency amounts, approval
 * progress, settlement and balance amounts, and added-by and changed-by text with their dates.
 */
using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A row of Promotions, copied by PromotionsTransfer.
    /// </summary>
    public class Pormotions
    {
        public double Serial { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// PromotionReasonCode is a byte? here, while the workflow Promotion holds it as an int?,
        /// so a code above 255 does not fit.
        /// </summary>
        public byte? PromotionReasonCode { get; set; }
        public DateTime? PromotionDate { get; set; }
        public double? OldSalary { get; set; }
        public double? NewSalary { get; set; }
        public byte? Oldguest { get; set; }
        /// <summary>
        /// Section and position are text here, whereas Promotion carries them as int? codes.
        /// </summary>
        public string OldSection { get; set; }
        public string OldPosition { get; set; }
        public byte? OldLevel { get; set; }
        public byte? Newguest { get; set; }
        public string NewSection { get; set; }
        public string NewPosition { get; set; }
        public byte? NewLevel { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// Locations are byte? here but int? in Promotion, so the same 0 to 255 limit applies.
        /// </summary>
        public byte? OldLocation { get; set; }
        public byte? NewLocation { get; set; }
        public double? OldBasicSalary { get; set; }
        public double? NewBasicSalary { get; set; }
        public DateTime? PositingDate { get; set; }
        public double? IncreasesAmount { get; set; }
        public double? Fixedinsurance { get; set; }
        public double? OldExSalary { get; set; }
        public double? NewExSalary { get; set; }
        public byte? CurrencyCode { get; set; }
        public double? IncreasesCurrencyAmount { get; set; }
        public double? OldBasicCurrency { get; set; }
        public double? NewBasicCurrency { get; set; }
        public byte? SystemType { get; set; }
        /// <summary>
        /// The Hijri dates are separate text fields and are not derived from the DateTime? values.
        /// </summary>
        public string PositingDateHijri { get; set; }
        public string PromotionDateHijri { get; set; }
        public string RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public string Comment { get; set; }
        public int? OldProjectCode { get; set; }
        public int? NewProjectCode { get; set; }
        public int? OldEmployeeGradeCode { get; set; }
        public int? NewEmployeeGradeCode { get; set; }
        public int? ChangeTypeCode { get; set; }
        /// <summary>
        /// Each approval stage has a progress number and a flag, and both are nullable.
        /// </summary>
        public int? LocationApprovedProgressNumber { get; set; }
        public bool? LocationApproved { get; set; }
        public int? DepartmentalProgressNumber { get; set; }
        public bool? DepartmentalApproved { get; set; }
        public bool? SalaryApproved { get; set; }
        public double? IndemnityAmount { get; set; }
        public double? VacationsAmount { get; set; }
        public double? BAnnual { get; set; }
        public double? BDayOff { get; set; }
        public double? BHolidays { get; set; }
        public DateTime? MDT { get; set; }
    }
}
