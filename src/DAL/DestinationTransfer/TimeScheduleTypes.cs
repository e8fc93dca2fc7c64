/*
 * Plain data holder for a schedule type: an int code, two names, two optional day-off numbers and
 * an optional flag.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class TimeScheduleTypes
    {
        public int TimeScheduleTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte? DayoffNumber1 { get; set; }
        public byte? DayoffNumber2 { get; set; }
        public bool? OutOfAutomaticSetWeekendDayInAttendanceSheet { get; set; }
    }
}
