namespace MsmsImportExport
{
    public class PeptideModification
    {
        private readonly string name;
        private readonly int position;

        /// <summary>
        /// The position is a zero-based residue index, or the peptide's NTerminal or CTerminal.
        /// </summary>
        public PeptideModification(string name, int position)
        {
            this.name = name;
            this.position = position;
        }

        public string Name
        {
            get { return name; }
        }

        public int Position
        {
            get { return position; }
        }
    }
}
