using System;

namespace ExcelTableReader
{
    public class ExcelTableValueMissingException : Exception
    {
        public ExcelTableValueMissingException()
            : base("A required cell is empty")
        {
        }
    }
}
