/*
 * Gives other modules access to the timeline through the WorkItem. It adds and removes rows in the
 * view model's first group and merges resources into the hosted TimelineView. It replays host key
 * presses against the view's key bindings, forwards date-time format changes to TimeRuler, and
 * publishes the area context menu as a global event. The view model is looked up once by the name
 * "TimeLineViewModel" and cached, so it must be registered in the WorkItem before the first row or
 * provider call.
 */
using System;
using Syravex.Video.Modules.Timeline.Views;
using Infrastructure.UI.WPF.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Providers;
using Syravex.Video.Modules.Timeline.ViewModel;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Microsoft.Practices.CompositeUI;
using Infrastructure.UI.WPF.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Input;
using Syravex.Video.Modules.Timeline.Controls;

namespace Syravex.Video.Modules.Timeline.Services
{
    public class TimelineService:ViewModelBase, ITimelineService
    {

        #region Declarations
        private WorkItem m_WorkItem = null;
        private IPlayer m_selectedPlayer;


        #endregion
        #region Constructor
        public TimelineService([ServiceDependency]WorkItem workItem)
        {
            m_WorkItem = workItem;
        }
        #endregion

        #region Mock event

        /// <summary>
        /// Handles the <see cref="E:DateTimeFormatUpdate" /> event.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        [EventSubscription(EventTopicNames.DateTimeFormatUpdate, ThreadOption.UserInterface)]
        public void DateTimeFormatUpdate(object sender, EventArgs e)
        {
            // Takes the service from the ReviewHelper work item, not from this service's own
            // WorkItem; when none is registered the formats stay unchanged.
            IDateTimeManagerService dateTimeManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IDateTimeManagerService>();
            if (dateTimeManagerService != null)
                TimeRuler.UpdateTimeFormats(dateTimeManagerService.CultureInfo, dateTimeManagerService.Is24);
        }
        #endregion

        #region Utils

        /// <summary>
        /// Converts a <see cref="System.Windows.Forms.Keys"/> to a <see cref="System.Windows.Input.ModifierKeys"/>    
        /// </summary>
        /// <param name="keyData">keys to convert</param>
        /// <returns></returns>
        internal static ModifierKeys ToSystemWindowsInputModifierKeys(System.Windows.Forms.Keys keyData)
        {
            // Definitions within System.Windows.Forms which don't exist in System.Windows.Input
            // SHIFTED = 0x00010000,
            //            ALT = 0x00020000,
            //            CONTROL = 0x00040000

            ModifierKeys result = ModifierKeys.None;
            if ((keyData & Keys.Alt) == Keys.Alt) { result |= ModifierKeys.Alt; }
            if ((keyData & Keys.Control) == Keys.Control) { result |= ModifierKeys.Control; }
            if ((keyData & Keys.Shift) == Keys.Shift) { result |= ModifierKeys.Shift; }
            if ((keyData & Keys.LWin) == Keys.LWin ||
                (keyData & Keys.RWin) == Keys.RWin) { result |= ModifierKeys.Windows; }
            return result;
        }
        #endregion

        /// <summary>
        /// Called when a key is requested; executes the matching key bindings of the timeline view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data holding the requested keys.</param>
        [EventSubscription(EventTopicNames.KeyRequestedEvent, ThreadOption.UserInterface)]
        public void OnKeyRequested(object sender, EventArgs<System.Windows.Forms.Keys> e)
        {
            Keys keyData = e.Data;

            // The view is reached through the host smart part, so the host must be registered
            // under TimelineViewHost before any key, resource or row call that uses it.
            TimelineViewHost hostWindow = WorkItem.SmartParts.Get<TimelineViewHost>(Constants.SmartPartsNames.TimelineViewHost);
            TimelineView view = hostWindow.TimelineView;

            if (view.InputBindings != null)
            {
                var presentationSource = System.Windows.PresentationSource.FromVisual(view);
                // Keys are replayed only while the view is connected to a presentation source.
                if (presentationSource != null)
                {
                    // Strips the modifier flags, leaving the bare virtual-key code for conversion
                    // to a WPF Key.
                    var key = keyData & Keys.KeyCode;

                    var keyB = KeyInterop.KeyFromVirtualKey((int)key);
                    // Modifiers are read from the current keyboard state rather than from the
                    // event data, and must equal the gesture's modifiers exactly.
                    var modifier = ToSystemWindowsInputModifierKeys(Control.ModifierKeys);

                    // Every matching binding whose command can run is executed, not just the first
                    // one.
                    foreach (InputBinding kb in view.InputBindings)
                    {
                        var gesture = kb.Gesture as KeyGesture;
                        if (gesture != null
                            && gesture.Key == keyB
                            && gesture.Modifiers == modifier
                            && kb.Command != null && kb.Command.CanExecute(kb.CommandParameter))
                        {
                            kb.Command.Execute(kb.CommandParameter);
                        }
                    }
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets the work item.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
        }

        public void AddResource(object key, object value)
        {
            TimelineViewHost hostWindow = WorkItem.SmartParts.Get<TimelineViewHost>(Constants.SmartPartsNames.TimelineViewHost);
            System.Windows.Controls.UserControl instance = hostWindow.TimelineView;
            // Adds to the first merged dictionary of the view, so the view must already have at
            // least one.
            instance.Resources.MergedDictionaries[0].Add(key, value);
        }

        /// <summary>
        /// Loads the resource dictionary.
        /// </summary>
        public void AddResourceDisctionary(object res)
        {
            TimelineViewHost hostWindow = WorkItem.SmartParts.Get<TimelineViewHost>(Constants.SmartPartsNames.TimelineViewHost);
            TimelineView instance = hostWindow.TimelineView;
            instance.Resources.MergedDictionaries.Add(res as ResourceDictionary);
        }

        /// <summary>
        /// add a row to this service
        /// </summary>
        /// <param name="row"></param>
        public void AddRow(ITimelineRow row)
        {
            // All rows share the first group, which is created when the first row is added.
            if (Model.Groups.Count == 0)
                Model.Groups.Add(new TimelineGroup());
            Model.Groups[0].AddRow(row as global::Infrastructure.UI.WPF.Controls.TimelineRow);
            // Refreshes the group's rows after the change.
            Model.Groups[0].UpdateRowsVisibleRange();
        }

        /// <summary>
        /// Removes a row from this service
        /// </summary>
        /// <param name="row"></param>
        public void RemoveRow(ITimelineRow row)
        {
            // Assumes the first group exists, that is, AddRow has run before.
            Model.Groups[0].RemoveRow(row as global::Infrastructure.UI.WPF.Controls.TimelineRow);
            Model.Groups[0].UpdateRowsVisibleRange();
        }
        internal TimeLineViewModel Model
        {
            get
            {
                // Looked up until a non-null model is found, and then reused for the life of the
                // service.
                if (m_Provider == null)
                    m_Provider =  WorkItem.Items.Get<TimeLineViewModel>("TimeLineViewModel");
                return m_Provider;
            }
        }

        /// <summary>
        /// Gets the time line provider.
        /// </summary>
        public ITimeLineDataProvider Provider
        {
            // Exposes the same cached view model through the provider interface.
            get { return Model; }
        }

        private TimeLineViewModel m_Provider;


        #endregion

        internal void RaiseAreaContextMenu(System.Windows.Controls.ContextMenu contextMenu)
        {
            EventArgs<System.Windows.Controls.ContextMenu> eventArgs = new EventArgs<System.Windows.Controls.ContextMenu>(contextMenu);
            // Published with global scope, so subscribers outside this work item also receive the
            // menu instance.
            WorkItem.EventTopics[Constants.EventTopicNames.OnTimeLineContextMenuOpening].Fire(this, eventArgs, WorkItem, PublicationScope.Global);    
        
        }
    }
}
