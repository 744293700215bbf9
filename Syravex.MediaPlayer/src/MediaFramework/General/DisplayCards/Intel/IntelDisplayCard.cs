namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Intel
{
    /// <summary>
    /// The Intel display cards of this machine (PCI vendor 0x8086), used up to
    /// Configuration.MaxGpuUsage_Intel percent.
    /// </summary>
    public class IntelDisplayCard : DisplayCard
    {
        public IntelDisplayCard()
            : base(0x8086, Configuration.MaxGpuUsage_Intel)
        {
        }
    }
}
