/*
 * Declares per-camera PTZ pattern management: listing patterns and fetching them by name or
 * number, creating, adding, updating and deleting them, running and stopping them, and recording a
 * pattern between StartRecordingPattern and StopRecordingPattern. Every method takes the
 * IReviewCamera it acts on, and supported features are reported as ReviewPtzPatternsCapabilities.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzPatternsService
    {
        void AddPattern(IReviewCamera camera, IReviewPattern pattern);

        void DeletePattern(IReviewCamera camera, IReviewPattern pattern);

        IList<IReviewPattern> GetAllPatterns(IReviewCamera camera);

        /// <summary>
        /// Reports the number of supported patterns as an int, alongside the number-based calls
        /// GetPatternByNumber, NewPattern and RunPatternByNumber.
        /// </summary>
        int GetNumberOfSupportedPatterns(IReviewCamera camera);

        IReviewPattern GetPatternByName(IReviewCamera camera, string patternName);

        IReviewPattern GetPatternByNumber(IReviewCamera camera, int patternNumber);

        ReviewPtzPatternsCapabilities GetSupportedCapabilities(IReviewCamera camera);

        IReviewPattern GetRecordingPattern(IReviewCamera camera);

        bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzPatternsCapabilities capabilities);

        IReviewPattern NewPattern(IReviewCamera camera, int patternNumber);

        void RunPattern(IReviewCamera camera, IReviewPattern pattern);

        void RunPatternByNumber(IReviewCamera camera, int patternNumber);

        void StartRecordingPattern(IReviewCamera camera, IReviewPattern pattern);

        void StopPattern(IReviewCamera camera);

        void StopRecordingPattern(IReviewCamera camera, IReviewPattern pattern);

        void UpdatePattern(IReviewCamera camera, IReviewPattern pattern);
    }
}
