namespace MsmsImportExport
{
    public class MassCharge
    {
        private const double ProtonMass = 1.007276;
        private readonly double mz;
        private readonly int charge;

        public MassCharge(double mz, int charge)
        {
            this.mz = mz;
            this.charge = charge;
        }

        /// <summary>
        /// MH+ is the neutral mass plus one proton.
        /// </summary>
        public static MassCharge FromMHPlus(double mhPlus, int charge)
        {
            return new MassCharge((mhPlus - ProtonMass) / charge + ProtonMass, charge);
        }

        public double MZ
        {
            get { return mz; }
        }

        /// <summary>
        /// The neutral mass, (m/z - proton mass) * charge.
        /// </summary>
        public double MolecularMass
        {
            get { return (mz - ProtonMass) * charge; }
        }
    }
}
