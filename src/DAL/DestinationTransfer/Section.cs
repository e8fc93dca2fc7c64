using System;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// Closed is not nullable: the destination existence check reads Closed as int, which throws on
    /// NULL.
    /// </summary>
    public class Section
    {
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool Closed { get; set; }
        public string DepartmentCode { get; set; }
        public int? ManagerCode { get; set; }
        public int? ManagerCode2 { get; set; }
        public int? SectionGroupCode { get; set; }
        public int? CentralCode { get; set; }
    }
}
