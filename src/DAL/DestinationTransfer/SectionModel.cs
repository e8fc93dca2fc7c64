/*
 * Links a text section code to an optional manager code, an optional location and a security user
 * code.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class SectionModel
    {
        public string SectionCode { get; set; }
        public int? ManagerCode { get; set; }
        public byte? MandatoryLocation { get; set; }
        public int SecurityUserCode { get; set; }
    }
}
