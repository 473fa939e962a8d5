/*
 * Asks the user, through a dialog shown via the supplied invoker, whether a run name derived from
 * a spreadsheet file is correct, and remembers a yes-to-all answer so later checks on the same
 * instance skip the dialog.
 */
using System.IO;
using System.Windows.Forms;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public class AskUserToVerifyRunName : IAskUserToVerifyRunName
    {
        private bool yesToAll;
        private readonly bool askYesToAll;
        private readonly IInvokeOnParentThread invoker;

        public AskUserToVerifyRunName(IInvokeOnParentThread invoker, bool askYesToAll)
        {
            this.invoker = invoker;
            this.askYesToAll = askYesToAll;
        }

        public bool IsNameCorrect(string runName, FileSystemInfo excelFileName)
        {
            return invoker.InvokeIfRequired(() => AskIfNameIsCorrect(runName, excelFileName));
        }

        private bool AskIfNameIsCorrect(string runName, FileSystemInfo excelFileName)
        {
            if (yesToAll)
            {
                return true;
            }
            
            using (var verifyNameForm = new VerifyRunNameForm {AskYesToAll = askYesToAll})
            {
                verifyNameForm.FileNames(excelFileName.Name, runName);
                verifyNameForm.ShowDialog();
                // Stored after every dialog, so once the user picks yes to all, each later call
                // returns true at the top without showing the form.
                yesToAll = verifyNameForm.AnswerIsYesToAll;

                // Any result other than Yes, including closing the form, counts as a no.
                return verifyNameForm.DialogResult == DialogResult.Yes;
            }
        }
    }
}
