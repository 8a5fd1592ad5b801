// Stand-in for the Jet/ACE OLE DB Excel provider behind System.Data.OleDb, compiled into the
// program where the OS is not Windows: there System.Data.OleDb is not implemented and the
// providers are Windows components. It holds only what Form1.ExcelDoldur calls and reads the
// workbook with ExcelDataReader. A type in the program's own sources wins over System.Data's.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        /// <summary>The workbook named by the connection string's Data Source.</summary>
        internal readonly string DataSource;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            DataSource = builder["Data Source"].ToString();
        }

        /// <summary>Throws, as the provider does, when the workbook cannot be read.</summary>
        public void Open()
        {
            File.OpenRead(DataSource).Dispose();
        }

        public void Close() { }

        public void Dispose() { }
    }

    public class OleDbCommand
    {
        internal readonly string CommandText;
        internal readonly OleDbConnection Connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand) => this.selectCommand = selectCommand;

        /// <summary>Fills the set's table "Table", adding it when the set has none.</summary>
        public int Fill(DataSet dataSet) =>
            Fill(dataSet.Tables.Contains("Table") ? dataSet.Tables["Table"] : dataSet.Tables.Add("Table"));

        /// <summary>
        /// Reads the sheet named in FROM [name$]. As HDR=Yes says, its first row gives the column
        /// names (F1, F2, ... where a cell is empty) and the rest are rows, each cell with its own
        /// type. A sheet that the workbook lacks throws.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            string sheet = Regex.Match(selectCommand.CommandText, @"FROM\s*\[(.*)\$\]", RegexOptions.IgnoreCase).Groups[1].Value;
            string path = selectCommand.Connection.DataSource;
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                {
                    if (!reader.NextResult())
                        throw new InvalidOperationException($"'{sheet}$' is not a sheet of {Path.GetFileName(path)}.");
                }
                int rows = 0;
                string[] names = new string[reader.FieldCount];
                if (reader.Read())
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = reader.GetValue(i)?.ToString() ?? "F" + (i + 1);
                        if (!dataTable.Columns.Contains(names[i]))
                            dataTable.Columns.Add(names[i], typeof(object));
                    }
                }
                while (reader.Read())
                {
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < names.Length; i++)
                        row[names[i]] = reader.GetValue(i) ?? DBNull.Value;
                    dataTable.Rows.Add(row);
                    rows++;
                }
                return rows;
            }
        }
    }
}
