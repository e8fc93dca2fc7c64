/*
 * Describes one vacation type: its byte code, Name, Arabic_Name and Abbreviation, then many
 * optional settings stored as nullable flags, nullable numbers and a few text fields. Almost every
 * setting is nullable, so a reader must treat null apart from false or zero. Only VacationCode
 * always has a value. The class has no behavior, so any rule tying these settings together is kept
 * by the code that uses them.
 */
using System;

namespace BLL.TransferData.Basic_Data
{
    public class VacationType
    {
        /// <summary>
        /// A byte, so codes run from 0 to 255 and a larger code cannot be stored here.
        /// </summary>
        public byte VacationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// The numeric settings in this class are double?, so fractional values such as 0.5 fit,
        /// and null means that no value was given.
        /// </summary>
        public double? discount { get; set; }
        public int? BandCode { get; set; }
        public bool? AnnalLessenDue { get; set; }
        public bool? DayoffLessenDue { get; set; }
        public bool? HolidayLessenDue { get; set; }
        public bool? ByRequest { get; set; }
        /// <summary>
        /// MYColor is held as a nullable int, not as a color type.
        /// </summary>
        public int? MYColor { get; set; }
        public bool? Closed { get; set; }
        public bool? FinanceEffect { get; set; }
        public bool? ConnectWithBus { get; set; }
        public bool? DeductH { get; set; }
        public bool? TransportationAllowance { get; set; }
        public int? VacationCollectCode { get; set; }
        public bool? HidInDiscrepancy { get; set; }
        public bool? Present { get; set; }
        public bool? RequestSystem { get; set; }
        public bool? HidinAttendanceSystem { get; set; }
        public bool? OutofHolidayPayment { get; set; }
        public bool? AutomaticPenalty { get; set; }
        public double? ExceptionDaysPerYear { get; set; }
        public bool? HidingInLeavesView { get; set; }
        public bool? FlexibleTimeTaken { get; set; }
        public bool? AnnalLessenInCaseMoreDays { get; set; }
        public bool? DayoffLessenInCaseMoreDays { get; set; }
        public bool? HolidayLessenInCaseMoreDays { get; set; }
        public bool? DeductThisDaysInEndOfServiceReward { get; set; }
        public bool? DeductThisDaysInEndOfVacationBalance { get; set; }
        public double? VirtualWorkingHours { get; set; }
        public bool? OutOfTotalAvailableHours { get; set; }
        public bool? ForShowOnlyInAttendanceSystem { get; set; }
        public bool? DropHolidayBalance { get; set; }
        public double? MaximumDaysConsumedPerYear { get; set; }
        public double? DeductionDays { get; set; }
        public bool? HidInAttendanceSystemTemporary { get; set; }
        public string WDName { get; set; }
        public bool? OutOfImportAttendanceSheet { get; set; }
        /// <summary>
        /// AccountHours is text, unlike the numeric settings around it.
        /// </summary>
        public string AccountHours { get; set; }
        public bool? ConvertToPresentLetterInAttendanceSystem { get; set; }
        public double? YealyEvaluationPoint { get; set; }
        public bool? YealyEvaluationExemption { get; set; }
        public bool? DeductThisDaysWithPayWayByDays { get; set; }
        /// <summary>
        /// Minimum and maximum days at a time are separate optional values. Any ordering between
        /// them is left to the callers.
        /// </summary>
        public double? TheMinimumNumberOfDaysAtATime { get; set; }
        public double? TheMaximumNumberOfDaysAtATime { get; set; }
        public bool? BonusEffect { get; set; }
        public bool? MandatoryComment { get; set; }
        public bool? AttachedFileMandatory { get; set; }
        public double? FixedNumberOfDays { get; set; }
    }
}
