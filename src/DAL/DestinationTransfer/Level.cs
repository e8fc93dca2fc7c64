/*
 * Holds one level: a byte LevelCode from 0 to 255, plus Name and Arabic_Name.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Level
    {
        public byte LevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
