/*
 * Keyed record of a vacation request: the employee, the vacation type, a date range, a unit count,
 * and the department and HR approval state, with the HR approval date also held as a string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// Workflow vacation request (entity of DestinationEntities). The key is the payroll
    /// VacationRequest.Serial, hence a double.
    /// </summary>
    public class WF_VacationRequest
    {
        /// <summary>
        /// The database assigns no key here, so the id must be set before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public double VacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte VacationTypeId { get; set; }
        /// <summary>
        /// FromDate and ToDate are not checked against each other. UnitNumber is stored apart from
        /// them and is not derived from them.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public byte MainType { get; set; }
        public double UnitNumber { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public string HRApprovalDateHijri { get; set; }
    }
}
