/*
 * Imports protein and peptide search results from Proteome Discoverer spreadsheets. An exported
 * entry point asks for one or more files, then reads them under a progress indicator, sharing one
 * run-name prompt across all files. Each spreadsheet is walked row by row: a row with an accession
 * starts a new protein, the row after the first one gives the peptide column titles, and the
 * remaining rows become peptide hits for the current protein. Reading stops early when
 * cancellation is requested, and row-level problems skip only that peptide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelTableReader;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public static class ProteomeDiscovererApi
    {
        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "Proteome Discoverer 1.3 (.xls;.xlsx)")]
        [ExportMetadata("Identifier", "ProteomeDiscovererXls")]
        [ExportMetadata("MsmsExportMethod", "MgfFileBuiltIn")]
        // ReSharper disable once UnusedMethodReturnValue.Global
        public static IEnumerable<IDictionary<string, object>> ImportExtensibilityFormatHits()
        {
            using (var openFileDialog = new OpenFileDialog
            {
                Filter = Properties.Resources.ProteomeDiscovererImportFilter,
                Multiselect = true,
                SupportMultiDottedExtensions = true,
                Title = Properties.Resources.ImportSearchResults
            })
            {
                // Cancelling the dialog returns null instead of an empty sequence.
                return openFileDialog.ShowDialog() != DialogResult.OK ? null : Import(openFileDialog.FileNames);
            }
        }

        private static IEnumerable<IDictionary<string, object>> Import(string[] files)
        {
            using (var progressIndicator = new ReaderProgress())
            {
                var invoker = new InvokeOnControlThread(progressIndicator);
                // One prompt instance serves every file, so a yes-to-all answer carries across
                // files; that choice is only offered when several files were picked.
                var askUser = new AskUserToVerifyRunName(invoker, files.Length > 1);
                // Each file gets its own reader and MGF opener, both routed through the progress
                // indicator's invoker.
                var reader = new MultiFileReader(
                    file => new ProteomeDiscoverReaderWithProgress(file, askUser, new MgfFileOpener(invoker)),
                    files);
                progressIndicator.Run(reader);
                return reader.Hits;
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Nonlinear.Tools.FxCop.Rules", "Nld1004:AvoidUninstantiatedClasses", Justification="It is instantiated")]
    public sealed class ProteomeDiscovererReader
    {
        public static IEnumerable<PeptideSearchHit> ReadExcelFile(FileSystemInfo excelFile, IAskUserToVerifyRunName verifyRunName,
            IAskForMgfFile mgfFilePathPrompter)
        {
            // Uses no progress recorder and a token that is never cancelled.
            return ReadExcelFile(excelFile, verifyRunName, mgfFilePathPrompter, null, new System.Threading.CancellationToken());
        }

        public static IEnumerable<PeptideSearchHit> ReadExcelFile(FileSystemInfo excelFile, IAskUserToVerifyRunName verifyRunName,
            IAskForMgfFile mgfFilePathPrompter, IRecordProgress progress, System.Threading.CancellationToken cancellationState)
        {
            using (var workbook = new ExcelReader(excelFile.FullName, 1, 32, r=>r.IsEmpty()))
            {
                var passThroughReader = new ProteomeDiscovererReader(workbook, verifyRunName, excelFile, workbook.RowCount);
                // The hits are fully collected into a list before the workbook is disposed at the
                // end of the using block.
                return passThroughReader.ReadHits(mgfFilePathPrompter, progress, cancellationState).ToList();
            }
        }

        private readonly int totalDataRowCount;
        private readonly IEnumerator<ExcelTableRow> reader;
        private readonly ExcelTableColumn accessionColumn;
        private readonly ExcelTableColumn massColumn;
        private readonly ExcelTableColumn descriptionColumn;
        private readonly ChooseRunFileName chooseFileRunName;

        public ProteomeDiscovererReader(IEnumerable<ExcelTableRow> rows, IAskUserToVerifyRunName verifyRunName, FileSystemInfo excelFileName, int totalRowCount)
        {
            // Excludes the header row from the progress denominator and keeps it at least 1: 101
            // rows give 100, an empty sheet gives 1 rather than zero.
            totalDataRowCount = Math.Max(1, totalRowCount - 1);
            chooseFileRunName = new ChooseRunFileName(verifyRunName, excelFileName);
            reader = rows.GetEnumerator();
            if (!reader.MoveNext())
            {
                throw new InvalidOperationException("File contains no data");
            }
            // The first row must hold the protein column titles; accession accepts either of two
            // titles, while mass and description are optional.
            var columns = reader.Current.ReadColumnHeaders();
            accessionColumn = columns.Column("Accession") ?? columns.Column("Accession #");
            massColumn = columns.Column("MW [kDa]");
            descriptionColumn = columns.Column("Description");
            if (accessionColumn == null)
            {
                throw new InvalidOperationException(Properties.Resources.AccessionColumnMissing);
            }
        }

        public ProteinInformation ReadProtein()
        {
            var accession = reader.Current.ReadString(accessionColumn);
            var mass = reader.Current.ReadDouble(massColumn, -1);
            var description = reader.Current.ReadString(descriptionColumn, string.Empty);
            // Mass is in kDa, so 52.3 becomes 52300; a missing or non-positive value becomes -1.
            var weight = mass > 0 ? mass * 1000 : -1;
            return new ProteinInformation(accession, description ?? string.Empty, weight);
        }

        public IEnumerable<PeptideSearchHit> ReadHits(IAskForMgfFile mgfFilePathPrompter, IRecordProgress progress, System.Threading.CancellationToken cancellationState)
        {
            try
            {
                var fileCache = new LegacyMgfFileCache(mgfFilePathPrompter);
                var hits = new List<PeptideSearchHit>();
                ProteinInformation protein = null;
                PeptideTableHeaders peptideColumns = null;
                int count = 0;
                // Cancellation is checked before each row; a cancelled read returns the hits
                // gathered so far.
                while (!cancellationState.IsCancellationRequested && reader.MoveNext())
                {
                    count++;
                    // If this is a protein header
                    if (!string.IsNullOrEmpty(reader.Current.ReadString(accessionColumn)))
                    {
                        protein = ReadProtein();
                        // Only the first protein row is followed by a consumed column-title row,
                        // and that extra row isn't counted for progress.
                        if (peptideColumns == null && reader.MoveNext())
                        {
                            peptideColumns = new PeptideTableHeaders(reader.Current, chooseFileRunName, fileCache);
                        }
                    }
                    else if (protein != null && peptideColumns != null)
                    {
                        try
                        {
                            // Protein blocks may repeat the peptide title row, recognised by
                            // "Sequence" in the sequence column and ignored; a
                            // SkippedPeptideException leaves a data row out and reading continues.
                            if (!CurrentRowIsAnotherPeptideHeaderRow(peptideColumns))
                            {
                                hits.Add(peptideColumns.ReadPeptideLine(protein, reader.Current));
                            }
                        }
                        catch (SkippedPeptideException)
                        {
                        }
                    }
                    else
                    {
                        // A non-protein row before any protein, or before peptide titles were
                        // read, makes the file invalid.
                        throw new InvalidOperationException(Properties.Resources.NoAccessionValueFound);
                    }
                    if (progress != null)
                    {
                        // Row 50 of 100 data rows reports 0.5; the cap at 1.0 covers row counts
                        // beyond the estimate.
                        progress.Progress = Math.Min(1.0, (double) count/totalDataRowCount);
                    }
                }
                return hits;
            }
            catch (ExcelTableIncorrectValueTypeException exception)
            {
                // A cell of the wrong type rethrows as InvalidOperationException, keeping the
                // original as inner exception.
                throw new InvalidOperationException(exception.Message, exception);
            }
        }

        private bool CurrentRowIsAnotherPeptideHeaderRow(PeptideTableHeaders peptideColumns)
        {
            var seqValue = reader.Current.Read<object>(peptideColumns.SequenceColumn);
            // Exact, case-sensitive match, so "sequence" in that column is read as a peptide.
            return seqValue != null && seqValue.ToString() == "Sequence";
        }
    }
}
