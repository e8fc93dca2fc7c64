using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A default WF_Track read for a WF_OtherEmployeeTrack row; one of the four codes becomes OtherCode.
    /// </summary>
    public class OtherEmployeeTrack
    {
        public int TrackId { get; set; }
        public int RequestTypeId { get; set; }
        public int EmployeeId { get; set; }
        public byte? VacationCode { get; set; }
        public int? GeneralRequestTypeCode { get; set; }
        public int? TimePermissionCode { get; set; }
        public int? LetterAuthenticationCode { get; set; }
    }
}
