// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: reads SQLite rows and
// gives each column the .NET type that SQL Server gives its declared type.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;
        private readonly SqliteCommand command;
        private readonly SqlConnection closeWith;
        private Type[] types;

        internal SqlDataReader(SqliteDataReader inner, SqliteCommand command, SqlConnection closeWith)
        {
            this.inner = inner;
            this.command = command;
            this.closeWith = closeWith;
        }

        public override int Depth => 0;

        public override int FieldCount => inner.FieldCount;

        public override bool HasRows => inner.HasRows;

        public override bool IsClosed => inner.IsClosed;

        public override int RecordsAffected => inner.RecordsAffected;

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            try
            {
                return inner.Read();
            }
            catch (SqliteException e)
            {
                throw SqlException.From(e);
            }
        }

        public override bool NextResult()
        {
            types = null;
            try
            {
                return inner.NextResult();
            }
            catch (SqliteException e)
            {
                throw SqlException.From(e);
            }
        }

        public override void Close()
        {
            if (inner.IsClosed)
                return;
            inner.Dispose();
            command.Dispose();
            closeWith?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal) => inner.GetName(ordinal);

        public override int GetOrdinal(string name) => inner.GetOrdinal(name);

        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);

        /// <summary>
        /// The type that SQL Server reports for the column's declared type (int: Int32, bit: Boolean,
        /// datetime: DateTime, decimal: Decimal, ...); a column without one keeps SQLite's type.
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            if (types == null)
                types = new Type[FieldCount];
            if (types[ordinal] == null)
                types[ordinal] = FieldType(ordinal);
            return types[ordinal];
        }

        public override object GetValue(int ordinal)
        {
            if (inner.IsDBNull(ordinal))
                return DBNull.Value;
            Type type = GetFieldType(ordinal);
            object raw = inner.GetValue(ordinal);
            if (type == raw.GetType())
                return raw;
            if (type == typeof(bool))
                return raw is string s ? s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(raw, CultureInfo.InvariantCulture) != 0;
            if (type == typeof(DateTime))
                return raw is string d ? DateTime.Parse(d, CultureInfo.InvariantCulture) : Convert.ToDateTime(raw, CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(Convert.ToString(raw, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);

        public override bool GetBoolean(int ordinal) => Get<bool>(ordinal);

        public override byte GetByte(int ordinal) => Get<byte>(ordinal);

        public override short GetInt16(int ordinal) => Get<short>(ordinal);

        public override int GetInt32(int ordinal) => Get<int>(ordinal);

        public override long GetInt64(int ordinal) => Get<long>(ordinal);

        public override float GetFloat(int ordinal) => Get<float>(ordinal);

        public override double GetDouble(int ordinal) => Get<double>(ordinal);

        public override decimal GetDecimal(int ordinal) => Get<decimal>(ordinal);

        public override DateTime GetDateTime(int ordinal) => Get<DateTime>(ordinal);

        public override string GetString(int ordinal) => Get<string>(ordinal);

        public override char GetChar(int ordinal) => GetString(ordinal)[0];

        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
            => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
            => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        private T Get<T>(int ordinal)
        {
            object value = GetValue(ordinal);
            if (value is DBNull)
                throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.");
            // A value of another type is converted here, so GetInt32 on a bigint column returns an
            // int, or throws OverflowException when the value does not fit. The real SqlDataReader
            // throws InvalidCastException whenever the column type does not match.
            return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        private Type FieldType(int ordinal)
        {
            string declared = inner.GetDataTypeName(ordinal).ToLowerInvariant();
            switch (declared)
            {
                case "int":
                case "integer":
                    return typeof(int);
                case "tinyint":
                    return typeof(byte);
                case "smallint":
                    return typeof(short);
                case "bigint":
                    return typeof(long);
                case "bit":
                    return typeof(bool);
                case "float":
                // In this stub real gives Double, unlike SQL Server, where a real column is read
                // as Single.
                case "real":
                    return typeof(double);
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    return typeof(decimal);
                case "datetime":
                case "datetime2":
                case "date":
                case "smalldatetime":
                    return typeof(DateTime);
                case "time":
                    return typeof(TimeSpan);
                case "nvarchar":
                case "varchar":
                case "nchar":
                case "char":
                case "ntext":
                case "text":
                    return typeof(string);
                default:
                    return inner.GetFieldType(ordinal);
            }
        }
    }
}
