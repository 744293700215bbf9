using System;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// How a process manager runs one of its processes (services), found by the process's name.
    /// </summary>
    [Serializable]
    public class ProcessConfiguration
    {
        /// <summary>The process's name.</summary>
        public string Name { get; set; }
    }
}
