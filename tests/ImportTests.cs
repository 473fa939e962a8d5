/*
 * Checks the import entry point as a MEF host and a multi-file caller see it: the exported method
 * and its metadata are found, hits from several workbooks arrive as dictionaries, a cancelled read
 * leaves no hits, and progress events are throttled. In the multi-file test, CancelledDialogs
 * backs both the run-name question and the peak-list opener, so every dialog returns its default
 * answer without showing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using MsmsImportExport;
using Xunit;

namespace ProteomeDiscovererMsmsImportExport.Tests
{
    public class ImportTests
    {
        [Fact]
        public void TheHostFindsTheImportMethodWithItsMetadata()
        {
            // The catalog holds only the assembly that contains ProteomeDiscovererApi, so only its
            // exports can match.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(ProteomeDiscovererApi).Assembly));

            // Single() fails the test if no export, or more than one, carries this contract name.
            var export = container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>(
                "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2").Single();

            Assert.Equal("Proteome Discoverer 1.3 (.xls;.xlsx)", export.Metadata["Title"]);
            Assert.Equal("ProteomeDiscovererXls", export.Metadata["Identifier"]);
            Assert.Equal("MgfFileBuiltIn", export.Metadata["MsmsExportMethod"]);
            // Reading Value makes the container create the exported function.
            Assert.NotNull(export.Value);
        }

        [Fact]
        public void SeveralFilesGiveTheHitsOfThoseNotSkippedAsDictionaries()
        {
            var invoker = new CancelledDialogs();
            var askUser = new AskUserToVerifyRunName(invoker, true);
            var reader = new MultiFileReader(
                file => new ProteomeDiscoverReaderWithProgress(file, askUser, new MgfFileOpener(invoker)),
                new[] {TestFiles.Data("NoSpectrumFile.xlsx").FullName, TestFiles.Data("Raw.xlsx").FullName});

            reader.Read(new CancellationToken());

            var hits = reader.Hits.ToList();
            // These are exactly the titles Raw.xlsx gives when read on its own, so
            // NoSpectrumFile.xlsx adds nothing and is skipped.
            Assert.Equal(new object[] {"run1.1024.1024.2", "run1.2048.2048.3", "other.run.3000.3000.2"}, hits.Select(hit => hit["QueryTitle"]));
            Assert.Equal("P02769", hits[1]["Accession"]);
            Assert.Equal("Serum albumin", hits[1]["Description"]);
            // The third argument is the number of decimal places compared.
            Assert.Equal(69300.0, (double) hits[1]["ProteinMass"], 6);
            Assert.Equal("ACDEFGHIKLMNPQR", hits[1]["Sequence"]);
            Assert.Equal(45.0, hits[1]["Score"]);
            Assert.Equal(1772.785383, (double) hits[1]["PeptideMass"], 6);
            // Modifications become name and position pairs, with -1 for the N-terminal acetyl.
            Assert.Equal(new[] {new KeyValuePair<string, int>("Acetyl (N-Term)", -1), new KeyValuePair<string, int>("Oxidation (M)", 10)},
                hits[1]["Modifications"]);
            Assert.Equal(1.0, reader.Progress);
        }

        [Fact]
        public void CancelledReadingGivesNoHits()
        {
            var reader = new MultiFileReader(file => new ProteomeDiscoverReaderWithProgress(file, null, null),
                new[] {TestFiles.Data("Raw.xlsx").FullName});

            // The token is already cancelled, so Hits stays null rather than becoming an empty
            // list.
            reader.Read(new CancellationToken(true));

            Assert.Null(reader.Hits);
        }

        [Fact]
        public void ProgressIsReportedOnlyWhenTheRoundedPercentageRises()
        {
            // The file is never read; only the Progress setter and its event are exercised.
            var reader = new ProteomeDiscoverReaderWithProgress(new FileInfo("unread.xlsx"), null, null);
            var updates = 0;
            reader.ProgressUpdated += (sender, e) => updates++;

            // As whole percentages these are 0, 1, 1, 50, 30, 30, so only the steps to 1 and to 50
            // rise and raise the event, which gives two updates.
            foreach (var progress in new[] {0.004, 0.01, 0.012, 0.5, 0.3, 0.304})
            {
                reader.Progress = progress;
            }

            Assert.Equal(2, updates);
        }
    }
}
