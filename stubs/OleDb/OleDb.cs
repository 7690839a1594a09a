// Stand-in for the Microsoft ACE OLE DB provider, which exists only on Windows:
// reads the sheet of the workbook that the connection string names with ExcelDataReader,
// the first row taken as column names (HDR=YES) and an empty cell given as DBNull.Value.
using System;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        readonly string dataSource;

        internal Stream Workbook;

        public OleDbConnection(string connectionString)
        {
            dataSource = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value;
        }

        public void Open()
        {
            Workbook = File.OpenRead(dataSource);
        }

        public void Close()
        {
            Workbook?.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbCommand
    {
        readonly string commandText;
        readonly OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            string sheet = Regex.Match(commandText, @"\[(.*)\$\]").Groups[1].Value;
            IExcelDataReader excel = ExcelReaderFactory.CreateReader(connection.Workbook);

            while (excel.Name != sheet)
            {
                // A missing sheet throws InvalidOperationException here, while the real provider
                // throws OleDbException.
                if (!excel.NextResult()) throw new InvalidOperationException("The workbook has no sheet '" + sheet + "'.");
            }

            excel.Read();
            return new OleDbDataReader(excel);
        }
    }

    public class OleDbDataReader : IDisposable
    {
        readonly IExcelDataReader excel;

        internal OleDbDataReader(IExcelDataReader excel)
        {
            this.excel = excel;
        }

        public bool Read()
        {
            return excel.Read();
        }

        public object this[int i]
        {
            get { return excel.GetValue(i) ?? DBNull.Value; }
        }

        public void Dispose()
        {
            excel.Dispose();
        }
    }
}
