// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: a local transaction,
// carried out by a SQLite transaction.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlTransaction : DbTransaction
    {
        private SqlConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            Inner = inner;
            // This stub only reports the level, and the SQLite transaction runs without it; the
            // real SqlTransaction sets the level on the server.
            this.isolationLevel = isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel;
        }

        public override IsolationLevel IsolationLevel => isolationLevel;

        protected override DbConnection DbConnection => connection;

        internal SqliteTransaction Inner { get; }

        public override void Commit()
        {
            Check();
            Inner.Commit();
            End();
        }

        public override void Rollback()
        {
            Check();
            Inner.Rollback();
            End();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && connection != null)
            {
                Inner.Dispose();
                End();
            }
            base.Dispose(disposing);
        }

        private void Check()
        {
            if (connection == null)
                throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
        }

        private void End()
        {
            connection.LocalTransaction = null;
            connection = null;
        }
    }
}
