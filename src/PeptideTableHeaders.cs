/*
 * Locates the peptide columns in a header row once, then turns each peptide row into a search hit
 * tied to its protein. The constructor resolves required and optional columns and, when the table
 * has no spectrum file column, gets the user to confirm a run name taken from the spreadsheet
 * name; a refusal skips the whole file. ReadPeptideLine reads sequence, score, charge, m/z, mass,
 * scan and modifications, then resolves the run, either from the spectrum file name or by matching
 * the spectrum inside a cached MGF file. Row-level problems become SkippedPeptideException so only
 * that peptide is dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ExcelTableReader;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    internal class PeptideTableHeaders
    {
        private readonly List<ExcelTableColumn> scoreColumns = new List<ExcelTableColumn>();
        private readonly ExcelTableColumn sequenceColumn;
        private readonly ExcelTableColumn chargeColumn;
        private readonly ExcelTableColumn mzColumn;
        private readonly ExcelTableColumn mhPlusColumn;
        private readonly ExcelTableColumn deltaMassColumn;
        private readonly ExcelTableColumn runNameColumn;
        private readonly ExcelTableColumn rtColumn;
        private readonly ExcelTableColumn modificationColumn;
        private readonly ExcelTableColumn firstScanColumn;
        private readonly ChooseRunFileName chooseRunName;
        private readonly LegacyMgfFileCache mgfFileCache;

        public PeptideTableHeaders(ExcelTableRow headerRow, ChooseRunFileName chooseRunName, LegacyMgfFileCache mgfFileCache)
        {
            // Header names are matched against the string value of every PeptideColumnTitle
            // member.
            var columns = headerRow.ReadColumnHeaders(from e in AllValues<PeptideColumnTitle>() select e.StringValue());
            this.mgfFileCache = mgfFileCache;
            this.chooseRunName = chooseRunName;
            sequenceColumn = columns.RequiredColumn(PeptideColumnTitle.Sequence.StringValue());
            // Order matters: ReadScore tries XCorr before IonScore, and at least one of the two
            // must exist.
            AddScoreColumn(columns, PeptideColumnTitle.XCorr);
            AddScoreColumn(columns, PeptideColumnTitle.IonScore);
            if (scoreColumns.Count == 0)
            {
                throw new InvalidOperationException("No peptide score column found");
            }
            chargeColumn = columns.RequiredColumn(PeptideColumnTitle.Charge.StringValue());
            mhPlusColumn = columns.Column(PeptideColumnTitle.MassPlusHydrogen.StringValue());
            mzColumn = columns.Column(PeptideColumnTitle.MassOverCharge.StringValue());
            deltaMassColumn = columns.Column(PeptideColumnTitle.DeltaMassPartsPerMillion.StringValue());
            rtColumn = columns.Column(PeptideColumnTitle.RetentionTime.StringValue());
            modificationColumn = columns.RequiredColumn(PeptideColumnTitle.Modifications.StringValue());
            firstScanColumn = columns.RequiredColumn(PeptideColumnTitle.FirstScan.StringValue());
            runNameColumn = columns.Column(PeptideColumnTitle.SpectrumFile.StringValue());
            // Only asked when run names can't be read per row; SkipFileException then abandons
            // this spreadsheet.
            if (runNameColumn == null && !chooseRunName.AskUserIfDefaultIsCorrect())
            {
                throw new SkipFileException();
            }
        }

        private void AddScoreColumn(ExcelTableColumns columns, PeptideColumnTitle title)
        {
            var scoreColumn = columns.Column(title.StringValue());
            if (scoreColumn != null)
            {
                scoreColumns.Add(scoreColumn);
            }
        }

        public ExcelTableColumn SequenceColumn
        {
            get { return sequenceColumn; }
        }

        public PeptideSearchHit ReadPeptideLine(ProteinInformation protein, ExcelTableRow row)
        {
            try
            {
                var peptideString = row.ReadRequiredString(sequenceColumn).ToUpper(CultureInfo.InvariantCulture);
                var score = ReadScore(row);
                // Charge is read as a number and truncated, so 2.0 becomes 2.
                var charge = (int) row.ReadRequiredDouble(chargeColumn);
                var mz = ReadMz(row, charge);
                var mass = ReadPeptideMass(row, mz, charge);
                var scanNumber = (int) row.ReadRequiredDouble(firstScanColumn);
                var modifications = ReadModifications(row, new PeptideInformation(peptideString, mass));
                var runName = RunName(row, mz, charge, scanNumber);
                if (runName == null)
                {
                    // A null run name drops only this peptide, not the file.
                    throw new SkippedPeptideException("Cannot identify correct run");
                }
                return new TitledPeptideSearchHit(
                    protein,
                    new PeptideInformation(peptideString, modifications, mass),
                    score,
                    runName,
                    charge,
                    scanNumber);
            }
            catch (ExcelTableValueMissingException exception)
            {
                // A missing cell drops just this row, since the caller swallows
                // SkippedPeptideException.
                throw new SkippedPeptideException(exception.Message, exception);
            }
        }

        private double ReadScore(ExcelTableRow row)
        {
            // Returns the first score column with a value in this row, so an XCorr cell wins over
            // an Ion Score cell; if every score cell is empty the missing-value exception drops
            // the row.
            foreach (var scoreColumn in scoreColumns)
            {
                try
                {
                    return row.ReadDouble(scoreColumn);
                }
                catch (ExcelTableValueMissingException)
                {
                }
            }
            throw new ExcelTableValueMissingException();
        }

        private string RunName(ExcelTableRow row, double mz, int charge, int scanNumber)
        {
            return runNameColumn == null ? chooseRunName.DefaultRunName : ReadRunName(row, mz, charge, scanNumber);
        }

        private string ReadRunName(ExcelTableRow row, double mz, int charge, int scanNumber)
        {
            var fileName = row.ReadRequiredString(runNameColumn);
            var extension = Path.GetExtension(fileName);
            // MGF-named rows are resolved through the MGF file only when a retention time column
            // exists; otherwise the name falls through to the checks below.
            if (StringComparer.OrdinalIgnoreCase.Equals(extension, ".mgf") && rtColumn != null)
            {
                var rt = row.ReadRequiredDouble(rtColumn);
                var mgfFile = mgfFileCache.File(fileName);
                if (mgfFile == null)
                {
                    throw SkipFileException.CreateMissingMgfException();
                }
                // Retention time in the sheet is in minutes, so 12.5 becomes 750 seconds; the MGF
                // file is asked for the name matching this spectrum's m/z, charge, scan and time.
                return mgfFile.FileName(mz, charge, scanNumber, TimeSpan.FromMinutes(rt));
            }
            if (StringComparer.OrdinalIgnoreCase.Equals(extension, ".raw"))
            {
                // RAW names lose their extension, so "Sample01.raw" becomes "Sample01"; other
                // names are returned as written.
                fileName = Path.GetFileNameWithoutExtension(fileName);
            }
            return fileName;
        }

        private double ReadMz(ExcelTableRow row, int charge)
        {
            var mz = row.ReadDouble(mzColumn, double.NaN);
            var mPlusHydrogen = row.ReadDouble(mhPlusColumn, double.NaN);
            // m/z comes from its own column, else is derived from MH+ and the charge; with neither
            // the result stays NaN.
            if (double.IsNaN(mz) && !double.IsNaN(mPlusHydrogen))
            {
                mz = MassCharge.FromMHPlus(mPlusHydrogen, charge).MZ;
            }
            return mz;
        }

        private double ReadPeptideMass(ExcelTableRow row, double mz, int charge)
        {
            var deltaMass = row.ReadDouble(deltaMassColumn, double.NaN);
            if (!double.IsNaN(mz) && !double.IsNaN(deltaMass))
            {
                return CalculatedMass(new MassCharge(mz, charge), deltaMass);
            }
            // -1 stands for an unknown mass whenever m/z or the ppm error is missing.
            return -1;
        }

        private IEnumerable<PeptideModification> ReadModifications(ExcelTableRow row, PeptideInformation unmodified)
        {
            // Tokens are space-separated and empty pieces from repeated spaces are dropped;
            // parsing is deferred until the returned sequence is enumerated.
            var mods = row.ReadString(modificationColumn, string.Empty).Split(' ');
            foreach (var mod in mods.Where(s => s.Length > 0))
            {
                yield return ModificationParser.Parse(mod, unmodified);
            }
        }

        private static double CalculatedMass(MassCharge mass, double deltaMass)
        {
            // Removes the ppm error from the observed mass: 1000.01 with a delta of 10 ppm gives
            // 1000.01 / 1.00001 = 1000.0.
            return mass.MolecularMass/(1 + deltaMass/1e6);
        }

        private static IEnumerable<TEnum> AllValues<TEnum>()
        {
            return Enum.GetValues(typeof (TEnum)).Cast<TEnum>();
        }
    }
}
