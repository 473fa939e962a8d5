using System;

namespace MsmsImportExport
{
    /// <summary>
    /// Gives an enum member a text, such as the column title that it stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {
        private readonly string stringValue;

        public StringValueAttribute(string stringValue)
        {
            this.stringValue = stringValue;
        }

        public string StringValue
        {
            get { return stringValue; }
        }
    }
}
