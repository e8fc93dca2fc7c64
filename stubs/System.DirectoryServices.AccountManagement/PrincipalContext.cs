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
            StorePath = Path.Combine(folder, (name ?? Environment.MachineName) + ".directory.txt");
        }

        internal string StorePath { get; }

        public void Dispose()
        {
        }
    }
}
