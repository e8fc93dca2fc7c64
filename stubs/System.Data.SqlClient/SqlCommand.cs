// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: a command whose T-SQL is
// translated and run by SQLite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        private string commandText = "";
        private SqliteCommand running;

        public SqlCommand()
        {
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlConnection Connection { get; set; }

        public new SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public new SqlTransaction Transaction { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection => Parameters;

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlTransaction)value; }
        }

        public override void Cancel()
        {
            running?.Cancel();
        }

        /// <summary>
        /// Prepare does nothing in this stub; the real SqlCommand prepares the statement on the
        /// server.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Create())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw SqlException.From(e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
                return reader.Read() ? reader.GetValue(0) : null;
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand command = Create();
            try
            {
                // The SQLite connection may be shared by an ambient transaction, so closing is
                // left to the SqlConnection.
                SqliteDataReader reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
                return new SqlDataReader(reader, command, (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw SqlException.From(e);
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        private SqliteCommand Create()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            // Only text commands run in this stub, unlike the real SqlCommand, which also runs
            // stored procedures.
            if (CommandType != CommandType.Text)
                throw new NotSupportedException("Only CommandType.Text is supported.");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = TSqlTranslator.Translate(CommandText);
            command.CommandTimeout = CommandTimeout;
            command.Transaction = Connection.ActiveTransaction;
            foreach (SqlParameter parameter in Parameters)
            {
                string name = SqlParameterCollection.Bare(parameter.ParameterName);
                command.Parameters.AddWithValue("@" + name, parameter.SqliteValue());
            }
            running = command;
            return command;
        }
    }
}
