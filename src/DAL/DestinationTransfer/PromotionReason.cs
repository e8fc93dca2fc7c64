/*
 * Holds one promotion reason: an int code, Name and Arabic_Name, and an optional SocialIncrease
 * flag.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class PromotionReason
    {
        public int PromotionReasonCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? SocialIncrease { get; set; }
    }
}
