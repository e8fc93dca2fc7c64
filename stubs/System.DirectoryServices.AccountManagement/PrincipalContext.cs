// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Configuration;
using System.IO;

namespace System.DirectoryServices.AccountManagement
{
    public class PrincipalContext : IDisposable
    {
        /// <summary>
        /// The user name and password are not checked. The accounts of the domain are in
        /// &lt;DirectoryFolder appSetting, else the current directory&gt;/&lt;name&gt;.directory.txt.
        /// </summary>
        public PrincipalContext(ContextType contextType, string name, string userName, string password)
        {
            string folder = ConfigurationManager.AppSettings["DirectoryFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = Directory.GetCurrentDirectory();
            }
            Name = name ?? Environment.MachineName;
            StorePath = Path.Combine(folder, Name + ".directory.txt");
        }

        internal string Name { get; }

        internal string StorePath { get; }

        public void Dispose()
        {
        }
    }
}
