/*
 * Data holder of the second approval state, date and comment of an overtime request, keyed by a
 * double serial.
 */
using System;

namespace Models.Admin
{
    public class OverTimeRequest
    {
        public double Serial { get; set; }
        public byte? Approved2 { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2Comment { get; set; }
    }
}
