// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: opens the SQLite file
// of a database, creating it from its schema script when the file does not exist yet.
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    internal static class SqliteDatabase
    {
        private static readonly object CreateLock = new object();

        /// <summary>
        /// Opens <paramref name="path"/> (a .db file). When it is missing and a .sql file of the
        /// same name lies beside it, the database is made from that script's GO batches first.
        /// </summary>
        public static SqliteConnection Open(string path)
        {
            string script = Path.ChangeExtension(path, ".sql");
            lock (CreateLock)
            {
                if (!File.Exists(path) && File.Exists(script))
                    Create(path, File.ReadAllText(script));
            }
            var connection = new SqliteConnection(ConnectionString(path));
            connection.Open();
            return connection;
        }

        private static string ConnectionString(string path)
        {
            // Without pooling a file that is deleted and made again is never served from a stale
            // handle.
            return new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        }

        private static void Create(string path, string script)
        {
            string temp = path + ".creating";
            File.Delete(temp);
            try
            {
                using (var connection = new SqliteConnection(ConnectionString(temp)))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        {
                            if (batch.Trim().Length == 0)
                                continue;
                            using (var command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                command.CommandText = TSqlTranslator.Translate(batch);
                                try
                                {
                                    command.ExecuteNonQuery();
                                }
                                catch (SqliteException e)
                                {
                                    throw SqlException.From(e);
                                }
                            }
                        }
                        transaction.Commit();
                    }
                }
                File.Move(temp, path);
            }
            finally
            {
                File.Delete(temp);
            }
        }
    }
}
