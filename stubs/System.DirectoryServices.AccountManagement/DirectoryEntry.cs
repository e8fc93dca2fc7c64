// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;

namespace System.DirectoryServices
{
    /// <summary>
    /// One stored account, as Principal.GetUnderlyingObject gives it.
    /// </summary>
    public class DirectoryEntry : IDisposable
    {
        private readonly string storePath;
        private readonly Dictionary<string, string> attributes;

        internal DirectoryEntry(string storePath, Dictionary<string, string> attributes)
        {
            this.storePath = storePath;
            this.attributes = attributes;
            Properties = new PropertyCollection(attributes);
        }

        public PropertyCollection Properties { get; }

        /// <summary>
        /// Writes the account back to the domain's file.
        /// </summary>
        public void CommitChanges()
        {
            AccountStore.Save(storePath, attributes);
        }

        public void Dispose()
        {
        }
    }
}
