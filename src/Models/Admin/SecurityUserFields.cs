using System;

namespace Models.Admin
{
    /// <summary>
    /// Model of the welcome mail template (EmailTemplate 496) that carries the random password.
    /// </summary>
    public class SecurityUserFields
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
