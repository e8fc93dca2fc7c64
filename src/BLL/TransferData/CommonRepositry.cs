/*
 * Gives callers two destination-side lookups on top of BaseRepository's connection strings. One
 * passes a config key straight to the inherited GetValueConfig. The other reads one email template
 * with Dapper.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using DAL.DestinationTransfer;

namespace BLL.TransferData
{
    public class CommonRepositry : BaseRepository
    {
        public CommonRepositry(string sourceConnection, string destinationConnection) : base(sourceConnection, destinationConnection)
        {
        }

        public string GetConfigValue(string key)
        {
            return GetValueConfig(key);
        }

        /// <summary>
        /// The destination EmailTemplate row with this code, or null when there is none.
        /// </summary>
        public EmailTemplate GetEmailTemplate(int emailTemplateCode)
        {
            // Opens a new connection for each call and disposes it once the query returns. The
            // code is sent as a query parameter, and FirstOrDefault takes the first match if
            // several rows share the code.
            using (IDbConnection db = new SqlConnection(DestinationConnectionString))
                return db.Query<EmailTemplate>("SELECT EmailTemplateCode, Subject, Body from EmailTemplate where EmailTemplateCode=@emailTemplateCode", new { emailTemplateCode }).FirstOrDefault();
        }
    }
}
