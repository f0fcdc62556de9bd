// Stand-in for the Jet 4.0 OLE DB provider, which cannot be had on these machines (and Mono's own
// System.Data.OleDb only throws "OleDb is not implemented"). It is compiled into the program, so
// these types take the place of System.Data's (warning CS0436), and it hands every statement to
// SQLite through Mono.Data.Sqlite. The connection string's "Data Source" names the database file;
// the Jet password is ignored. It holds only the members the program calls, and carries the Jet
// dialect that the program uses over to SQLite:
// - IIf(c, a, b) becomes CASE; with two arguments or an empty third it gives Null when false;
// - Left(text, n) and InStr(start, text, find);
// - a + beside a quoted string joins text; a bracketed [Table.Column] names that column;
// - ? and @name markers are bound by position, as OLE DB does;
// - a field that two joined sources share, named bare, is read from the first source that the
//   statement names it with (the join makes them equal);
// - ExecuteScalar gives whole numbers as Int32, as Jet does.
// Text compares without regard to case through the database's NOCASE columns, and SQLite's errors
// reach the caller as OleDbException.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3
    }

    public class OleDbException : DbException
    {
        public OleDbException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class OleDbConnection
    {
        internal readonly SqliteConnection Sqlite = new SqliteConnection();
        private string connectionString;

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                Sqlite.ConnectionString = new SqliteConnectionStringBuilder
                {
                    DataSource = (string)new DbConnectionStringBuilder { ConnectionString = value }["Data Source"],
                    FailIfMissing = true
                }.ToString();
            }
        }

        public ConnectionState State => Sqlite.State;

        public void Open()
        {
            try
            {
                Sqlite.Open();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    /// <summary>Its name is not kept: parameters are bound by position.</summary>
    public class OleDbParameter
    {
        public OleDbType? OleDbType { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter { Value = value };
            Add(parameter);
            return parameter;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter parameter = AddWithValue(parameterName, null);
            parameter.OleDbType = oleDbType;
            return parameter;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            return Run(command => command.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            object value = Run(command => command.ExecuteScalar());
            return value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : value;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Run(command => command.ExecuteReader()));
        }

        public void Dispose()
        {
        }

        private const string Ambiguous = "ambiguous column name: ";

        /// <summary>
        /// Runs the statement, carried over to SQLite with its parameters bound by position.
        /// </summary>
        internal T Run<T>(Func<SqliteCommand, T> run)
        {
            string sql = new JetSql().ToSqlite(CommandText);
            try
            {
                try
                {
                    return run(Bind(sql));
                }
                catch (SqliteException e) when (e.Message.Contains(Ambiguous))
                {
                    string field = e.Message.Substring(e.Message.IndexOf(Ambiguous) + Ambiguous.Length).Trim();
                    return run(Bind(JetSql.QualifySharedField(sql, field)));
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        private SqliteCommand Bind(string sql)
        {
            SqliteCommand command = new SqliteCommand(sql, Connection.Sqlite);
            for (int i = 0; i < Parameters.Count; i++)
            {
                object value = Parameters[i].Value ?? DBNull.Value;
                if (Parameters[i].OleDbType == OleDbType.Integer && value != DBNull.Value)
                    value = Convert.ToInt32(value);
                command.Parameters.AddWithValue("@p" + i, value);
            }
            return command;
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows => reader.HasRows;

        public object this[string name] => reader[name];

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public OleDbCommand SelectCommand { get; set; }

        // SQLite's adapter opens a closed connection and closes it again, and leaves an open one open.
        public int Fill(DataTable dataTable)
        {
            return SelectCommand.Run(command => new SqliteDataAdapter(command).Fill(dataTable));
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return SelectCommand.Run(command => new SqliteDataAdapter(command).Fill(dataSet, srcTable));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Rewrites one Jet statement for SQLite. Markers are numbered in the order they stand, so a
    /// rewrite that repeats an argument repeats its marker's name too.
    /// </summary>
    internal class JetSql
    {
        private int marker;

        internal string ToSqlite(string jet)
        {
            StringBuilder sql = new StringBuilder();
            bool afterString = false;
            int i = 0;
            while (i < jet.Length)
            {
                char c = jet[i];
                int end = i + 1;
                string text;
                if (c == '\'')
                {
                    end = EndOfString(jet, i);
                    sql.Append(jet, i, end - i);
                    i = end;
                    afterString = true;
                    continue;
                }
                if (c == '[')
                {
                    end = jet.IndexOf(']', i) + 1;
                    text = "[" + jet.Substring(i + 1, end - i - 2).Replace(".", "].[") + "]";
                }
                else if (c == '?' || c == '@')
                {
                    while (c == '@' && end < jet.Length && IsWordChar(jet[end]))
                        end++;
                    text = "@p" + marker++;
                }
                else if (c == '+' && (afterString || NextNonSpace(jet, end) == '\''))
                {
                    text = "||";
                }
                else if (char.IsLetter(c) && (i == 0 || !IsWordChar(jet[i - 1])))
                {
                    while (end < jet.Length && IsWordChar(jet[end]))
                        end++;
                    text = jet.Substring(i, end - i);
                    int open = end;
                    while (open < jet.Length && char.IsWhiteSpace(jet[open]))
                        open++;
                    string function = text.ToUpperInvariant();
                    if (open < jet.Length && jet[open] == '(' && (function == "IIF" || function == "LEFT" || function == "INSTR"))
                    {
                        int close = ClosingParenthesis(jet, open);
                        List<string> args = new List<string>();
                        foreach (string arg in SplitArguments(jet.Substring(open + 1, close - open - 1)))
                            args.Add(ToSqlite(arg));
                        text = Function(function, args);
                        end = close + 1;
                    }
                }
                else
                {
                    text = c.ToString();
                }
                sql.Append(text);
                i = end;
                if (!char.IsWhiteSpace(c))
                    afterString = false;
            }
            return sql.ToString();
        }

        private static string Function(string name, List<string> args)
        {
            switch (name)
            {
                case "IIF":
                    return args.Count < 3 || args[2].Trim() == ""
                        ? "(CASE WHEN " + args[0] + " THEN " + args[1] + " END)"
                        : "(CASE WHEN " + args[0] + " THEN " + args[1] + " ELSE " + args[2] + " END)";
                case "LEFT":
                    return "substr(" + args[0] + ", 1, " + args[1] + ")";
                default:
                    string found = "instr(substr(" + args[1] + ", " + args[0] + "), " + args[2] + ")";
                    return "(CASE WHEN " + found + " > 0 THEN " + found + " + " + args[0] + " - 1 ELSE 0 END)";
            }
        }

        /// <summary>
        /// Names the bare bracketed field with the first source that the statement qualifies it with.
        /// </summary>
        internal static string QualifySharedField(string sql, string field)
        {
            Match qualified = Regex.Match(sql, @"(\[?\w+\]?)\.\[?" + Regex.Escape(field) + @"\b", RegexOptions.IgnoreCase);
            if (!qualified.Success)
                return sql;
            return Regex.Replace(sql, @"(?<![.\w\]])\[" + Regex.Escape(field) + @"\]", qualified.Groups[1].Value + ".[" + field + "]", RegexOptions.IgnoreCase);
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private static char NextNonSpace(string text, int from)
        {
            while (from < text.Length && char.IsWhiteSpace(text[from]))
                from++;
            return from < text.Length ? text[from] : '\0';
        }

        private static int EndOfString(string text, int quote)
        {
            int i = quote + 1;
            while (i < text.Length)
            {
                if (text[i] == '\'' && (i + 1 == text.Length || text[i + 1] != '\''))
                    return i + 1;
                i += text[i] == '\'' ? 2 : 1;
            }
            return text.Length;
        }

        private static int ClosingParenthesis(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '\'')
                    i = EndOfString(text, i) - 1;
                else if (text[i] == '(')
                    depth++;
                else if (text[i] == ')' && --depth == 0)
                    return i;
            }
            return text.Length - 1;
        }

        private static List<string> SplitArguments(string text)
        {
            List<string> args = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\'')
                    i = EndOfString(text, i) - 1;
                else if (text[i] == '(')
                    depth++;
                else if (text[i] == ')')
                    depth--;
                else if (text[i] == ',' && depth == 0)
                {
                    args.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            args.Add(text.Substring(start));
            return args;
        }
    }
}
