/*
 * Exposes PTZ preset operations for a camera in two forms: the IPtzPresetsService methods take
 * review-side camera and preset objects, and the Ptz* contract methods take web-service camera IDs
 * and preset info. Each review-side method gets the camera's preset manager through
 * GetPresetManager, converts presets with PresetEntityTranslator in both directions, and logs then
 * rethrows any failure. Add, rename, update and delete also publish a global event after the
 * manager call succeeds. The contract methods resolve the camera through the root work item's
 * ICamerasManagerService, call the review-side methods, and convert results with the injected
 * Translator.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Ptz.Translators;

using Syravex.VideoSolutions.Business.Common;


#endregion

namespace Syravex.Video.Modules.Ptz.Services
{
    /// <summary>
    /// Relies on the base class for the WorkItem property, the m_WorkItem field and
    /// GetPtzManagerSync.
    /// </summary>
    public class PtzPresetsService : PtzServiceBase, IPtzPresetsService, IPtzPresetsServiceContract
    {
        /// <summary>
        /// Backing field for Translator, filled by ServiceDependency injection; it is null until
        /// the container injects it, so the Ptz* methods that translate results need that injection
        /// first.
        /// </summary>
        public IEntityTranslatorService m_Translator = null; 

        /// <summary>
        /// Takes its work item from the ReviewHelper singleton rather than from injection, so that
        /// work item must already be set up when the service is constructed.
        /// </summary>
        public PtzPresetsService()
        {
            m_WorkItem = ReviewHelper.Instance.WorkItem;

            // Registers the preset-info translator with the root work item's translator service;
            // PtzAddPreset and PtzGetAllPresets later depend on this registration through
            // Translator.Translate.
            var translatorService = m_WorkItem.RootWorkItem.Services.Get<IEntityTranslatorService>();
            translatorService.RegisterEntityTranslator(new PtzPresetInfoTranslator());
        }

        [ServiceDependency]
        public IEntityTranslatorService Translator
        {
            set
            {
                m_Translator = value;
            }
            get
            {
                return m_Translator;
            }
        }

        #region IPtzPresetsService Members

        /// <summary>
        /// Saves the preset through the camera's preset manager, then fires PresetAdded with the
        /// preset as the manager returned it, converted back for this camera, rather than the
        /// caller's object.
        /// </summary>
        public void AddPreset(IReviewCamera camera, IReviewPreset _preset)
        {
            try
            {
                // If the camera has no PTZ manager this is null and the next manager call throws;
                // the catch below logs that exception and rethrows it.
                IPtzPresetManager presetManager = GetPresetManager(camera);
                // translate reviewPreset to nextivaPreset
                IPreset _nextivaPreset = PresetEntityTranslator.ToNextivaPreset(_preset);
                // Add Preset
                IPreset _addedPreset = presetManager.Save(_nextivaPreset);

                IReviewPreset preset = PresetEntityTranslator.ToReviewPreset(_addedPreset, camera);
                RaisePresetAdded(preset);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Rename goes through the manager's Rename call, and the renamed preset is published
        /// through the same PresetAdded topic that AddPreset uses.
        /// </summary>
        public void RenamePreset(IReviewCamera camera, IReviewPreset _preset)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                // translate reviewPreset to nextivaPreset
                IPreset _nextivaPreset = PresetEntityTranslator.ToNextivaPreset(_preset);
                // Rename Preset
                IPreset _renamePreset = presetManager.Rename(_nextivaPreset);
                IReviewPreset preset = PresetEntityTranslator.ToReviewPreset(_renamePreset, camera);
                RaisePresetAdded(preset);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;
            }
        }

        /// <summary>
        /// Unlike add and rename, the deleted event carries the caller's original preset object,
        /// since the manager's DeletePreset returns nothing.
        /// </summary>
        public void DeletePreset(IReviewCamera camera, IReviewPreset _preset)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                // translate reviewPreset to nextivaPreset
                IPreset _nextivaPreset = PresetEntityTranslator.ToNextivaPreset(_preset);
                // Delete Preset
                presetManager.DeletePreset(_nextivaPreset);

                // Runs only after DeletePreset returns, so subscribers are not told of a deletion
                // that threw.
                RaisePresetDeleted(_preset);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }

        }

        /// <summary>
        /// Builds a new list on each call, keeping the manager's order; a camera with no presets
        /// gives an empty list, not null.
        /// </summary>
        public IList<IReviewPreset> GetAllPresets(IReviewCamera camera)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                List<IReviewPreset> reviewPresets = new List<IReviewPreset>();
                foreach (IPreset nextivaPreset in presetManager.GetAllPresets())
                {
                    IReviewPreset reviewPreset = PresetEntityTranslator.ToReviewPreset(nextivaPreset, camera);
                    reviewPresets.Add(reviewPreset);
                }
                return reviewPresets;
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Passes the manager's count straight through without conversion.
        /// </summary>
        public int GetNumberOfSupportedPresets(IReviewCamera camera)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                return presetManager.GetNumberOfSupportedPresets();
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Whatever the manager returns for an unknown name is handed to ToReviewPreset as is; this
        /// method adds no check of its own.
        /// </summary>
        public IReviewPreset GetPresetByName(IReviewCamera camera, string presetName)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                IPreset nextivaPreset = presetManager.GetPresetByName(presetName);
                return PresetEntityTranslator.ToReviewPreset(nextivaPreset, camera);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;
            }
        }

        public IReviewPreset GetPresetByNumber(IReviewCamera camera, int presetNumber)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                IPreset nextivaPreset = presetManager.GetPresetByNumber(presetNumber);
                return PresetEntityTranslator.ToReviewPreset(nextivaPreset, camera);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Converts between the two capability enums by member name, not numeric value; a value
        /// whose name has no member in the target enum makes Enum.Parse throw, and that exception
        /// is logged and rethrown.
        /// </summary>
        public ReviewPtzPresetsCapabilities GetSupportedCapabilities(IReviewCamera camera)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                PtzPresetsCapabilities presetCaps = presetManager.GetSupportedCapabilities();

                // Translating PresetsCapabilities to a ReviewCameraInfo.ReviewPpresetsCapabilities
                return (ReviewPtzPresetsCapabilities)Enum.Parse(typeof(ReviewPtzPresetsCapabilities), presetCaps.ToString());
                
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Moves the camera to the preset by passing the converted preset object; GoToPresetNumber
        /// below uses only the number.
        /// </summary>
        public void GoToPreset(IReviewCamera camera, IReviewPreset _preset)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                presetManager.GoToPreset(PresetEntityTranslator.ToNextivaPreset(_preset));
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;                
            }
        }

        public void GoToPresetNumber(IReviewCamera camera, int presetNumber)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                presetManager.GoToPresetNumber(presetNumber);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Does the opposite name-based conversion to GetSupportedCapabilities before asking the
        /// manager.
        /// </summary>
        public bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzPresetsCapabilities capabilities)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                PtzPresetsCapabilities presetCap = (PtzPresetsCapabilities)Enum.Parse(typeof(PtzPresetsCapabilities), capabilities.ToString());
                return presetManager.IsCapabilitySupported(presetCap);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }

        }

        /// <summary>
        /// Only creates the preset object through the manager and returns it; no event fires, and
        /// nothing is saved until AddPreset is called, as PtzAddPreset does.
        /// </summary>
        public IReviewPreset NewPreset(IReviewCamera camera, int presetNumber)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                IPreset nextivaPreset = presetManager.NewPreset(presetNumber);
                IReviewPreset _preset = PresetEntityTranslator.ToReviewPreset(nextivaPreset, camera);

                return _preset;
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Fires PresetAdded with the caller's preset rather than a value returned by the manager,
        /// because UpdatePreset returns nothing.
        /// </summary>
        public void UpdatePreset(IReviewCamera camera, IReviewPreset _preset)
        {
            try
            {
                IPtzPresetManager presetManager = GetPresetManager(camera);
                presetManager.UpdatePreset(PresetEntityTranslator.ToNextivaPreset(_preset));
                RaisePresetAdded(_preset);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;                
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both raise helpers look the topic up by name and publish with global scope, so
        /// subscribers in any work item receive it, and the sender is this service.
        /// </summary>
        private void RaisePresetAdded(IReviewPreset preset)
        {
            WorkItem.EventTopics["PresetAdded"].Fire(this, new EventArgs<IReviewPreset>(preset), WorkItem, PublicationScope.Global);
        }

        private void RaisePresetDeleted(IReviewPreset preset)
        {
            WorkItem.EventTopics["PresetDeleted"].Fire(this, new EventArgs<IReviewPreset>(preset), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Returns null instead of throwing when no PTZ manager is found, so each caller fails on
        /// its first manager call.
        /// </summary>
        private IPtzPresetManager GetPresetManager(IReviewCamera camera)
        {
            IPtzManager ptzManager = GetPtzManagerSync(camera);
            if (ptzManager != null)
            {
                return ptzManager.Presets;
            }
            return null;
        }


        #endregion

        /// <summary>
        /// Creates the preset object for the number, sets its name, then saves it; the returned
        /// info is translated from the preset as named locally, not from the saved copy that
        /// AddPreset publishes.
        /// </summary>
        public NextivaWS.PtzPresetID PtzAddPreset(NextivaWS.CameraID cameraid, int presetNumber, string name)
        {
            // Lookup failures here are not caught in this method, so they reach the caller without
            // being logged; failures inside NewPreset and AddPreset are logged by those methods.
            var cms = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();

            var devCamera = cms.GetCameraByResourceID(cameraid.SiteResourceID, cameraid.ResourceID);

            IReviewPreset preset = NewPreset(devCamera, presetNumber);
            preset.Name = name;
            AddPreset(devCamera, preset);

            return Translator.Translate<NextivaWS.PtzPresetInfo>(preset);
        }

        /// <summary>
        /// Gets review presets through GetAllPresets and translates each into web-service info in
        /// the same order.
        /// </summary>
        public List<NextivaWS.PtzPresetInfo> PtzGetAllPresets(NextivaWS.CameraID serviceCamera)
        {
            var cms = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();

            var devCamera = cms.GetCameraByResourceID(serviceCamera.SiteResourceID, serviceCamera.ResourceID);

            IList<IReviewPreset> reviewPresets = GetAllPresets(devCamera);

            List<NextivaWS.PtzPresetInfo> presets = new List<NextivaWS.PtzPresetInfo>();

            foreach (IReviewPreset preset in reviewPresets)
            {
                presets.Add(Translator.Translate<NextivaWS.PtzPresetInfo>(preset));
            }
            return presets;
        }

        /// <summary>
        /// Only the Number of the passed preset info is used; its other fields play no part in the
        /// move.
        /// </summary>
        public void PtzGoToPreset(NextivaWS.CameraID cameraid, NextivaWS.PtzPresetInfo presetID)
        {
            try
            {
                var cms = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();

                var devCamera = cms.GetCameraByResourceID(cameraid.SiteResourceID, cameraid.ResourceID);

                GoToPresetNumber(devCamera, presetID.Number);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;                
            }
        }

        /// <summary>
        /// Same path as PtzGoToPreset but with the number given directly; a failure inside
        /// GoToPresetNumber is logged there and again here, because both catch blocks log before
        /// rethrowing.
        /// </summary>
        public void PtzGoToPresetNumber(NextivaWS.CameraID cameraid, int presetID)
        {
            try
            {
                var cms = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();

                var devCamera = cms.GetCameraByResourceID(cameraid.SiteResourceID, cameraid.ResourceID);

                GoToPresetNumber(devCamera, presetID);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;                
            }
        }
    }
}
