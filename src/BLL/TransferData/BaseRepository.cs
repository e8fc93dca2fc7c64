using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;

namespace BLL.TransferData
{
    /// <summary>
    /// Holds the two connection strings and reads the destination ConfigParameter table.
    /// </summary>
    public class BaseRepository
    {
        protected string SourceConnectionString { get; }
        protected string DestinationConnectionString { get; }

        public BaseRepository(string sourceConnection, string destinationConnection)
        {
            SourceConnectionString = sourceConnection;
            DestinationConnectionString = destinationConnection;
        }

        /// <summary>
        /// ConfigValue of the ConfigParameter row with this ConfigKey, or null when there is none.
        /// </summary>
        public string GetValueConfig(string key)
        {
            using (IDbConnection db = new SqlConnection(DestinationConnectionString))
                return db.Query<string>("SELECT ConfigValue from ConfigParameter where ConfigKey=@key", new { key }).FirstOrDefault();
        }
    }
}
