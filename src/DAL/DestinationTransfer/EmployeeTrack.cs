using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A default WF_Track read for a WF_EmployeeTrack row; EmployeeId is set by the code.
    /// </summary>
    public class EmployeeTrack
    {
        public int TrackId { get; set; }
        public int RequestTypeId { get; set; }
        public int EmployeeId { get; set; }
    }
}
