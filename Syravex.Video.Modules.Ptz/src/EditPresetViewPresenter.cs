using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Diagnostics;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Presenter class for Edit Preset view.
    /// </summary>
    public class EditPresetViewPresenter : Presenter<IEditPresetView>
    {
        /// <summary>
        /// Notifies the presenter that the view was loaded.
        /// </summary>
        public override void OnViewReady()
        {
            // The load is started on every view-ready notification, so each call starts a new
            // fetch.
            base.OnViewReady();

            LoadPresetsAsync();
        }

        /// <summary>
        /// Loads presets associated with camera in asynchronous mode. 
        /// </summary>
        private void LoadPresetsAsync()
        {
            GenericEventHandler eh = LoadPresets;
            // LoadPresets runs on a thread-pool thread through delegate BeginInvoke. The delegate
            // itself is passed as state so the completion callback can call EndInvoke on it.
            eh.BeginInvoke(OnLoadPresetCompleted, eh);
        }

        /// <summary>
        /// Loads presets.
        /// </summary>
        private void LoadPresets()
        {
            // Both the fetch and UpdateView run off the UI thread. The view marshals the list fill
            // itself.
            m_Presets = PresetService.GetAllPresets(m_Camera);
            UpdateView();
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void UpdateView()
        {
            var listPresets = new List<PresetListViewItem>();
            PresetListViewItem item;
            foreach (var preset in m_Presets)
            {
                item = new PresetListViewItem(preset);
                listPresets.Add(item);
            }
            // Presets are wrapped in fresh list items on every refresh, so the view never holds on
            // to earlier wrappers.
            View.Presets = listPresets;
        }

        /// <summary>
        /// Called when presets loading operation is competed.
        /// </summary>
        /// <param name="res">result of asynchronous operation.</param>
        private void OnLoadPresetCompleted(IAsyncResult res)
        {
            try
            {
                var eh = res.AsyncState as GenericEventHandler;
                // EndInvoke rethrows any exception from LoadPresets, so load failures are logged
                // and reported here. The callback runs on the worker thread.
                eh.EndInvoke(res);
            }
            catch (Exception ex)
            {
                //log
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while loading presets"), MessageBoxButtons.OK, MessageBoxIcon.Error);//#Localize#
                
            }
        }

        /// <summary>
        /// Called when Close button is pressed.
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Adds new preset.
        /// </summary>
        public void AddPreset()
        {
            // The add command reads the current list from shared WorkItem state, for example to
            // check for existing numbers. The same list instance is shared, not a copy.
            WorkItem.State["PresetsList"] = m_Presets;
            WorkItem.Commands["PresetAddCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
        }

        /// <summary>
        /// Edit preset name and description, re-provisioning is not permitted.
        /// </summary>
        /// <param name="name"> Preset name.</param>
        /// <param name="presetNum"> Preset number.</param>
        public void EditPresetDetails(string name, int presetNum)
        {
             var data = new Tuple<IReviewCamera, IList<IReviewPreset>, string, int>(Camera, m_Presets, name, presetNum);
 
              WorkItem.Commands["PresetEditDetailsCommand"].Execute(new EventArgs<Tuple<IReviewCamera, IList<IReviewPreset>, string, int>>(data));
        }

        private IPtzPresetsService PresetService
        {
            get
            {
                return WorkItem.Services.Get<IPtzPresetsService>();
            }
        }

        /// <summary>
        /// Set current camera where save preset is invoked.
        /// </summary>
        public IReviewCamera Camera
        {
            get
            {
                return m_Camera;
            }

            set
            {
                m_Camera = value;
            }
        }
        /// <summary>
        /// Remove the selected PTZ preset.
        /// </summary>
        /// <param name="item">
        ///The Currently selected PTZ Preset.
        /// </param>
        internal void RemovePreset(PresetListViewItem item)
        {
            // Only issues the command. The list changes later, when the PresetDeleted event
            // arrives.
            WorkItem.Commands["PresetDeleteCommands"].Execute(new EventArgs<IReviewPreset>(item.Preset));
        }

        /// <summary>
        /// Event handler for acknowledgment of removing a preset from camera.
        /// </summary>
        /// <param name="sender"> Command object.</param>
        /// <param name="data"> preset of type <see name="IReviewPreset"/></param>
        [EventSubscription("PresetDeleted", ThreadOption = ThreadOption.UserInterface)]
        public void OnPresetDeleted(object sender, EventArgs<IReviewPreset> data)
        {
            IReviewPreset preset = data.Data;
            // Events are published to every open dialog, so each dialog ignores presets belonging
            // to other cameras. The comparison is by reference.
            if (preset.Camera == m_Camera)
            {
                // Contains and Remove use the list's equality, so an equal but distinct preset
                // instance may not match.
                if (m_Presets.Contains(preset))
                {
                     m_Presets.Remove(preset);
                     UpdateView();
                }
            }
        }

        /// <summary>
        /// Event handler for acknowledgment of adding a new preset on the camera.
        /// </summary>
        /// The new preset will be added and taken into consideration.
        /// <param name="sender"> Command object.</param>
        /// <param name="data"> preset of type <see name="IReviewPreset"/></param>
        [EventSubscription("PresetAdded", ThreadOption = ThreadOption.UserInterface)]
        public void OnPresetAdded(object sender, EventArgs<IReviewPreset> data)
        {
            IReviewPreset preset = data.Data;
            if (preset.Camera == Camera)
            {
                // A preset number identifies the slot on the camera. Re-adding an existing number
                // replaces the entry instead of duplicating it, and the replacement is moved to
                // the end.
                var current = m_Presets.FirstOrDefault(pst => pst.Number == preset.Number);
                if (current != null)
                {
                    m_Presets.Remove(current);
                    m_Presets.Add(preset);
                }
                else
                {
                    m_Presets.Add(preset);
                }
                UpdateView();
            }
        }

        internal void HelpRequested()
        {
            // The topic name includes a trailing space. Publishers and subscribers must use the
            // exact same string.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch2UsingPresets"), WorkItem, PublicationScope.Global);
        }

        #region Members
        private IReviewCamera m_Camera;
        private IList<IReviewPreset> m_Presets;
        #endregion
    }
}
