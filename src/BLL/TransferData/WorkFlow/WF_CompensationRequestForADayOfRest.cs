/*
 * Holds one compensation request for a day of rest: employee, request date, PYear and Period,
 * allowance and factor codes, the final day value after the factor, and a cost center. Only
 * CostCenter may be null.
 */
using System;

namespace BLL.TransferData.WorkFlow
{
    public class WF_CompensationRequestForADayOfRest
    {
        public int CompensationRequestForADayOfRestId { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public int CompensationAllowanceTypeCode { get; set; }
        public byte FactorTypeCode { get; set; }
        public double FinalCompensationDayAfterFactor { get; set; }
        public string CostCenter { get; set; }
    }
}
