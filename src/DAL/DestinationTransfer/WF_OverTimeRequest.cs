using System;

namespace DAL.DestinationTransfer
{
    public class WF_OverTimeRequest
    {
        public double OverTimeRequestId { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
    }
}
