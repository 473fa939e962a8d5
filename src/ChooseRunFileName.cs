/*
 * Derives a default run name from the spreadsheet's file name without its extension, and asks the
 * user to confirm it until a confirmation is given.
 */
using System.IO;

namespace ProteomeDiscovererMsmsImportExport
{
    internal class ChooseRunFileName
    {
        private readonly IAskUserToVerifyRunName verifyRunName;
        private bool runNameVerified;
        private readonly FileSystemInfo excelFileName;

        internal ChooseRunFileName(IAskUserToVerifyRunName verifyRunName, FileSystemInfo excelFileName)
        {
            this.excelFileName = excelFileName;
            this.verifyRunName = verifyRunName;
            DefaultRunName = Path.GetFileNameWithoutExtension(excelFileName.Name);
        }

        internal string DefaultRunName { get; private set; }

        internal bool AskUserIfDefaultIsCorrect()
        {
            // A no is not remembered, so each call after a refusal asks again; a yes is cached and
            // later calls return true without asking.
            if (!runNameVerified)
            {
                runNameVerified = verifyRunName.IsNameCorrect(DefaultRunName, excelFileName);
            }
            return runNameVerified;
        }
    }
}
