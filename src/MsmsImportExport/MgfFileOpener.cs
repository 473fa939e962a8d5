using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ProteomeDiscovererMsmsImportExport.Properties;

namespace MsmsImportExport
{
    /// <summary>
    /// The name itself is used where that file exists; else the user is asked to locate the file,
    /// and cancelling gives null.
    /// </summary>
    public class MgfFileOpener : IAskForMgfFile
    {
        private readonly IInvokeOnParentThread invoker;

        public MgfFileOpener(IInvokeOnParentThread invoker)
        {
            this.invoker = invoker;
        }

        public string Open(string mgfFileName)
        {
            return File.Exists(mgfFileName) ? mgfFileName : invoker.InvokeIfRequired(() => AskForFile(mgfFileName));
        }

        private static string AskForFile(string mgfFileName)
        {
            using (var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.MgfFileFilter,
                FileName = Path.GetFileName(mgfFileName),
                Title = string.Format(CultureInfo.CurrentCulture, Resources.LocateMgfFile, mgfFileName)
            })
            {
                return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
            }
        }
    }
}
