using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;

namespace DAL.TransferData
{
    /// <summary>
    /// Entity context of the source database; the tables already exist, so no initializer runs.
    /// </summary>
    public class SourceEntities : DbContext
    {
        static SourceEntities()
        {
            Database.SetInitializer<SourceEntities>(null);
        }

        public SourceEntities(string connectionString) : base(new SqlConnection(connectionString), true)
        {
        }

        public DbSet<ResignationRequestsSignatures> ResignationRequestsSignatures { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
