// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace System.DirectoryServices.AccountManagement
{
    /// <summary>
    /// The file of a domain: one account a line, its LDAP attributes as a JSON object. An account
    /// gets an objectGUID when it is first saved; later saves replace the line with that objectGUID.
    /// </summary>
    internal static class AccountStore
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        internal static List<Dictionary<string, string>> Load(string path)
        {
            List<Dictionary<string, string>> accounts = new List<Dictionary<string, string>>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path).Where(l => l.Length > 0))
                {
                    Dictionary<string, string> attributes = JsonSerializer.Deserialize<Dictionary<string, string>>(line);
                    accounts.Add(new Dictionary<string, string>(attributes, StringComparer.OrdinalIgnoreCase));
                }
            }
            return accounts;
        }

        /// <summary>
        /// Adds the account, or replaces it when it has been saved before. Refuses a second account
        /// with the same sAMAccountName or the same name (cn), compared without case as the
        /// directory does.
        /// </summary>
        internal static void Save(string path, Dictionary<string, string> account)
        {
            List<Dictionary<string, string>> accounts = Load(path);
            string id = account.GetValueOrDefault("objectGUID");
            int index = id == null ? -1 : accounts.FindIndex(a => a.GetValueOrDefault("objectGUID") == id);
            foreach (string attribute in new[] { "sAMAccountName", "cn" })
            {
                string name = account.GetValueOrDefault(attribute);
                for (int i = 0; i < accounts.Count; i++)
                {
                    if (i != index && name != null && string.Equals(accounts[i].GetValueOrDefault(attribute), name, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new PrincipalExistsException("The object already exists: " + name);
                    }
                }
            }
            if (index < 0)
            {
                account["objectGUID"] = Guid.NewGuid().ToString();
                accounts.Add(account);
            }
            else
            {
                accounts[index] = account;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, accounts.Select(a => JsonSerializer.Serialize(a, Options)));
        }
    }
}
