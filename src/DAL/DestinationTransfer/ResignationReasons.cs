/*
 * Holds one resignation reason: a byte code, Name and Arabic_Name, an optional
 * GeneralTerminatedCode and an optional NotCalculatedWithTurnover flag.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class ResignationReasons
    {
        public byte ResignationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? GeneralTerminatedCode { get; set; }
        public bool? NotCalculatedWithTurnover { get; set; }
    }
}
