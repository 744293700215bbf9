/*
 * Builds one shared list of the display-card vendor objects that actually report cards, which
 * decoding code searches to map a screen to a card. The first Instance() call runs the private
 * constructor, which takes a fresh ContextId for logging and probes Nvidia, then AMD, then Intel.
 * Each probe creates the vendor object, calls Init(), and appends it to DisplayCards only when its
 * Count is above zero, logging either way. Later calls return the same table, so the probe runs
 * once and the list order decides which card a search finds first.
 */
namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards
{
    using System.Collections.Generic;
    using Nvidia;
    using Amd;
    using Intel;
    using Diagnostics;

    /// <summary>
    /// DisplayDeviceTable
    /// </summary>
    public class DisplayDeviceTable
    {
        private NvidiaDisplayCard m_nvidia;
        private AmdDisplayCard m_amd;
        private IntelDisplayCard m_intel;
        static private DisplayDeviceTable s_table;
        public static bool MFSupportAMD_GPU { get; set; }

        /// <summary>
        /// ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// Creates the table through the null-coalescing assignment on the first call; every later
        /// call returns that same object without probing hardware again.
        /// </summary>
        static public DisplayDeviceTable Instance()
        {
            return s_table ?? (s_table = new DisplayDeviceTable());
        }

        /// <summary>
        /// DisplayDeviceTable
        /// </summary>
        private DisplayDeviceTable()
        {
            ContextId = ContextIdGenerator.New;
            // The list must exist before the Add calls below, because each of them appends to it.
            DisplayCards = new List<IDisplayCard>();
            AddNvidia();
            AddAmd();
            AddIntel();
        }

        /// <summary>
        /// DisplayCards
        /// </summary>
        public List<IDisplayCard> DisplayCards { get; set; }

        /// <summary>
        /// AddNvidia
        /// </summary>
        private void AddNvidia()
        {
            m_nvidia = new NvidiaDisplayCard();
            m_nvidia.Init();
            // A vendor whose Count is zero or negative is left out of DisplayCards, but its field
            // still holds the initialized object.
            if (m_nvidia.Count <= 0)
            {
                EtwLogger.EtwInfo(25, 25602, -1, ContextId,
                    "Nvidia cards Not Found");
                return;
            }

            DisplayCards.Add(m_nvidia);

            EtwLogger.EtwInfo(25, 25603, -1, ContextId,
                $"Adding Nvidia cards. Count: {m_nvidia.Count}");
        }

        /// <summary>
        /// AddAmd
        /// </summary>
        private void AddAmd()
        {
            m_amd = new AmdDisplayCard();
            m_amd.Init();
            if (m_amd.Count <= 0)
            {
                EtwLogger.EtwInfo(25, 25604, -1, ContextId,
                    "Amd cards Not Found");
                return;
            }

            DisplayCards.Add(m_amd);

            EtwLogger.EtwInfo(25, 25605, -1, ContextId,
                $"Adding Amd cards. Count: {m_amd.Count}");
        }

        /// <summary>
        /// AddIntel
        /// </summary>
        private void AddIntel()
        {
            m_intel = new IntelDisplayCard();
            m_intel.Init();
            if (m_intel.Count <= 0)
            {
                EtwLogger.EtwInfo(25, 25600, -1,ContextId,
                    "Intel cards Not Found");
                return;
            }

            DisplayCards.Add(m_intel);

            EtwLogger.EtwInfo(25, 25601, -1, ContextId,
                $"Adding Intel cards. Count: {m_intel.Count}");
        }
    }
}
