using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace ExcelTableReader
{
    /// <summary>
    /// Reads the rows of one worksheet of an .xls or .xlsx workbook as they are enumerated, each row
    /// cut or padded to the first columns; rows for which skipRow is true are passed over.
    /// </summary>
    public sealed class ExcelReader : IEnumerable<ExcelTableRow>, IDisposable
    {
        private readonly IExcelDataReader reader;
        private readonly int columnCount;
        private readonly Func<ExcelTableRow, bool> skipRow;

        /// <summary>
        /// The first worksheet is number 1.
        /// </summary>
        public ExcelReader(string fileName, int worksheetNumber, int columnCount, Func<ExcelTableRow, bool> skipRow)
        {
            this.columnCount = columnCount;
            this.skipRow = skipRow;
            reader = ExcelReaderFactory.CreateReader(File.OpenRead(fileName));
            for (var worksheet = 1; worksheet < worksheetNumber; worksheet++)
            {
                reader.NextResult();
            }
        }

        public int RowCount
        {
            get { return reader.RowCount; }
        }

        public IEnumerator<ExcelTableRow> GetEnumerator()
        {
            while (reader.Read())
            {
                var values = new object[columnCount];
                for (var column = 0; column < Math.Min(columnCount, reader.FieldCount); column++)
                {
                    values[column] = reader.GetValue(column);
                }
                var row = new ExcelTableRow(values);
                if (!skipRow(row))
                {
                    yield return row;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
