// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: a command parameter,
// bound to SQLite in the storage formats that the reader reads back.
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter : DbParameter
    {
        private string parameterName = "";
        private string sourceColumn = "";

        public SqlParameter()
        {
        }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.String;

        public SqlDbType SqlDbType { get; set; } = SqlDbType.NVarChar;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? ""; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        /// <summary>Only for user-defined types, which SQLite does not have; EF6 sets it for spatial values.</summary>
        public string UdtTypeName { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
            SqlDbType = SqlDbType.NVarChar;
        }

        /// <summary>
        /// The value as SQLite stores it: DateTime as text yyyy-MM-dd HH:mm:ss[.fffffff], TimeSpan as
        /// text hh:mm:ss, decimal as double, bool as 0/1, whole numbers as integers, null as DBNull.
        /// </summary>
        internal object SqliteValue()
        {
            switch (Value)
            {
                case null:
                    return DBNull.Value;
                case DateTime d:
                    return d.ToString(d.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
                case TimeSpan t:
                    return t.ToString("c", CultureInfo.InvariantCulture);
                case decimal m:
                    return (double)m;
                case bool b:
                    return b ? 1L : 0L;
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                    return Convert.ToInt64(Value, CultureInfo.InvariantCulture);
                case float f:
                    return (double)f;
                case char c:
                    return c.ToString();
                default:
                    return Value;
            }
        }
    }
}
