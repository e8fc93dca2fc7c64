/*
 * Pairs a security user code with an employee code, an optional byte location and a FullOption
 * flag.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class SecurityUserEmployee
    {
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
        public byte? LocationCode { get; set; }
        public bool FullOption { get; set; }
    }
}
