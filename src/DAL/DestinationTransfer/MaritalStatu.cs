/*
 * Holds one marital status: a byte MaritalCode, plus Name and Arabic_Name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class MaritalStatu
    {
        public byte MaritalCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
