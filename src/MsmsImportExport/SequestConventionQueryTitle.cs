using System.Globalization;

namespace MsmsImportExport
{
    public static class SequestConventionQueryTitle
    {
        /// <summary>
        /// The title is "run.scan.scan.charge", for example "run1.1024.1024.2"; the run name may hold dots.
        /// </summary>
        public static string From(string runName, int scanNumber, int charge)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{1}.{2}", runName, scanNumber, charge);
        }
    }
}
