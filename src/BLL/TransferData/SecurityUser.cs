/*
 * Holds one security user: UserName and Password, an active flag, the linked employee code,
 * language and skin settings, Name and Arabic_Name, a group code, and admin, editable and email
 * notification flags.
 */
using System;

namespace BLL.TransferData
{
    /// <summary>
    /// A SecurityUser row as EmployeeMainTransfer inserts it and (De)ActivateUser update it.
    /// </summary>
    public class SecurityUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The bool fields are not nullable, so they default to false when a row never sets them.
        /// </summary>
        public bool IsActive { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsAdmin { get; set; }
        public string Lang { get; set; }
        public string MobileLang { get; set; }
        public string Skin { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int SecurityGroupCode { get; set; }
        public bool IsEditable { get; set; }
        public bool RecieveEmailNotifications { get; set; }
    }
}
