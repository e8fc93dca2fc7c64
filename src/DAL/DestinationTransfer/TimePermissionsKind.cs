/*
 * Plain data holder of a byte code with an English and an Arabic name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class TimePermissionsKind
    {
        public byte ComeLateOrOutEarly { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
