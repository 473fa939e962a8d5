/*
 * Checks ProteomeDiscovererReader.ReadExcelFile on sample workbooks, along with the ExcelTableRow
 * cell helpers and the legacy peak-list parser. Each hit comes from a peptide row under the
 * protein row above it. Its run name comes from the workbook's spectrum file, from the workbook
 * name once the user confirms it, or from matching spectra in a peak-list file. FixedAnswer gives
 * fixed answers to the run-name question, and PeakListFolder stands in for the peak-list dialog.
 * Layout errors throw InvalidOperationException with a fixed message, while a refused name or an
 * unopened peak list throws SkipFileException.
 */
using System;
using System.IO;
using System.Linq;
using ExcelTableReader;
using MsmsImportExport;
using Xunit;

namespace ProteomeDiscovererMsmsImportExport.Tests
{
    public class ProteomeDiscovererReaderTests
    {
        [Theory]
        [InlineData("Raw.xlsx")]
        [InlineData("Raw.xls")]
        public void ReadsOneHitPerPeptideRowWithItsProteinAndRunName(string workbook)
        {
            // The .xlsx and .xls forms of the workbook must give the same hits.
            var hits = ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data(workbook), new FixedAnswer(false), null).ToList();

            // The row with no charge is dropped, and the header row repeated under Q12345 is no hit.
            Assert.Equal(new[] {"AEFVEVTK", "ACDEFGHIKLMNPQR", "YLYEIAR"}, hits.Select(hit => hit.Peptide.Sequence));
            // Each peptide takes its accession from the nearest protein row above it.
            Assert.Equal(new[] {"P02769", "P02769", "Q12345"}, hits.Select(hit => hit.Protein.Accession));
            Assert.Equal("Serum albumin", hits[0].Protein.Description);
            Assert.Equal(69300, hits[0].Protein.Mass, 6);
            Assert.Equal(-1, hits[2].Protein.Mass);
            // Run names may contain dots, as other.run shows.
            Assert.Equal(new[] {"run1.1024.1024.2", "run1.2048.2048.3", "other.run.3000.3000.2"}, hits.Select(hit => hit.QueryTitle));
            // XCorr is taken before IonScore, and IonScore where XCorr is empty.
            Assert.Equal(new[] {2.5, 45.0, 1.9}, hits.Select(hit => hit.Score));
            Assert.Equal(921.483605, hits[0].Peptide.Mass, 6);
            Assert.Equal(1772.785383, hits[1].Peptide.Mass, 6);
            // The N-terminal acetyl is listed first, at position -1, ahead of the oxidation at
            // position 10.
            Assert.Equal(new[] {"Acetyl (N-Term)", "Oxidation (M)"}, hits[1].Peptide.Modifications.Select(modification => modification.Name));
            Assert.Equal(new[] {-1, 10}, hits[1].Peptide.Modifications.Select(modification => modification.Position));
            Assert.Empty(hits[0].Peptide.Modifications);
        }

        [Theory]
        [InlineData("NoAccession.xlsx", "The first row of the workbook has no Accession column.")]
        [InlineData("PeptideFirst.xlsx", "A peptide row comes before any protein row with an accession.")]
        public void LayoutErrorsFailWithTheirMessage(string workbook, string message)
        {
            // Both layouts fail even though the run name would be accepted.
            var error = Assert.Throws<InvalidOperationException>(
                () => ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data(workbook), new FixedAnswer(true), null));
            Assert.Equal(message, error.Message);
        }

        [Fact]
        public void CellsAreReadAsNumbersTextOrDefaults()
        {
            // The cells are text, whitespace, a number and null, so each reader path has a cell to
            // hit.
            var row = new ExcelTableRow(new object[] {"Sequence", " ", 2.0, null});
            var columns = row.ReadColumnHeaders();
            // The column is built by hand because a whitespace header is not registered, as the
            // next check shows.
            var blank = new ExcelTableColumn(" ", 1);

            Assert.Null(columns.Column(" "));
            Assert.Throws<InvalidOperationException>(() => columns.RequiredColumn("XCorr"));
            // A text cell read as a number throws a type error rather than returning a default.
            Assert.Throws<ExcelTableIncorrectValueTypeException>(() => row.ReadDouble(columns.Column("Sequence")));
            Assert.Throws<ExcelTableValueMissingException>(() => row.ReadRequiredString(blank));
            // A blank cell and a null column both give the supplied default.
            Assert.Equal(-1, row.ReadDouble(blank, -1));
            Assert.Equal(-1, row.ReadDouble(null, -1));
            // The numeric cell 2.0 reads as the text "2".
            Assert.Equal("2", row.ReadString(new ExcelTableColumn("Charge", 2)));
            Assert.False(row.IsEmpty());
            // A row counts as empty when every cell is null or whitespace.
            Assert.True(new ExcelTableRow(new object[] {null, " "}).IsEmpty());
        }

        [Fact]
        public void WithoutSpectrumFileTheConfirmedWorkbookNameIsTheRunName()
        {
            var yes = new FixedAnswer(true);
            var hits = ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data("NoSpectrumFile.xlsx"), yes, null);

            Assert.Equal(new[] {"NoSpectrumFile.1024.1024.2", "NoSpectrumFile.2048.2048.3", "NoSpectrumFile.3000.3000.2"},
                hits.Select(hit => hit.QueryTitle));
            // The workbook name is asked about once per workbook, not once per row.
            Assert.Equal(1, yes.Questions);
            Assert.Throws<SkipFileException>(
                () => ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data("NoSpectrumFile.xlsx"), new FixedAnswer(false), null));
        }

        [Fact]
        public void PeakListSpectraGiveTheRunNames()
        {
            // The opener returns paths into the data folder, where the peak-list files named by
            // the workbook lie.
            var hits = ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data("Mgf.xlsx"), new FixedAnswer(false),
                new PeakListFolder(TestFiles.Data(".").FullName));

            // The third peptide matches no spectrum and is dropped.
            Assert.Equal(new[] {"runA.100.100.2", "run.B.200.200.3"}, hits.Select(hit => hit.QueryTitle));
            // With a null folder the opener returns null, as if the user had cancelled, and the
            // workbook is skipped.
            Assert.Throws<SkipFileException>(
                () => ProteomeDiscovererReader.ReadExcelFile(TestFiles.Data("Mgf.xlsx"), new FixedAnswer(false), new PeakListFolder(null)));
        }

        [Fact]
        public void IncompletePeakListEntriesAreNotKept()
        {
            var fileName = Path.GetTempFileName();
            // The entry's mass, charge and scan match the lookup below, yet FileName still returns
            // null because the entry is not kept.
            File.WriteAllText(fileName, "BEGIN IONS\nTITLE=runC.5.5.2\nPEPMASS=400.5\nCHARGE=2+\nSCANS=5\nEND IONS\n");

            Assert.Null(LegacyMgfFile.Parse(fileName).FileName(400.5, 2, 5, TimeSpan.Zero));
            // A null file name gives a null parser rather than an exception.
            Assert.Null(LegacyMgfFile.Parse(null));
            File.Delete(fileName);
        }

        /// <summary>
        /// Finds every peak-list file in one folder; with no folder, it stands for a user who cancels.
        /// </summary>
        private class PeakListFolder : IAskForMgfFile
        {
            private readonly string folder;

            internal PeakListFolder(string folder)
            {
                this.folder = folder;
            }

            public string Open(string mgfFileName)
            {
                // A null folder gives a null path whatever the file name.
                return folder == null ? null : Path.Combine(folder, mgfFileName);
            }
        }
    }
}
