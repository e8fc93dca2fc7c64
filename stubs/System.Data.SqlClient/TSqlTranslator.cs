// Part of a stand-in for SQL Server (System.Data.SqlClient) over SQLite: rewrites the T-SQL that
// this project and EF6 send into SQLite's dialect.
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Translate applies its regex rewrites to one batch in a fixed order, then turns each TOP into
    /// a LIMIT at the end of that SELECT, found by EndOfSelect, so SELECT TOP (5) a FROM t becomes
    /// SELECT a FROM t LIMIT 5, and finally sends CREATE TABLE batches through
    /// TranslateCreateTable. The real SqlClient provider passes command text to SQL Server
    /// unchanged, so none of these rewrites happen there.
    /// </summary>
    internal static class TSqlTranslator
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled;

        private static readonly Regex Dbo = new Regex(@"\[dbo\]\.|\bdbo\.", Options);
        private static readonly Regex IdentityInsert = new Regex(@"\bSET\s+IDENTITY_INSERT\s+\S+\s+(ON|OFF)\b", Options);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", Options);
        private static readonly Regex ScopeIdentity = new Regex(@"\bscope_identity\s*\(\s*\)", Options);
        private static readonly Regex RowCount = new Regex(@"@@ROWCOUNT\b", Options);
        private static readonly Regex InsertBracket = new Regex(@"\bINSERT\s+\[", Options);
        private static readonly Regex SelectAfterValues = new Regex(@"(\bVALUES\s*\((?:[^()]|\([^()]*\))*\))(\s*)(SELECT\b)", Options);
        private static readonly Regex Top = new Regex(@"(\bSELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", Options);
        private static readonly Regex ConvertBit = new Regex(@"\bconvert\s*\(\s*bit\s*,\s*([^()]+?)\s*\)", Options);
        private static readonly Regex CreateTable = new Regex(@"\bCREATE\s+TABLE\b", Options);
        private static readonly Regex OnPrimary = new Regex(@"\bON\s*\[PRIMARY\]", Options);
        private static readonly Regex With = new Regex(@"\bWITH\s*\([^()]*\)", Options);
        private static readonly Regex Clustered = new Regex(@"\b(NON)?CLUSTERED\b", Options);
        private static readonly Regex Collate = new Regex(@"\bCOLLATE\s+\w+", Options);
        private static readonly Regex BracketedType = new Regex(
            @"(?<=(\]|\w)\s*)\[(int|bigint|smallint|tinyint|bit|float|real|decimal|numeric|money|smallmoney|datetime|datetime2|date|smalldatetime|time|nvarchar|varchar|nchar|char|ntext|text|varbinary|binary|image|uniqueidentifier)\]",
            Options);
        private static readonly Regex Max = new Regex(@"\(\s*max\s*\)", Options);
        private static readonly Regex Identity = new Regex(@"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?", Options);
        private static readonly Regex TablePrimaryKey = new Regex(@"(\bCONSTRAINT\s+\S+\s+)?\bPRIMARY\s+KEY\s*\(", Options);

        /// <summary>Rewrites one T-SQL batch for SQLite.</summary>
        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            sql = Dbo.Replace(sql, "");
            sql = IdentityInsert.Replace(sql, ";");
            sql = IsNull.Replace(sql, "ifnull(");
            sql = ScopeIdentity.Replace(sql, "last_insert_rowid()");
            sql = RowCount.Replace(sql, "changes()");
            sql = InsertBracket.Replace(sql, "INSERT INTO [");
            sql = SelectAfterValues.Replace(sql, "$1;$2$3");
            sql = ConvertBit.Replace(sql, "(CASE WHEN $1 IS NULL THEN NULL WHEN lower(trim($1)) IN ('0', 'false') THEN 0 ELSE 1 END)");
            for (Match top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                // SELECT TOP (n) ... becomes SELECT ... LIMIT n at the end of that SELECT: before the
                // parenthesis that closes its subquery, or at the end of the statement.
                string n = top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value;
                int start = top.Index + top.Length;
                int end = EndOfSelect(sql, start);
                sql = sql.Substring(0, top.Index) + top.Groups[1].Value + sql.Substring(start, end - start).TrimEnd() + " LIMIT " + n + sql.Substring(end);
            }
            if (CreateTable.IsMatch(sql))
                sql = TranslateCreateTable(sql);
            return sql;
        }

        private static int EndOfSelect(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                switch (sql[i])
                {
                    case '\'':
                        i = sql.IndexOf('\'', i + 1);
                        if (i < 0)
                            return sql.Length;
                        break;
                    case '(':
                        depth++;
                        break;
                    case ')':
                        if (depth == 0)
                            return i;
                        depth--;
                        break;
                    case ';':
                        if (depth == 0)
                            return i;
                        break;
                }
            }
            return sql.Length;
        }

        private static string TranslateCreateTable(string sql)
        {
            sql = OnPrimary.Replace(sql, "");
            sql = With.Replace(sql, "");
            sql = Clustered.Replace(sql, "");
            sql = Collate.Replace(sql, "");
            sql = BracketedType.Replace(sql, "$2");
            sql = Max.Replace(sql, "");
            if (Identity.IsMatch(sql))
            {
                // SQLite numbers rows only through an INTEGER PRIMARY KEY column, so the identity
                // column becomes the key and a declared primary key becomes a unique constraint.
                sql = TablePrimaryKey.Replace(sql, "UNIQUE (");
                sql = Identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
            }
            return sql;
        }
    }
}
