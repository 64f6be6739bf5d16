// Stand-in for the Visual FoxPro OLE DB provider (System.Data.OleDb with VFPOLEDB) off Windows,
// where neither can be had: the members that FXDataRepository calls, handed on to SQLite through
// Microsoft.Data.Sqlite. "Data Source" is the path of the SQLite file that stands for the branch's
// FoxPro data; "?" placeholders bind in the order the parameters were added; every provider error
// is thrown as OleDbException.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Inner = new SqliteConnection("Data Source=" + oleDb["Data Source"] + ";Mode=ReadOnly");
        }

        public void Open() => OleDbException.Wrap(() => { Inner.Open(); return 0; });

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbDataReader ExecuteReader()
        {
            // Each "?" outside a quoted literal becomes @p1, @p2, ... in the order of Parameters.
            StringBuilder text = new StringBuilder();
            SqliteCommand command = connection.Inner.CreateCommand();
            char quote = '\0';
            foreach (char c in commandText)
            {
                if (quote == '\0' && c == '?')
                {
                    int position = command.Parameters.Count + 1;
                    text.Append("@p").Append(position);
                    command.Parameters.AddWithValue("@p" + position, Parameters[position - 1].Value ?? DBNull.Value);
                    continue;
                }
                if (c == '\'' || c == '"')
                {
                    quote = quote == '\0' ? c : (quote == c ? '\0' : quote);
                }
                text.Append(c);
            }
            command.CommandText = text.ToString();
            return new OleDbDataReader(OleDbException.Wrap(() => command.ExecuteReader()));
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            inner = reader;
        }

        public bool HasRows => inner.HasRows;

        public bool Read() => OleDbException.Wrap(() => inner.Read());

        /// <summary>
        /// The column's value, DBNull for a database null; a missing column throws
        /// IndexOutOfRangeException, as the provider does.
        /// </summary>
        public object this[string name]
        {
            get
            {
                int ordinal;
                try
                {
                    ordinal = inner.GetOrdinal(name);
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new IndexOutOfRangeException(name);
                }
                return inner.GetValue(ordinal);
            }
        }
    }

    public class OleDbException : DbException
    {
        public OleDbException(string message, Exception innerException) : base(message, innerException)
        {
        }

        internal static T Wrap<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }
    }
}
