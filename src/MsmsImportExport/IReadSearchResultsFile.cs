using System;
using System.Collections.Generic;
using System.Threading;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads the hits of one search results file and tells how far it has come.
    /// </summary>
    public interface IReadSearchResultsFile : IDisposable
    {
        /// <summary>
        /// From 0 to 1 while the file is read.
        /// </summary>
        double Progress { get; }

        event EventHandler ProgressUpdated;

        /// <summary>
        /// This throws SkipFileException when the file is to be left out.
        /// </summary>
        IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState);
    }
}
