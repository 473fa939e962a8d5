using System;

namespace MsmsImportExport
{
    /// <summary>
    /// The peptide row cannot be read and is dropped; the rest of the file is still read.
    /// </summary>
    public class SkippedPeptideException : Exception
    {
        public SkippedPeptideException(string message)
            : base(message)
        {
        }

        public SkippedPeptideException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
