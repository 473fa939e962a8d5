using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ExcelTableReader
{
    /// <summary>
    /// The columns of a header row, found by their titles; the first of two equal titles wins.
    /// </summary>
    public class ExcelTableColumns
    {
        private readonly IList<ExcelTableColumn> columns;

        public ExcelTableColumns(IList<ExcelTableColumn> columns)
        {
            this.columns = columns;
        }

        /// <summary>
        /// This returns null when no column has the title.
        /// </summary>
        public ExcelTableColumn Column(string title)
        {
            return columns.FirstOrDefault(column => column.Title == title);
        }

        public ExcelTableColumn RequiredColumn(string title)
        {
            var column = Column(title);
            if (column == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "The column \"{0}\" is missing", title));
            }
            return column;
        }
    }
}
