/*
 * Exposes camera PTZ pattern operations (create, save, update, delete, list, look up, run, stop
 * and record) to the review side. Review-side pattern objects are converted to the pattern
 * manager's IPattern type and back through PatternEntityTranslator. Every public method except
 * GetRecordingPattern first resolves the camera's pattern manager through GetPatternManager, which
 * takes the Patterns member of the camera's PTZ manager. Add, delete, update and start/stop
 * recording publish a global event topic after the manager call succeeds, and start/stop recording
 * also write the shared PtzState entry that GetRecordingPattern reads. GetRecordingPattern has no
 * handler and GetPatternByName returns null on failure; every other method logs any exception at
 * Error level and rethrows it.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Ptz.Translators;

namespace Syravex.Video.Modules.Ptz.Services
{
    /// <summary>
    /// Declares no fields of its own; the per-camera recording state in PtzState and the WorkItem
    /// used to publish events are inherited.
    /// </summary>
    public class PtzPatternsService : PtzServiceBase, Syravex.Video.Modules.Infrastructure.Interface.Services.IPtzPatternsService
    {
        #region IPtzPatternsService Members

        /// <summary>
        /// Gets the recording pattern for the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        public IReviewPattern GetRecordingPattern(IReviewCamera camera)
        {
            // Reads only the cached state that StartRecordingPattern and StopRecordingPattern
            // write, without querying the camera, so a camera with no PtzState entry, or with no
            // recording started through this service, yields null.
            if (PtzState.Contains(camera))
                return PtzState[camera].CurrentRecordedPattern;
            return null;
        }

        /// <summary>
        /// Adds the pattern to the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern.</param>
        public void AddPattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                // Save returns a pattern, and that returned object, not the caller's argument, is
                // translated back and published, so PatternAdded subscribers receive the manager's
                // version rather than the caller's instance.
                patternData = patternsMngr.Save(patternData);
                IReviewPattern addedReviewPattern = PatternEntityTranslator.ToReviewPattern(patternData, camera);
                // The event fires only after Save returns; if the translation or Save throws,
                // control jumps to the catch and no PatternAdded is published.
                RaisePatternAdded(addedReviewPattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers still see the manager's failure after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// Deletes the pattern from the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern.</param>
        public void DeletePattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                patternsMngr.DeletePattern(patternData);

                // Unlike AddPattern, the deletion event carries the caller's review pattern
                // unchanged, and it is published only if DeletePattern did not throw.
                RaisePatternDeleted(pattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Updates the pattern .
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern.</param>
        public void UpdatePattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                patternsMngr.UpdatePattern(patternData);

                // As with deletion, subscribers get the caller's own pattern object, and only
                // after UpdatePattern has returned without an exception.
                RaisePatternUpdated(pattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Gets All patterns of the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        public IList<IReviewPattern> GetAllPatterns(IReviewCamera camera)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                // A new list is built on each call, so callers can change it without affecting
                // what the manager holds; when the manager yields no patterns the result is an
                // empty list, not null.
                List<IReviewPattern> reviewPatterns = new List<IReviewPattern>();
                foreach(IPattern pattern in patternsMngr.GetAllPatterns())
                {
                    IReviewPattern reviewPattern = PatternEntityTranslator.ToReviewPattern(pattern,camera);
                    reviewPatterns.Add(reviewPattern);
                }
                return reviewPatterns;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Gets the number of supported patterns for the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        public int GetNumberOfSupportedPatterns(IReviewCamera camera)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                // The count comes straight from the manager; this service keeps no cache of it.
                return patternsMngr.GetNumberOfSupportedPatterns();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Gets the pattern of the specified camera by its name.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="patternName">The pattern's name.</param>
        /// <returns></returns>
        public IReviewPattern GetPatternByName(IReviewCamera camera, string patternName)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern pattern = patternsMngr.GetPatternByName(patternName);
                // When the manager returns null, the translator is skipped and null is returned.
                return (pattern != null) ? PatternEntityTranslator.ToReviewPattern(pattern, camera) : null;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this handler swallows the exception and returns null,
                // so a caller sees the same result for a failed lookup as for a null one; the
                // second log line records when the failure came with a null camera.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                if (camera == null)
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Camera is null");
                return null;// An error must have occured in GetPattern
            }
        }

        /// <summary>
        /// Gets the pattern of the specified camera by its number.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="patternNumber">The pattern's number.</param>
        /// <returns></returns>
        public IReviewPattern GetPatternByNumber(IReviewCamera camera, int patternNumber)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern pattern = patternsMngr.GetPatternByNumber(patternNumber);
                // Any failure in the lookup or the translation propagates to the caller after
                // logging, whereas GetPatternByName returns null instead.
                return PatternEntityTranslator.ToReviewPattern(pattern, camera);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Gets the supported patterns capabilities of the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        public ReviewPtzPatternsCapabilities GetSupportedCapabilities(IReviewCamera camera)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                PtzPatternsCapabilities cap = patternsMngr.GetSupportedCapabilities();
                // The two capability enums are mapped by member name, not by numeric value:
                // ToString gives the name of cap's value and Enum.Parse looks up the member with
                // that name in ReviewPtzPatternsCapabilities. If ToString yields comma-separated
                // names, Enum.Parse accepts those too. A name absent from the target enum makes
                // Enum.Parse throw ArgumentException, which the handler logs and rethrows.
                return (ReviewPtzPatternsCapabilities)Enum.Parse(typeof(ReviewPtzPatternsCapabilities), cap.ToString());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Determines whether the specified capability is supported by the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="capabilities">The capability.</param>
        /// <returns></returns>
        public bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzPatternsCapabilities capabilities)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                // The same name-based mapping in the opposite direction, so a review capability
                // whose name has no match in PtzPatternsCapabilities throws before the manager is
                // ever asked.
                PtzPatternsCapabilities convCapabilities = (PtzPatternsCapabilities)Enum.Parse(typeof(PtzPatternsCapabilities), capabilities.ToString());
                return patternsMngr.IsCapabilitySupported(convCapabilities);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Creates new pattern with the specified number.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="patternNumber">The pattern number.</param>
        /// <returns></returns>
        public IReviewPattern NewPattern(IReviewCamera camera, int patternNumber)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                // Only asks the manager for a new pattern object with this number and translates
                // it; this method does not call Save, which is the step AddPattern performs.
                IPattern pattern = patternsMngr.NewPattern(patternNumber);
                return PatternEntityTranslator.ToReviewPattern(pattern, camera);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs the specified camera pattern.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern.</param>
        public void RunPattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                // Running by pattern, running by number and stopping change no PtzState entry and
                // publish no event.
                patternsMngr.RunPattern(patternData);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs the pattern by its number.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="patternNumber">The pattern number.</param>
        public void RunPatternByNumber(IReviewCamera camera, int patternNumber)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                patternsMngr.RunPatternByNumber(patternNumber);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts recording the specified camera pattern.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern to record.</param>
        public void StartRecordingPattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                // The device call comes first, so the cached state and the event are updated only
                // if starting the recording succeeded.
                patternsMngr.StartRecordingPattern(patternData);
                // When the camera has no PtzState entry, the recording still starts and the event
                // still fires, but GetRecordingPattern will keep returning null for that camera.
                if (PtzState.Contains(camera))
                {
                    PtzState[camera].CurrentRecordedPattern = pattern;
                    PtzState[camera].PatternState = true;
                }
                // Subscribers receive only the pattern; the camera argument is not placed in the
                // event arguments.
                RaisePatternStartRecording(camera, pattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Stops pattern sequence.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void StopPattern(IReviewCamera camera)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                patternsMngr.StopPattern();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Stops recording , could cause an error if not executed on the camera actually recording the pattern.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="pattern">The pattern.</param>
        public void StopRecordingPattern(IReviewCamera camera, IReviewPattern pattern)
        {
            try
            {
                IPtzPatternManager patternsMngr = GetPatternManager(camera);
                IPattern patternData = PatternEntityTranslator.ToNextivaPattern(pattern);
                // Mirrors StartRecordingPattern: if this call throws, the cached pattern and
                // PatternState stay set, and GetRecordingPattern keeps returning the pattern.
                patternsMngr.StopRecordingPattern(patternData);
                if (PtzState.Contains(camera))
                {
                    // Clearing the cache here is what makes GetRecordingPattern return null again
                    // after a successful stop.
                    PtzState[camera].CurrentRecordedPattern = null;
                    PtzState[camera].PatternState = false;
                }
                RaisePatternStopRecording(camera, pattern);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Gets the Ptz pattern manager associated with the specified camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns></returns>
        private IPtzPatternManager GetPatternManager(IReviewCamera camera)
        {
            // GetPtzManagerSync is inherited; when it returns null this method also returns null,
            // and the caller's next member access on the result throws NullReferenceException,
            // which goes through that caller's log-and-rethrow path, or becomes a null result in
            // GetPatternByName.
            IPtzManager ptzManager = GetPtzManagerSync(camera);
            if (ptzManager != null)
                return ptzManager.Patterns;
            return null;
        }

        private void RaisePatternStartRecording(IReviewCamera camera, IReviewPattern pattern)
        {
            // Fire with PublicationScope.Global delivers to subscribers of the topic in any
            // WorkItem, not only this WorkItem and its children; the topic is looked up by this
            // exact string, so subscribers must use the same name.
            WorkItem.EventTopics["PatternStartedRecording"].Fire(this, new global::Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewPattern>(pattern), WorkItem, PublicationScope.Global);
        }

        private void RaisePatternStopRecording(IReviewCamera camera, IReviewPattern pattern)
        {
            // Publishes the same argument shape as the start topic, so one handler signature can
            // serve both.
            WorkItem.EventTopics["PatternStoppedRecording"].Fire(this, new global::Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewPattern>(pattern), WorkItem, PublicationScope.Global);
        }

        private void RaisePatternAdded(IReviewPattern pattern)
        {
            // The pattern passed here is the translated result of Save, not the object the caller
            // handed to AddPattern.
            WorkItem.EventTopics["PatternAdded"].Fire(this, new global::Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewPattern>(pattern), WorkItem, PublicationScope.Global);
        }

        private void RaisePatternDeleted(IReviewPattern pattern)
        {
            // Receives the caller's pattern as given to DeletePattern; nothing from the manager is
            // added to it.
            WorkItem.EventTopics["PatternDeleted"].Fire(this, new global::Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewPattern>(pattern), WorkItem, PublicationScope.Global);
        }

        private void RaisePatternUpdated(IReviewPattern pattern)
        {
            // Like the other raisers, this runs only after the manager call has returned without
            // throwing.
            WorkItem.EventTopics["PatternUpdated"].Fire(this, new global::Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewPattern>(pattern), WorkItem, PublicationScope.Global);
        }
        #endregion
    }
}
