using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// One write speed a drive offers for its medium.
    /// </summary>
    public class SpeedDescriptor
    {
        /// <summary>
        /// Transfer rate in KB per second.
        /// </summary>
        public int TransferRateKB { get; private set; }

        internal SpeedDescriptor(int transferRateKB)
        {
            TransferRateKB = transferRateKB;
        }
    }
}
