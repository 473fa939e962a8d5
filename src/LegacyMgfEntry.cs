/*
 * Holds one spectrum's run name, m/z, charge, scan number and retention time, and tests whether
 * another spectrum's values match it within tolerances.
 */
using System;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public struct LegacyMgfEntry
    {
        public bool IsComplete
        {
            get
            {
                return RunName != null && ScanNumber != 0 && Charge != 0 && Mz != 0.0 && RetentionTime != default(TimeSpan);
            }
        }

        public bool Matches(double mz, int charge, int scanNumber, TimeSpan retentionTime)
        {
            // Charge and scan must be equal and m/z within 0.0001; then retention times must
            // differ by under one second, so 10 minutes against 600.5 seconds matches.
            if (Charge == charge && ScanNumber == scanNumber && Math.Abs(mz - Mz) < 0.0001)
            {
                return Math.Abs(retentionTime.TotalSeconds - RetentionTime.TotalSeconds) < 1;
            }
            return false;
        }

        public string SequestConventionTitle
        {
            get { return SequestConventionQueryTitle.From(RunName, ScanNumber, Charge); }
        }

        public string RunName { get; set; }
        public double Mz { get; set; }
        public int Charge { get; set; }
        public int ScanNumber { get; set; }
        public TimeSpan RetentionTime { get; set; }
    }
}
