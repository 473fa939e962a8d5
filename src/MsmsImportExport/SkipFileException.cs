using System;

namespace MsmsImportExport
{
    /// <summary>
    /// The file is left out of the import; the other files are still read.
    /// </summary>
    public class SkipFileException : Exception
    {
        public SkipFileException()
            : base("The file is skipped")
        {
        }

        private SkipFileException(string message)
            : base(message)
        {
        }

        public static SkipFileException CreateMissingMgfException()
        {
            return new SkipFileException("The peak list file that the search read was not found");
        }
    }
}
