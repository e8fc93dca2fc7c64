// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: the errors of a
// SqlException.
using System.Collections;
using System.Collections.Generic;

namespace System.Data.SqlClient
{
    public sealed class SqlErrorCollection : IEnumerable
    {
        private readonly List<SqlError> errors = new List<SqlError>();

        internal SqlErrorCollection(SqlError error)
        {
            errors.Add(error);
        }

        public IEnumerator GetEnumerator()
        {
            return errors.GetEnumerator();
        }
    }
}
