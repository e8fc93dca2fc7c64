/*
 * Holds one currency: a byte code from 0 to 255, plus Name and Arabic_Name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Currency
    {
        public byte CurrencyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
