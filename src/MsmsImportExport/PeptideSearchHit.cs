namespace MsmsImportExport
{
    /// <summary>
    /// A peptide matched to a spectrum, which the query title names.
    /// </summary>
    public class PeptideSearchHit
    {
        private readonly ProteinInformation protein;
        private readonly PeptideInformation peptide;
        private readonly double score;
        private readonly string queryTitle;

        public PeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score, string queryTitle)
        {
            this.protein = protein;
            this.peptide = peptide;
            this.score = score;
            this.queryTitle = queryTitle;
        }

        public ProteinInformation Protein
        {
            get { return protein; }
        }

        public PeptideInformation Peptide
        {
            get { return peptide; }
        }

        public double Score
        {
            get { return score; }
        }

        public string QueryTitle
        {
            get { return queryTitle; }
        }
    }
}
