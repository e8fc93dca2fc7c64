/*
 * Keyed record of a permission request: the employee, the date, a from and a to time of day, and
 * the department and HR approval state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// Workflow permission request (entity of DestinationEntities). The key is the payroll
    /// TimePermissions.MySerial.
    /// </summary>
    public class WF_PermissionRequest
    {
        /// <summary>
        /// The database generates no key, so the id must be assigned before saving, and two
        /// requests with the same id collide.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime PermissionsDate { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are times of day on PermissionsDate. Nothing here checks that
        /// TimeFrom comes before TimeTo.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
    }
}
