namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Diagnostics;
    using HardwareDecoding.MediaFoundation.Manager;

    /// <summary>
    /// The display cards (adapters) of one vendor on this machine, as the kernel's DRM devices
    /// show them (/sys/class/drm): the vendors' own libraries that report them on Windows are not
    /// on this machine. A card drives the displays connected to it; its usage is what the driver
    /// reports, and a card whose driver reports none has no room known for decoding.
    /// </summary>
    public abstract class DisplayCard : IDisplayCard
    {
        private const string c_drmRoot = "/sys/class/drm";

        private readonly int m_vendorId;
        private readonly List<Adapter> m_adapters = new List<Adapter>();

        /// <summary>
        /// Cards of the PCI vendor given, with the usage limit given (percent).
        /// </summary>
        protected DisplayCard(int vendorId, int maxAllowedPercentage)
        {
            m_vendorId = vendorId;
            MaxAllowedPercentage = maxAllowedPercentage;
            Scores = new Dictionary<int, float>();
            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// Number of cards found by Init.
        /// </summary>
        public int Count
        {
            get { return m_adapters.Count; }
        }

        public Dictionary<int, float> Scores { get; }

        public int MaxAllowedPercentage { get; set; }

        /// <summary>
        /// Finds the vendor's cards and the displays connected to each.
        /// </summary>
        public void Init()
        {
            m_adapters.Clear();
            try
            {
                if (!Directory.Exists(c_drmRoot))
                    return;
                foreach (string card in Directory.GetDirectories(c_drmRoot, "card*"))
                {
                    string name = Path.GetFileName(card);
                    if (name.IndexOf('-') >= 0 || ReadHex(Path.Combine(card, "device", "vendor")) != m_vendorId)
                        continue;
                    Adapter adapter = new Adapter
                    {
                        Path = Path.Combine(card, "device"),
                        Name = name + " " + ReadText(Path.Combine(card, "device", "device")),
                    };
                    foreach (string connector in Directory.GetDirectories(c_drmRoot, name + "-*"))
                        if (ReadText(Path.Combine(connector, "status")) == "connected")
                            adapter.Displays.Add(Path.GetFileName(connector));
                    m_adapters.Add(adapter);
                }
            }
            catch (Exception e)
            {
                EtwLogger.EtwWarning(25, 25610, -1, ContextId, "Display cards could not be read: " + e.Message);
            }
        }

        public string Name(int id, int index)
        {
            return IsValid(index) ? m_adapters[index].Name : string.Empty;
        }

        /// <summary>
        /// The card that drives the display named (a connector such as card0-HDMI-A-1); -1 when
        /// none of the vendor's cards does.
        /// </summary>
        public int GetIndex(int id, string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
                return -1;
            return m_adapters.FindIndex(a => a.Displays.Contains(displayName));
        }

        public bool HasAvaliableResources(int id, int index, DecodingActivityInfo info)
        {
            return HasAvaliableResources(id, index, MaxAllowedPercentage);
        }

        public bool HasAvaliableResources(int id, int index)
        {
            return HasAvaliableResources(id, index, MaxAllowedPercentage);
        }

        /// <summary>
        /// Whether the card is used less than the limit given (percent).
        /// </summary>
        public bool HasAvaliableResources(int id, int index, int maxAllowedPercantage)
        {
            int usage = GetUsage(id, index);
            return usage >= 0 && usage < maxAllowedPercantage;
        }

        /// <summary>
        /// How busy the card is (percent); -1 when its driver does not tell.
        /// </summary>
        public int GetUsage(int id, int index)
        {
            if (!IsValid(index))
                return -1;
            string text = ReadText(Path.Combine(m_adapters[index].Path, "gpu_busy_percent"));
            int usage;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out usage) ? usage : -1;
        }

        /// <summary>
        /// The room the card has (100 less its usage), kept in Scores under the id; -1 when its
        /// usage is not known.
        /// </summary>
        public float GetScore(int id, int index)
        {
            int usage = GetUsage(id, index);
            float score = usage < 0 ? -1 : 100 - usage;
            Scores[id] = score;
            return score;
        }

        /// <summary>
        /// How much of the card's memory is used (percent); -1 when its driver does not tell.
        /// </summary>
        public float GetMemoryUsed(int id, int index)
        {
            if (!IsValid(index))
                return -1;
            long used = ReadLong(Path.Combine(m_adapters[index].Path, "mem_info_vram_used"));
            long total = ReadLong(Path.Combine(m_adapters[index].Path, "mem_info_vram_total"));
            return used < 0 || total <= 0 ? -1 : (float)(used * 100.0 / total);
        }

        private bool IsValid(int index)
        {
            return index >= 0 && index < m_adapters.Count;
        }

        private static string ReadText(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return string.Empty;
            }
        }

        private static int ReadHex(string path)
        {
            string text = ReadText(path);
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            int value;
            return int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        private static long ReadLong(string path)
        {
            long value;
            return long.TryParse(ReadText(path), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        /// <summary>
        /// One card: its device folder, its name and the displays connected to it.
        /// </summary>
        private sealed class Adapter
        {
            public string Path;
            public string Name;
            public readonly List<string> Displays = new List<string>();
        }
    }
}
