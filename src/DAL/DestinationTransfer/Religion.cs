/*
 * Holds one religion: a byte ReligionCode, plus Name and Arabic_Name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Religion
    {
        public byte ReligionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
