using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ProteomeDiscovererMsmsImportExport.Properties;

namespace MsmsImportExport
{
    /// <summary>
    /// A modal dialog that reads on a worker thread, follows the progress, and closes when reading
    /// ends; Cancel asks the reading to stop.
    /// </summary>
    public class ReaderProgress : Form
    {
        private readonly ProgressBar progressBar = new ProgressBar {Location = new Point(12, 12), Size = new Size(360, 23)};
        private readonly Button cancelButton = new Button {Text = Resources.Cancel, Location = new Point(297, 45)};
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        public ReaderProgress()
        {
            Text = Resources.ImportSearchResults;
            ClientSize = new Size(384, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            cancelButton.Click += (sender, e) =>
            {
                cancelButton.Enabled = false;
                cancellation.Cancel();
            };
            Controls.Add(progressBar);
            Controls.Add(cancelButton);
        }

        /// <summary>
        /// An error that reading raised is thrown again here, on the caller's thread.
        /// </summary>
        public void Run(MultiFileReader reader)
        {
            Exception readingError = null;
            reader.ProgressUpdated += (sender, e) =>
                BeginInvoke(new Action(() => progressBar.Value = (int) Math.Round(reader.Progress * 100)));
            Shown += (sender, e) => new Thread(() =>
            {
                try
                {
                    reader.Read(cancellation.Token);
                }
                catch (Exception exception)
                {
                    readingError = exception;
                }
                BeginInvoke(new Action(Close));
            }).Start();
            ShowDialog();
            if (readingError != null)
            {
                ExceptionDispatchInfo.Capture(readingError).Throw();
            }
        }
    }
}
