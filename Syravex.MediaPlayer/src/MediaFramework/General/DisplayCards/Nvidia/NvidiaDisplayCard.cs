namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Nvidia
{
    /// <summary>
    /// The NVIDIA display cards of this machine (PCI vendor 0x10DE), used up to
    /// Configuration.MaxGpuUsage_Nvidia percent.
    /// </summary>
    public class NvidiaDisplayCard : DisplayCard
    {
        public NvidiaDisplayCard()
            : base(0x10DE, Configuration.MaxGpuUsage_Nvidia)
        {
        }
    }
}
