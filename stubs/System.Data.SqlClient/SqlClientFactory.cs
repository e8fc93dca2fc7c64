// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: the provider factory that
// EF6 is given for "System.Data.SqlClient".
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlClientFactory : DbProviderFactory
    {
        public static readonly SqlClientFactory Instance = new SqlClientFactory();

        private SqlClientFactory()
        {
        }

        public override DbConnection CreateConnection() => new SqlConnection();
    }
}
