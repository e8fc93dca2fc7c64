/*
 * Plain data holder of vacation settings keyed by a byte code, with an English and an Arabic name.
 * It has no behaviour. Every setting except the code and names is nullable, so a column with no
 * value reads as null and not as a default.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class VacationCalculationWays
    {
        public byte VacationCalcCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? LessThanTen { get; set; }
        public double? MoreThanTenOr50 { get; set; }
        public double? Dayoff { get; set; }
        public bool? TakeHoliday { get; set; }
        public bool? HolidayAccordToCalendar { get; set; }
        public bool? DayoffAccordToCalendar { get; set; }
        /// <summary>
        /// CalculateAccord and CalculateAccordCode are two separate nullable ints, and nothing in
        /// the class keeps them in step.
        /// </summary>
        public int? CalculateAccord { get; set; }
        public bool? Discount6Month { get; set; }
        public bool? BalnceVactionInScreenAnnualOnly { get; set; }
        public bool? CalculateDueAndConsumptionBetweenStartAndEndofContract { get; set; }
        public bool? StartContract { get; set; }
        public bool? EndContract { get; set; }
        public bool? IgnoreAnyConsumption { get; set; }
        public bool? RemoveAnyDayoffBalanceAfterCloseMonth { get; set; }
        public bool? RemoveAnyHolidayBalanceAfterCloseMonth { get; set; }
        /// <summary>
        /// Months1 to Months5, DueA1 to DueA5 and DueB1 to DueB5 form three runs of five numbered
        /// values. The class links none of them, so each one is read and written on its own.
        /// </summary>
        public int? Months1 { get; set; }
        public int? Months2 { get; set; }
        public int? Months3 { get; set; }
        public int? Months4 { get; set; }
        public int? Months5 { get; set; }
        public double? DueA1 { get; set; }
        public double? DueA2 { get; set; }
        public double? DueA3 { get; set; }
        public double? DueA4 { get; set; }
        public double? DueA5 { get; set; }
        public double? DueB1 { get; set; }
        public double? DueB2 { get; set; }
        public double? DueB3 { get; set; }
        public double? DueB4 { get; set; }
        public double? DueB5 { get; set; }
        public double? DistantAreaBalance { get; set; }
        /// <summary>
        /// The minimum and the two non-consumption factors below are nullable doubles, so an unset
        /// one is null and not zero.
        /// </summary>
        public bool? PostAnnualConsumeToDayoff { get; set; }
        public double? DayoffMinimum { get; set; }
        public bool? PostingBalanceToNextYearAnnual { get; set; }
        public bool? PostingBalanceToNextYearDayoff { get; set; }
        public bool? PostingBalanceToNextYearHolidays { get; set; }
        public bool? HolidaysBalanceAlwaysZero { get; set; }
        public bool? BalnceVactionInScreen { get; set; }
        /// <summary>
        /// These three bytes sit beside the three PostingBalanceToNextYear flags above, one for
        /// each of the annual, day-off and holiday balances. The flags and the bytes are set
        /// separately.
        /// </summary>
        public byte? AnnualPostingTo { get; set; }
        public byte? DayoffPostingTo { get; set; }
        public byte? HolidaysPostingTo { get; set; }
        public int? RemoveAnyDayoffBalanceAfterCloseMonthDaysCount { get; set; }
        public double? DayoffFactorNonConsumption { get; set; }
        public double? HolidayFactorNonConsumption { get; set; }
        public bool? ConsumptionTheHolidaysCorrespondHolidayDate { get; set; }
        public bool? ConsumptionTheDayoffCorrespondDayoffDate { get; set; }
        public bool? DistributionByDays { get; set; }
        public bool? DropDayoffBalanceDueInCaseOfCameDuringAnotherVacation { get; set; }
        public int? CalculateAccordCode { get; set; }
    }
}
