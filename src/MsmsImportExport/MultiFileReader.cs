using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads the files in turn; a file that throws SkipFileException is left out and the rest are
    /// still read. Each hit becomes a dictionary of its protein, peptide, score and query title.
    /// </summary>
    public class MultiFileReader
    {
        private readonly Func<FileInfo, IReadSearchResultsFile> createReader;
        private readonly IList<string> fileNames;
        private double progress;
        private IEnumerable<IDictionary<string, object>> hits;

        public MultiFileReader(Func<FileInfo, IReadSearchResultsFile> createReader, IEnumerable<string> fileNames)
        {
            this.createReader = createReader;
            this.fileNames = fileNames.ToList();
        }

        public event EventHandler ProgressUpdated;

        /// <summary>
        /// The files done and the current file's progress, over the number of files.
        /// </summary>
        public double Progress
        {
            get { return progress; }
        }

        /// <summary>
        /// The hits of all files; null before reading has ended, and when it was cancelled.
        /// </summary>
        public IEnumerable<IDictionary<string, object>> Hits
        {
            get { return hits; }
        }

        public void Read(CancellationToken cancellationState)
        {
            var allHits = new List<IDictionary<string, object>>();
            var filesDone = 0;
            foreach (var fileName in fileNames.TakeWhile(name => !cancellationState.IsCancellationRequested))
            {
                using (var reader = createReader(new FileInfo(fileName)))
                {
                    var done = filesDone;
                    reader.ProgressUpdated += (sender, e) => UpdateProgress(done + reader.Progress);
                    try
                    {
                        allHits.AddRange(reader.Read(cancellationState).Select(ToDictionary));
                    }
                    catch (SkipFileException)
                    {
                    }
                }
                UpdateProgress(++filesDone);
            }
            if (!cancellationState.IsCancellationRequested)
            {
                hits = allHits;
            }
        }

        private void UpdateProgress(double filesRead)
        {
            progress = filesRead / fileNames.Count;
            if (ProgressUpdated != null)
            {
                ProgressUpdated(this, EventArgs.Empty);
            }
        }

        private static IDictionary<string, object> ToDictionary(PeptideSearchHit hit)
        {
            return new Dictionary<string, object>
            {
                {"Accession", hit.Protein.Accession},
                {"Description", hit.Protein.Description},
                {"ProteinMass", hit.Protein.Mass},
                {"Sequence", hit.Peptide.Sequence},
                {
                    "Modifications", hit.Peptide.Modifications
                        .Select(modification => new KeyValuePair<string, int>(modification.Name, modification.Position))
                        .ToArray()
                },
                {"PeptideMass", hit.Peptide.Mass},
                {"Score", hit.Score},
                {"QueryTitle", hit.QueryTitle}
            };
        }
    }
}
