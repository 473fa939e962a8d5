/*
 * Adapts one spreadsheet to the reader and progress interfaces: Read hands the stored file,
 * prompters and this object to ProteomeDiscovererReader, which then sets Progress as rows are
 * processed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public class ProteomeDiscoverReaderWithProgress : IReadSearchResultsFile, IDisposable, IRecordProgress
    {
        private readonly FileInfo file;
        private readonly AskUserToVerifyRunName askUser;
        private readonly MgfFileOpener mgfFilePathPrompter;
        private double progress;

        public ProteomeDiscoverReaderWithProgress(FileInfo file, AskUserToVerifyRunName askUser, MgfFileOpener mgfFilePathPrompter)
        {
            this.file = file;
            this.askUser = askUser;
            this.mgfFilePathPrompter = mgfFilePathPrompter;
            progress = 0.0;
        }

        /// <summary>
        /// Nothing is held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public event EventHandler ProgressUpdated;

        public double Progress
        {
            get { return progress; }
            set
            {
                if (progress != value)
                {
                    // The event fires only when the whole-percent value rises: 0.504 to 0.506
                    // rounds 50 to 51 and fires, while 0.501 to 0.504 or any decrease does not.
                    var oldProgress = Math.Round(progress*100);
                    progress = value;
                    if (Math.Round(progress*100) > oldProgress && ProgressUpdated != null)
                    {
                        ProgressUpdated(this, EventArgs.Empty);
                    }
                }
            }
        }

        public IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState)
        {
            return ProteomeDiscovererReader.ReadExcelFile(file, askUser, mgfFilePathPrompter, this, cancellationState);
        }
    }
}
