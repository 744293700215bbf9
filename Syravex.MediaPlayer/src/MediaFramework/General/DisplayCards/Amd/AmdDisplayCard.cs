namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Amd
{
    /// <summary>
    /// The AMD display cards of this machine (PCI vendor 0x1002), used up to
    /// Configuration.MaxGpuUsage_AMD percent.
    /// </summary>
    public class AmdDisplayCard : DisplayCard
    {
        public AmdDisplayCard()
            : base(0x1002, Configuration.MaxGpuUsage_AMD)
        {
        }
    }
}
