// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;

namespace System.DirectoryServices
{
    public class PropertyCollection
    {
        private readonly Dictionary<string, string> attributes;

        internal PropertyCollection(Dictionary<string, string> attributes)
        {
            this.attributes = attributes;
        }

        /// <summary>
        /// The attribute by its LDAP name (sAMAccountName, title, department, ...).
        /// </summary>
        public PropertyValueCollection this[string propertyName]
        {
            get { return new PropertyValueCollection(attributes, propertyName); }
        }
    }
}
