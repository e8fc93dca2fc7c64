/*
 * Holds one employee's attendance for one Date. EmployeeCode and Date are the only fields that
 * cannot be null. The row carries actual and original times as text, up to four in and out times,
 * added-by and changed-by details, and vacation and default codes. It also holds minute counts for
 * lateness, early leaving, work, overtime and permissions, deducted day counts, and sign flags
 * with their comments.
 */
using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A row of a monthly TimeAttendYYYYMM table (the columns of CheckTimeAttendancefound).
    /// </summary>
    public class TimeAttend143605
    {
        /// <summary>
        /// MySerial is a double? here, unlike the int MySerial of TimePermissions.
        /// </summary>
        public double? MySerial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Times are strings, not TimeSpan values, so their format is whatever the writer stored.
        /// </summary>
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public string OriginalTimeIn { get; set; }
        public string OriginalTimeOut { get; set; }
        public string MyComment { get; set; }
        public string AddBy { get; set; }
        public DateTime? AddDate { get; set; }
        public string LastChangeBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public byte? Action { get; set; }
        public bool? Modified { get; set; }
        public byte? VacationCode { get; set; }
        /// <summary>
        /// These minute fields are int?, while ShortMinutes, TimePermissionsMinutes and
        /// LateMinutesDeductConfirmed below are double? and can hold fractions.
        /// </summary>
        public int? ComeLateMinutes { get; set; }
        public int? OutEarlyMinutes { get; set; }
        /// <summary>
        /// These are int?, the same type as TimePermissions.MySerial.
        /// </summary>
        public int? TimePermissionsMySerialIn { get; set; }
        public int? TimePermissionsMySerialOut { get; set; }
        public byte? DefaultInCode { get; set; }
        public byte? DefaultOutCode { get; set; }
        public byte? DefaultVacationCode { get; set; }
        public double? LenkSerial { get; set; }
        public int? WorkMinutes { get; set; }
        /// <summary>
        /// DateOut and DateIn are optional and separate from the required Date.
        /// </summary>
        public DateTime? DateOut { get; set; }
        public int? OverMinutes { get; set; }
        public int? LeaveEarlyMinutes { get; set; }
        public int? OverApproval { get; set; }
        public string MissionOut { get; set; }
        public string MissionReturn { get; set; }
        public int? MissionType { get; set; }
        public DateTime? DateIn { get; set; }
        public int? ShiftCode { get; set; }
        public bool? ModifiedIN { get; set; }
        public bool? ModifiedOut { get; set; }
        public string Department { get; set; }
        public string HR { get; set; }
        public string Mac { get; set; }
        public string OverApprovalComment { get; set; }
        /// <summary>
        /// There are four fixed slots each for in and out times and no collection, so a fifth pair
        /// has no place.
        /// </summary>
        public string TimeIn1 { get; set; }
        public string TimeIn2 { get; set; }
        public string TimeIn3 { get; set; }
        public string TimeIn4 { get; set; }
        public string TimeOut1 { get; set; }
        public string TimeOut2 { get; set; }
        public string TimeOut3 { get; set; }
        public string TimeOut4 { get; set; }
        public double? OverTimeRate { get; set; }
        public bool? OvertimeSign { get; set; }
        public double? Credits { get; set; }
        public double? DayoffOverTime { get; set; }
        public string AttendanceMyComment { get; set; }
        public double? LateMinutesDeductConfirmed { get; set; }
        public bool? LateSign { get; set; }
        public double? ShortMinutes { get; set; }
        public double? ShortMinutesConfirmed { get; set; }
        public bool? ShortMinutesSign { get; set; }
        public double? HolidayOverTime { get; set; }
        public double? TimePermissionsMinutes { get; set; }
        public string TimePermissionsComment { get; set; }
        /// <summary>
        /// Deducted days are double?, so fractional days such as 0.5 fit.
        /// </summary>
        public double? DaysDeductLate { get; set; }
        public double? DaysDeductShort { get; set; }
        public double? DaysDeductMiss { get; set; }
        public int? WrongNumber { get; set; }
        /// <summary>
        /// DateHijri is text kept beside Date, and nothing here converts between the two.
        /// </summary>
        public string DateHijri { get; set; }
        public byte? DVacationCode { get; set; }
    }
}
