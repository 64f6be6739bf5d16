// Stand-in for the SQL Server client (System.Data.SqlClient) off Windows, where no SQL Server can
// be had: the members that SQLServerDataRepository calls, handed on to PostgreSQL through Npgsql.
// The POS tables sit in schema dbo, the role's search_path, so "dbo.x" and "x" both resolve.
using System.Collections;
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;

        /// <summary>
        /// Takes the SQL Server keywords: Data Source ("host" or "host,port"), Initial Catalog,
        /// User ID and Password.
        /// </summary>
        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder sqlServer = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string[] source = sqlServer["Data Source"].ToString().Split(',');
            NpgsqlConnectionStringBuilder postgres = new NpgsqlConnectionStringBuilder
            {
                Host = source[0],
                Database = sqlServer["Initial Catalog"].ToString(),
                Username = sqlServer["User ID"].ToString(),
                Password = sqlServer["Password"].ToString()
            };
            if (source.Length > 1)
            {
                postgres.Port = int.Parse(source[1]);
            }
            Inner = new NpgsqlConnection(postgres.ConnectionString);
        }

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    public class SqlCommand
    {
        private readonly NpgsqlCommand inner;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            inner = new NpgsqlCommand(commandText, connection.Inner);
            Parameters = new SqlParameterCollection(inner.Parameters);
        }

        public SqlParameterCollection Parameters { get; }

        public SqlDataReader ExecuteReader() => new SqlDataReader(inner.ExecuteReader());
    }

    /// <summary>
    /// Parameters keep their "@name"; PostgreSQL takes the type from the value that is set.
    /// </summary>
    public class SqlParameterCollection : IEnumerable
    {
        private readonly NpgsqlParameterCollection inner;

        internal SqlParameterCollection(NpgsqlParameterCollection parameters)
        {
            inner = parameters;
        }

        public NpgsqlParameter this[string parameterName] => inner[parameterName];

        public NpgsqlParameter Add(string parameterName, SqlDbType sqlDbType) => inner.Add(new NpgsqlParameter { ParameterName = parameterName });

        public NpgsqlParameter AddWithValue(string parameterName, object value) => inner.AddWithValue(parameterName, value);

        public IEnumerator GetEnumerator() => inner.GetEnumerator();
    }

    public class SqlDataReader
    {
        private readonly NpgsqlDataReader inner;

        internal SqlDataReader(NpgsqlDataReader reader)
        {
            inner = reader;
        }

        public bool HasRows => inner.HasRows;

        public bool Read() => inner.Read();

        /// <summary>
        /// The column's value, DBNull for a database null; a missing column throws
        /// IndexOutOfRangeException, as SqlClient does.
        /// </summary>
        public object this[string name] => inner[name];
    }
}
