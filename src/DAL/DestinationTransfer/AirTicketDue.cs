/*
 * Pairs an employee code with an optional airline code.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class AirTicketDue
    {
        public int EmployeeCode { get; set; }
        public int? AirlineCode { get; set; }
    }
}
