/*
 * Entity Framework context over the destination database that exposes three workflow request
 * tables under their exact names.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;

namespace DAL.DestinationTransfer
{
    /// <summary>
    /// Entity context of the destination database; the tables already exist, so no initializer
    /// runs.
    /// </summary>
    public class DestinationEntities : DbContext
    {
        static DestinationEntities()
        {
            // The static constructor runs once, before the first instance is used, so no instance
            // ever gets an initializer.
            Database.SetInitializer<DestinationEntities>(null);
        }

        /// <summary>
        /// Passing true hands the new SqlConnection to the context, so disposing the context also
        /// disposes the connection.
        /// </summary>
        public DestinationEntities(string connectionString) : base(new SqlConnection(connectionString), true)
        {
        }

        public DbSet<WF_VacationRequest> WF_VacationRequest { get; set; }
        public DbSet<WF_PermissionRequest> WF_PermissionRequest { get; set; }
        public DbSet<WF_OverTimeRequest> WF_OverTimeRequest { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would pluralize the table names, and the entity sets would map to
            // tables with different names.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
