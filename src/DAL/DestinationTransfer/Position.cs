/*
 * Holds one position: a text PositionCode, Name and Arabic_Name, optional minimum, maximum and
 * budget salaries, an optional byte LevelCode that matches Level's byte key, and group and central
 * codes.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Position
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? MaximumSalary { get; set; }
        public double? MinimumSalary { get; set; }
        public byte? LevelCode { get; set; }
        public int? PositionGroupCode { get; set; }
        public int? CentralCode { get; set; }
        public double? BudgetSalary { get; set; }
    }
}
