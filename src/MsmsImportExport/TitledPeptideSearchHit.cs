namespace MsmsImportExport
{
    /// <summary>
    /// A hit whose query title is made from the run name, scan number and charge in the Sequest
    /// convention.
    /// </summary>
    public class TitledPeptideSearchHit : PeptideSearchHit
    {
        public TitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score,
            string runName, int charge, int scanNumber)
            : base(protein, peptide, score, SequestConventionQueryTitle.From(runName, scanNumber, charge))
        {
        }
    }
}
