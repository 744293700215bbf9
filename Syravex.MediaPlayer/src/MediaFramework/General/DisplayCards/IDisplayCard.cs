/*
 * Contract for querying display card adapters, each addressed by an id and index pair, for name,
 * usage, memory, score, and whether resources are free for a decoding activity.
 */
using System.Collections.Generic;

using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards
{
    public interface IDisplayCard
    {
        void Init();
        Dictionary<int,float> Scores { get; }
        string Name(int id, int index);
        /// <summary>
        /// Reverse of Name: finds the index of a display name under the given id.
        /// </summary>
        int GetIndex(int id, string displayName);
        bool HasAvaliableResources(int id, int index, DecodingActivityInfo info);
        bool HasAvaliableResources(int id, int index);
        bool HasAvaliableResources(int id, int index, int maxAllowedPercantage);
        int GetUsage(int id, int index);
        float GetScore(int id, int index);
        float GetMemoryUsed(int id, int index);
        int MaxAllowedPercentage { get; set; }
    }
}
