namespace ExcelTableReader
{
    public class ExcelTableColumn
    {
        private readonly string title;
        private readonly int index;

        public ExcelTableColumn(string title, int index)
        {
            this.title = title;
            this.index = index;
        }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// The zero-based position of the column in its row.
        /// </summary>
        public int Index
        {
            get { return index; }
        }
    }
}
