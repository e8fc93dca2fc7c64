/*
 * Holds one nationality: a byte code, Name and Arabic_Name, and an optional byte NationalityType.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Nationality
    {
        public byte NationalityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte? NationalityType { get; set; }
    }
}
