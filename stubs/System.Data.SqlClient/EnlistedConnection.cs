// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: the one SQLite
// connection and transaction that a database file has inside one ambient System.Transactions
// transaction.
using System.Collections.Generic;
using System.Transactions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Every SqlConnection opened inside the same ambient transaction on the same file shares this
    /// connection. It enlists as a volatile resource, so a scope over several files never needs a
    /// distributed transaction; the SQLite transaction commits or rolls back with the scope.
    /// </summary>
    internal sealed class EnlistedConnection : IEnlistmentNotification
    {
        private static readonly Dictionary<string, EnlistedConnection> Open = new Dictionary<string, EnlistedConnection>();

        private readonly string key;

        private EnlistedConnection(string key, SqliteConnection connection)
        {
            this.key = key;
            Connection = connection;
            Transaction = connection.BeginTransaction();
        }

        public SqliteConnection Connection { get; }

        public SqliteTransaction Transaction { get; }

        public static EnlistedConnection Get(Transaction ambient, string path)
        {
            string key = ambient.TransactionInformation.LocalIdentifier + "|" + path;
            lock (Open)
            {
                if (Open.TryGetValue(key, out EnlistedConnection enlisted))
                    return enlisted;
                var connection = SqliteDatabase.Open(path);
                try
                {
                    enlisted = new EnlistedConnection(key, connection);
                    ambient.EnlistVolatile(enlisted, EnlistmentOptions.None);
                }
                catch
                {
                    connection.Dispose();
                    throw;
                }
                Open.Add(key, enlisted);
                return enlisted;
            }
        }

        public void Prepare(PreparingEnlistment preparingEnlistment)
        {
            preparingEnlistment.Prepared();
        }

        public void Commit(Enlistment enlistment)
        {
            try
            {
                Transaction.Commit();
            }
            finally
            {
                End();
                enlistment.Done();
            }
        }

        public void Rollback(Enlistment enlistment)
        {
            try
            {
                Transaction.Rollback();
            }
            finally
            {
                End();
                enlistment.Done();
            }
        }

        public void InDoubt(Enlistment enlistment)
        {
            End();
            enlistment.Done();
        }

        private void End()
        {
            lock (Open)
                Open.Remove(key);
            Transaction.Dispose();
            Connection.Dispose();
        }
    }
}
