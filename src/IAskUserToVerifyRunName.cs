using System.IO;

namespace ProteomeDiscovererMsmsImportExport
{
    public interface IAskUserToVerifyRunName
    {
        /// <summary>
        /// Whether the run name is the one whose spectra the workbook holds.
        /// </summary>
        bool IsNameCorrect(string runName, FileSystemInfo excelFileName);
    }
}
