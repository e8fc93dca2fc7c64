// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;
using System.Security.Cryptography;

namespace System.DirectoryServices.AccountManagement
{
    public class UserPrincipal : Principal
    {
        public UserPrincipal(PrincipalContext context)
            : base(context, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase))
        {
        }

        internal UserPrincipal(PrincipalContext context, Dictionary<string, string> attributes)
            : base(context, attributes)
        {
        }

        public string GivenName { get { return Get("givenName"); } set { Set("givenName", value); } }
        public string Surname { get { return Get("sn"); } set { Set("sn", value); } }
        public string EmailAddress { get { return Get("mail"); } set { Set("mail", value); } }
        public string EmployeeId { get { return Get("employeeID"); } set { Set("employeeID", value); } }

        /// <summary>
        /// userAccountControl 512 (enabled) or 514 (disabled), as the directory keeps it.
        /// </summary>
        public bool? Enabled
        {
            get
            {
                string flags = Get("userAccountControl");
                return flags == null ? (bool?)null : (int.Parse(flags) & 2) == 0;
            }
            set { Set("userAccountControl", value == null ? null : value.Value ? "512" : "514"); }
        }

        /// <summary>
        /// Keeps only a salted PBKDF2 hash (salt:hash in hex); passwords are never checked.
        /// </summary>
        public void SetPassword(string password)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            byte[] hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
            Set("passwordHash", Convert.ToHexString(salt) + ":" + Convert.ToHexString(hash));
        }
    }
}
