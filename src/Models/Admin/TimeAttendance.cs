using System;

namespace Models.Admin
{
    /// <summary>
    /// A row of GetEmployeeAttendance: the day's attendance with its vacation and permission names.
    /// </summary>
    public class TimeAttendance
    {
        public DateTime Date { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public int? ComeLateMinutes { get; set; }
        public int? OutEarlyMinutes { get; set; }
        public string TimeIn2 { get; set; }
        public string TimeOut2 { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string DateHijri { get; set; }
        public string PermNameAr { get; set; }
        public string PermNameEn { get; set; }
        public int? TotalMinutes { get; set; }
    }
}
