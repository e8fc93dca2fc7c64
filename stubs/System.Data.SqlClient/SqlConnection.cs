// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: a connection to the
// SQLite file <Data Source>/<Initial Catalog>.db.
using System.Data.Common;
using System.IO;
using System.Transactions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private string connectionString = "";
        private string dataSource = "";
        private string database = "";
        private ConnectionState state = ConnectionState.Closed;
        private EnlistedConnection enlisted;

        public SqlConnection()
        {
        }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                connectionString = value ?? "";
                dataSource = Find(builder, "Data Source", "Server", "Address", "Addr");
                database = Find(builder, "Initial Catalog", "Database");
            }
        }

        public override string Database => database;

        public override string DataSource => dataSource;

        /// <summary>SQL Server 2008 R2, so EF6 takes manifest token 2008 without asking the server.</summary>
        public override string ServerVersion => "10.50.1600";

        public override ConnectionState State => state;

        protected override DbProviderFactory DbProviderFactory => SqlClientFactory.Instance;

        internal SqliteConnection Inner { get; private set; }

        internal SqlTransaction LocalTransaction { get; set; }

        /// <summary>The SQLite transaction a command on this connection runs in, if any.</summary>
        internal SqliteTransaction ActiveTransaction => LocalTransaction != null ? LocalTransaction.Inner : enlisted?.Transaction;

        public override void Open()
        {
            if (state == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            // A missing Initial Catalog throws in this stub, unlike SQL Server, which then uses
            // the login's default database.
            if (dataSource.Length == 0 || database.Length == 0)
                throw new InvalidOperationException("The connection string needs a Data Source and an Initial Catalog.");
            string path = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, dataSource, database + ".db"));
            try
            {
                Transaction ambient = Transaction.Current;
                if (ambient != null)
                {
                    enlisted = EnlistedConnection.Get(ambient, path);
                    Inner = enlisted.Connection;
                }
                else
                {
                    Inner = SqliteDatabase.Open(path);
                }
            }
            catch (SqliteException e)
            {
                throw SqlException.From(e);
            }
            state = ConnectionState.Open;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (state == ConnectionState.Closed)
                return;
            if (LocalTransaction != null)
                LocalTransaction.Dispose();
            if (enlisted == null)
                Inner.Dispose();
            enlisted = null;
            Inner = null;
            state = ConnectionState.Closed;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            // ChangeDatabase always throws in this stub, whereas the real SqlConnection switches
            // the open connection to the named database.
            throw new NotSupportedException("ChangeDatabase is not supported; open a connection with another Initial Catalog.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            if (ActiveTransaction != null)
                throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            LocalTransaction = new SqlTransaction(this, Inner.BeginTransaction(), isolationLevel);
            return LocalTransaction;
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        private static string Find(DbConnectionStringBuilder builder, params string[] keys)
        {
            foreach (string key in keys)
            {
                if (builder.TryGetValue(key, out object value) && value != null)
                    return value.ToString();
            }
            return "";
        }
    }
}
