/*
 * Keyed record of the department and HR approval fields of an overtime request.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.DestinationTransfer
{
    public class WF_OverTimeRequest
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the database supplies no value, so the id must be set
        /// before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public double OverTimeRequestId { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
    }
}
