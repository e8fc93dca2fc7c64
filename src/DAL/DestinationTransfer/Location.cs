/*
 * Holds one location: a byte code, Name and Arabic_Name, an optional IsMain flag and an optional
 * manager code.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Location
    {
        public byte LocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? IsMain { get; set; }
        public int? ManagerCode { get; set; }
    }
}
