using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// A row of SecurityUserLocation.
    /// </summary>
    public class UserLocation
    {
        public int SecurityUserCode { get; set; }
        public byte LocationCode { get; set; }
    }
}
