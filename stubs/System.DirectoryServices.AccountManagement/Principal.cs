// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    /// <summary>
    /// The properties read and write the account's LDAP attributes, which GetUnderlyingObject shares.
    /// </summary>
    public abstract class Principal : IDisposable
    {
        internal Principal(PrincipalContext context, Dictionary<string, string> attributes)
        {
            Context = context;
            Attributes = attributes;
        }

        internal PrincipalContext Context { get; }
        internal Dictionary<string, string> Attributes { get; }

        public string SamAccountName { get { return Get("sAMAccountName"); } set { Set("sAMAccountName", value); } }
        public string UserPrincipalName { get { return Get("userPrincipalName"); } set { Set("userPrincipalName", value); } }
        public string Name { get { return Get("name"); } set { Set("name", value); Set("cn", value); } }
        public string DisplayName { get { return Get("displayName"); } set { Set("displayName", value); } }

        /// <summary>
        /// CN=&lt;name&gt;,CN=Users,DC=&lt;each part of the domain&gt;: every account is in the Users container.
        /// </summary>
        public string DistinguishedName
        {
            get { return "CN=" + Get("cn") + ",CN=Users," + string.Join(",", Context.Name.Split('.').Select(part => "DC=" + part)); }
        }

        /// <summary>
        /// Stores a new account (PrincipalExistsException when its SamAccountName or Name is taken) or the
        /// changes of one that was saved or found before.
        /// </summary>
        public void Save()
        {
            AccountStore.Save(Context.StorePath, Attributes);
        }

        public object GetUnderlyingObject()
        {
            if (!Attributes.ContainsKey("objectGUID"))
            {
                throw new InvalidOperationException("The principal has not been saved.");
            }
            return new DirectoryEntry(Context.StorePath, Attributes);
        }

        public void Dispose()
        {
        }

        internal string Get(string attribute)
        {
            return Attributes.GetValueOrDefault(attribute);
        }

        internal void Set(string attribute, string value)
        {
            if (value == null)
            {
                Attributes.Remove(attribute);
            }
            else
            {
                Attributes[attribute] = value;
            }
        }
    }
}
