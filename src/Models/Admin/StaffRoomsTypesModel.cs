/*
 * Data holder of a room type: an int code with an English and an Arabic name.
 */
using System;

namespace Models.Admin
{
    public class StaffRoomsTypesModel
    {
        public int RoomTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? MDT { get; set; }
    }
}
