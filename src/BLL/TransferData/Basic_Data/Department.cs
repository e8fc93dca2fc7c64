using System;

namespace BLL.TransferData.Basic_Data
{
    /// <summary>
    /// Closed is not nullable: the destination existence check reads Closed as int, which throws on
    /// NULL.
    /// </summary>
    public class Department
    {
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool Closed { get; set; }
        public int? ManagerCode { get; set; }
        public int? TempSort { get; set; }
        public int? DepartmentGroupCode { get; set; }
    }
}
