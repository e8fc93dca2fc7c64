/*
 * Data holder of a staff room: its number, type, capacities, place, building, department and a
 * closed flag.
 */
using System;

namespace Models.Admin
{
    public class StaffRoomsModel
    {
        public string RoomNumber { get; set; }
        public int RoomTypeCode { get; set; }
        /// <summary>
        /// Capacity, MaximumCapacity and ActualCapacity are separate nullable values, and nothing
        /// here keeps one below another.
        /// </summary>
        public int? Capacity { get; set; }
        public int? MaximumCapacity { get; set; }
        public string Place { get; set; }
        public int? ActualCapacity { get; set; }
        public int? BuildingCode { get; set; }
        public string DepartmentCode { get; set; }
        public bool? Closed { get; set; }
        public DateTime? MDT { get; set; }
    }
}
