using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ProteomeDiscovererMsmsImportExport
{
    /// <summary>
    /// The spectra of a peak-list (.mgf) file whose titles follow the Sequest convention
    /// "run.scan.scan.charge". Only complete entries are kept.
    /// </summary>
    public class LegacyMgfFile
    {
        private readonly IList<LegacyMgfEntry> entries;

        private LegacyMgfFile(IList<LegacyMgfEntry> entries)
        {
            this.entries = entries;
        }

        /// <summary>
        /// This returns null for a null file name.
        /// </summary>
        public static LegacyMgfFile Parse(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }
            var entries = new List<LegacyMgfEntry>();
            var entry = new LegacyMgfEntry();
            foreach (var line in File.ReadLines(fileName).Select(line => line.Trim()))
            {
                if (line == "BEGIN IONS")
                {
                    entry = new LegacyMgfEntry();
                }
                else if (line == "END IONS" && entry.IsComplete)
                {
                    entries.Add(entry);
                }
                else
                {
                    ReadParameter(ref entry, line);
                }
            }
            return new LegacyMgfFile(entries);
        }

        /// <summary>
        /// The run name of the first entry that matches; null when none does, as the default entry has
        /// no run name.
        /// </summary>
        public string FileName(double mz, int charge, int scanNumber, TimeSpan retentionTime)
        {
            return entries.FirstOrDefault(entry => entry.Matches(mz, charge, scanNumber, retentionTime)).RunName;
        }

        /// <summary>
        /// PEPMASS may give the intensity after the m/z, and CHARGE is written as "2+". Lines without
        /// "=", such as the peaks, are passed over.
        /// </summary>
        private static void ReadParameter(ref LegacyMgfEntry entry, string line)
        {
            var separator = line.IndexOf('=');
            var value = line.Substring(separator + 1).Trim();
            switch (separator < 0 ? null : line.Substring(0, separator))
            {
                case "TITLE":
                    entry.RunName = RunName(value);
                    break;
                case "PEPMASS":
                    entry.Mz = double.Parse(value.Split(' ', '\t')[0], CultureInfo.InvariantCulture);
                    break;
                case "CHARGE":
                    entry.Charge = int.Parse(value.TrimEnd('+'), CultureInfo.InvariantCulture);
                    break;
                case "SCANS":
                    entry.ScanNumber = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "RTINSECONDS":
                    entry.RetentionTime = TimeSpan.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        /// <summary>
        /// The title less its last three dot-separated fields; null when it has no more than three.
        /// </summary>
        private static string RunName(string title)
        {
            var fields = title.Split('.');
            return fields.Length > 3 ? string.Join(".", fields, 0, fields.Length - 3) : null;
        }
    }
}
