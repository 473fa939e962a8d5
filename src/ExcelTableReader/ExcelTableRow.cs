using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ExcelTableReader
{
    /// <summary>
    /// A cell holding nothing or only white space is empty; text is read trimmed.
    /// </summary>
    public class ExcelTableRow
    {
        private readonly object[] values;

        public ExcelTableRow(object[] values)
        {
            this.values = values;
        }

        /// <summary>
        /// Every cell holding text is the title of its column.
        /// </summary>
        public ExcelTableColumns ReadColumnHeaders()
        {
            return ReadColumnHeaders(title => true);
        }

        /// <summary>
        /// Only the cells holding one of the titles make columns.
        /// </summary>
        public ExcelTableColumns ReadColumnHeaders(IEnumerable<string> titles)
        {
            return ReadColumnHeaders(new HashSet<string>(titles).Contains);
        }

        private ExcelTableColumns ReadColumnHeaders(Func<string, bool> isTitle)
        {
            var columns = new List<ExcelTableColumn>();
            for (var index = 0; index < values.Length; index++)
            {
                var title = Text(values[index]);
                if (title != null && isTitle(title))
                {
                    columns.Add(new ExcelTableColumn(title, index));
                }
            }
            return new ExcelTableColumns(columns);
        }

        public bool IsEmpty()
        {
            return values.All(value => Text(value) == null);
        }

        public T Read<T>(ExcelTableColumn column)
        {
            return (T) values[column.Index];
        }

        /// <summary>
        /// This returns null when the cell is empty.
        /// </summary>
        public string ReadString(ExcelTableColumn column)
        {
            return Text(values[column.Index]);
        }

        /// <summary>
        /// The default is returned when the column is null or the cell is empty.
        /// </summary>
        public string ReadString(ExcelTableColumn column, string defaultValue)
        {
            return column == null ? defaultValue : ReadString(column) ?? defaultValue;
        }

        public string ReadRequiredString(ExcelTableColumn column)
        {
            var text = ReadString(column);
            if (text == null)
            {
                throw new ExcelTableValueMissingException();
            }
            return text;
        }

        /// <summary>
        /// The default is returned when the column is null or the cell is empty.
        /// </summary>
        public double ReadDouble(ExcelTableColumn column, double defaultValue)
        {
            return column == null || ReadString(column) == null ? defaultValue : ReadDouble(column);
        }

        /// <summary>
        /// An empty cell throws ExcelTableValueMissingException, and a cell holding text throws
        /// ExcelTableIncorrectValueTypeException.
        /// </summary>
        public double ReadDouble(ExcelTableColumn column)
        {
            var value = values[column.Index];
            if (Text(value) == null)
            {
                throw new ExcelTableValueMissingException();
            }
            if (value is string)
            {
                throw new ExcelTableIncorrectValueTypeException(string.Format(CultureInfo.InvariantCulture,
                    "The value \"{0}\" in column \"{1}\" is not a number", value, column.Title));
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public double ReadRequiredDouble(ExcelTableColumn column)
        {
            return ReadDouble(column);
        }

        private static string Text(object value)
        {
            var text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
