/*
 * Links a text division code to an optional manager code, a security user code and an authority
 * code.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class DivisionModel
    {
        public string DivisionCode { get; set; }
        public int? ManagerCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
    }
}
