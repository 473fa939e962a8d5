using System.Collections.Generic;
using System.Linq;

namespace MsmsImportExport
{
    public class PeptideInformation
    {
        private readonly string sequence;
        private readonly IList<PeptideModification> modifications;
        private readonly double mass;

        public PeptideInformation(string sequence, double mass)
            : this(sequence, Enumerable.Empty<PeptideModification>(), mass)
        {
        }

        /// <summary>
        /// The modifications are read here at once, so an error in them is raised by this constructor.
        /// </summary>
        public PeptideInformation(string sequence, IEnumerable<PeptideModification> modifications, double mass)
        {
            this.sequence = sequence;
            this.modifications = modifications.ToList();
            this.mass = mass;
        }

        public string Sequence
        {
            get { return sequence; }
        }

        public IList<PeptideModification> Modifications
        {
            get { return modifications; }
        }

        public double Mass
        {
            get { return mass; }
        }

        /// <summary>
        /// The position of a modification of the N-terminus, just before the first residue (index 0).
        /// </summary>
        public int NTerminal
        {
            get { return -1; }
        }

        /// <summary>
        /// The position of a modification of the C-terminus, just after the last residue.
        /// </summary>
        public int CTerminal
        {
            get { return sequence.Length; }
        }
    }
}
