// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: an error from SQLite,
// shown as SQL Server shows it where the code depends on that.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        private SqlException(int number, string message, Exception inner)
            : base(message, inner)
        {
            Number = number;
            Errors = new SqlErrorCollection(new SqlError(number));
        }

        /// <summary>SQL Server's error number: 208 for a missing table, else SQLite's error code.</summary>
        public int Number { get; }

        public SqlErrorCollection Errors { get; }

        internal static SqlException From(SqliteException e)
        {
            Match missing = Regex.Match(e.Message, @"no such table: ([^'\s]+)");
            if (missing.Success)
                return new SqlException(208, "Invalid object name '" + missing.Groups[1].Value + "'.", e);
            return new SqlException(e.SqliteErrorCode, e.Message, e);
        }
    }
}
