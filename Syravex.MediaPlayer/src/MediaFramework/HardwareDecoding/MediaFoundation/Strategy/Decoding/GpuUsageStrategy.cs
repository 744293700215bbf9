/*
 * Decides whether one stream is decoded on the GPU, based on which display card drives the
 * stream's screen. Execute searches the shared DisplayDeviceTable list, which the table fills in
 * Nvidia, AMD, Intel order, for the first card whose GetIndex reports the screen. It then asks
 * that card whether it has resources for this activity. DecodingType becomes Gpu only when the
 * card says yes; a missing card, a missing index or a no leaves it at the default.
 */
namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoding
{
    using Diagnostics;
    using General.DisplayCards;
    using Manager;

    /// <summary>
    /// GpuUsageStrategy to decide if a specific stream should be decoded by GPU or CPU. 
    /// </summary>
    public class GpuUsageStrategy : IDecodingStrategy
    {
        private readonly DisplayDeviceTable m_displayDeviceTable;

        /// <summary>
        /// GpuUsageStrategy
        /// </summary>
        public GpuUsageStrategy()
        {
            m_displayDeviceTable = DisplayDeviceTable.Instance();

            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// Strategy Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Runtime ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public DecodingOutputInfo Execute(DecodingActivityInfo info)
        {
            DecodingOutputInfo result = new DecodingOutputInfo{Id = info.Id};

            var displayName = info.ScreenDisplayName;
            // The strategy Id set by the manager is passed with the screen name to each card's
            // GetIndex, and -1 means that card does not drive the screen.
            var card = m_displayDeviceTable.DisplayCards.Find(description => description.GetIndex(Id, displayName) != -1);
            if (card == null)
            {
                EtwLogger.EtwInfo(25, 25102, Id, ContextId,
                    $"cannot find display card interface. Decoding type={result.DecodingType}, Display[{Id}]-[{displayName}]");
                return result;
            }

            // GetIndex is called a second time to get the index; if it now returns -1, the default
            // type is returned.
            var decodingCardIndex = card.GetIndex(Id, displayName); 
            if (decodingCardIndex == -1)
            {
                EtwLogger.EtwInfo(25, 25107, Id, ContextId,
                    $"cannot find display index. Decoding type={result.DecodingType}, Display[{Id}]-[{displayName}]");
                return result;
            }

            if (card.HasAvaliableResources(Id, decodingCardIndex, info))
            {
                result.DecodingType = DecodingType.Gpu;
            }
            
            EtwLogger.EtwInfo(25, 25108, Id, ContextId,
                $"Decoding type={result.DecodingType}, screen={info.ScreenDisplayName}, display card[{decodingCardIndex}]={card.Name(Id, decodingCardIndex)}");
            return result;
        }
    }
}
