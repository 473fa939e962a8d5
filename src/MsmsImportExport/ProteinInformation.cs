namespace MsmsImportExport
{
    public class ProteinInformation
    {
        private readonly string accession;
        private readonly string description;
        private readonly double mass;

        /// <summary>
        /// The mass is in Da; -1 marks an unknown mass.
        /// </summary>
        public ProteinInformation(string accession, string description, double mass)
        {
            this.accession = accession;
            this.description = description;
            this.mass = mass;
        }

        public string Accession
        {
            get { return accession; }
        }

        public string Description
        {
            get { return description; }
        }

        public double Mass
        {
            get { return mass; }
        }
    }
}
