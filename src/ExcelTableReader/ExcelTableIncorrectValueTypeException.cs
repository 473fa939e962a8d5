using System;

namespace ExcelTableReader
{
    public class ExcelTableIncorrectValueTypeException : Exception
    {
        public ExcelTableIncorrectValueTypeException(string message)
            : base(message)
        {
        }
    }
}
