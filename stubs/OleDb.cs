// Stand-in for the Jet OLE DB provider, which Mono lacks: only the members that
// SegnaFattureInviate calls, handing the SQL to SQLite through Mono.Data.Sqlite. The Jet
// connection string's Data Source is the SQLite file's path. Compiled only off Windows.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var jet = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // A missing database file fails, as with Jet, instead of being created.
            var sqlite = new SqliteConnectionStringBuilder { DataSource = (string)jet["Data Source"], FailIfMissing = true };
            Sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public void Open() => Sqlite.Open();

        public void Dispose() => Sqlite.Dispose();
    }

    public class OleDbCommand : IDisposable
    {
        private readonly SqliteCommand sqlite;

        public OleDbCommand(string query, OleDbConnection connection)
        {
            sqlite = new SqliteCommand(query, connection.Sqlite);
            Parameters = new OleDbParameterCollection(sqlite);
        }

        public OleDbParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => sqlite.ExecuteNonQuery();

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(sqlite.ExecuteReader());

        public void Dispose() => sqlite.Dispose();
    }

    public class OleDbParameterCollection
    {
        private readonly SqliteCommand sqlite;

        internal OleDbParameterCollection(SqliteCommand command) => sqlite = command;

        // As in OLE DB, ? placeholders bind in the order the parameters are added: the name is ignored.
        public void AddWithValue(string parameterName, object value) => sqlite.Parameters.Add(new SqliteParameter { Value = value });
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader sqlite;

        internal OleDbDataReader(SqliteDataReader reader) => sqlite = reader;

        public bool Read() => sqlite.Read();

        public object this[string name] => sqlite[name];

        public void Dispose() => sqlite.Dispose();
    }
}
