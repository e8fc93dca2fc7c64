/*
 * Holds one general type: a byte code, Name and Arabic_Name, and an optional manager code.
 */
using System;

namespace BLL.TransferData.Basic_Data
{
    public class GeneralType
    {
        public byte GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? ManagerCode { get; set; }
    }
}
