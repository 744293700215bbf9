/*
 * Declares a single operation that writes a recorder's whole configuration in one call.
 */
using System.Resources;

using Syravex.Video.Data;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface IRecorderGroupManager
    {
        /// <summary>
        /// Each setting is a separate positional argument, so a caller must supply all nineteen,
        /// unchanged values included.
        /// </summary>
        void SetRecorderData(
            int compID, string compName, string description, string ipAddr,
            bool oosflg, bool useGlobalSettings, bool applyMin, bool applyMax,
            bool eventPriority, bool doVideoLoss, int minHours, int maxHours,
            bool allowFailover, PropertyBag bag, bool resetComserver,
            int defaultFreeSpaceToLeave, bool enableGrooming, int groomingBehavior, string locationName
            );
    }
}
