// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: one error that the
// database reported.
namespace System.Data.SqlClient
{
    public sealed class SqlError
    {
        internal SqlError(int number)
        {
            Number = number;
        }

        public int Number { get; }
    }
}
