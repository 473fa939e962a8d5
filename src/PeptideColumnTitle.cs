using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    /// <summary>
    /// The titles of the peptide table's columns in a Proteome Discoverer 1.3 export.
    /// </summary>
    internal enum PeptideColumnTitle
    {
        [StringValue("Sequence")] Sequence,
        [StringValue("XCorr")] XCorr,
        [StringValue("IonScore")] IonScore,
        [StringValue("Charge")] Charge,
        [StringValue("MH+ [Da]")] MassPlusHydrogen,
        [StringValue("m/z [Da]")] MassOverCharge,
        [StringValue("ΔM [ppm]")] DeltaMassPartsPerMillion,
        [StringValue("RT [min]")] RetentionTime,
        [StringValue("Modifications")] Modifications,
        [StringValue("First Scan")] FirstScan,
        [StringValue("Spectrum File")] SpectrumFile
    }
}
