// Stand-in for Windows Search's OLE DB provider (Provider=Search.CollatorDSO), for machines without
// Windows Search: the members PlaylistMover calls, answering its queries through SearchQuery.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
        }

        public void Open()
        {
        }

        public void Close()
        {
        }
    }

    public class OleDbCommand
    {
        private readonly string commandText;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            commandText = cmdText;
        }

        /// <summary>
        /// Runs the query with no check that the connection is open, unlike the real OleDbCommand,
        /// which throws InvalidOperationException on a closed connection.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(new SearchQuery(commandText).Run());
        }
    }

    public class OleDbDataReader
    {
        private readonly List<string[]> rows;
        private int position = -1;

        internal OleDbDataReader(List<string[]> rows)
        {
            this.rows = rows;
        }

        public bool Read()
        {
            position++;
            return position < rows.Count;
        }

        public string GetString(int ordinal)
        {
            return rows[position][ordinal];
        }
    }
}
