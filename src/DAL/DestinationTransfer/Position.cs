using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// PositionCode is text, as in Employees; the destination existence check reads it as int, so
    /// codes must be numeric text.
    /// </summary>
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
