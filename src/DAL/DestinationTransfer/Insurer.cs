/*
 * Holds one insurer: an int code, Name and Arabic_Name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Insurer
    {
        public int InsurerCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
