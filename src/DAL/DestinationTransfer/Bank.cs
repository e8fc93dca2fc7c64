/*
 * Holds one bank: a byte code, Name and Arabic_Name, account and company text, an optional
 * currency code, and optional BankNet and Stop flags.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Bank
    {
        public byte BankCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? BankNet { get; set; }
        public string StringNet { get; set; }
        public string AccountNumber { get; set; }
        public string CompanyCode { get; set; }
        public byte? CurrencyCode { get; set; }
        public bool? Stop { get; set; }
        public string NetSalariesAccount { get; set; }
    }
}
