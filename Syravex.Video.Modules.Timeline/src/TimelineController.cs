/*
 * Adds the timeline feature to the shell when Run is called. Run registers the shared timeline
 * service, creates the view-model, hosts the view in a bottom tab, and adds a "Timeline"
 * preferences header. Later, shell visibility events, skin changes and
 * "SeletectedTileChangedEvent" publications keep the view's skin resources and the tab's hot label
 * current. The steps in Run depend on one another: AddViewModel must run before AddViews, because
 * AddViews binds the view to m_timelineViewModel. AddViews must also run before any skin change,
 * because LoadSkinsResources writes into m_timelineView.
 */
namespace Syravex.Video.Modules.Timeline
{
    using Microsoft.Practices.CompositeUI.Collections;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Forms;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Timeline.Services;
    using Syravex.Video.Modules.Timeline.ViewModel;
    using Syravex.Video.Modules.Timeline.Views;

    public class TimelineController : WorkItemController
    {
        private const int TIMELINE_TAB_HEIGHT = 223;
        private const string TIMELINE_TAB_NAME = "Timeline";

        private IPropertyService m_PropertyService;
        private bool m_IsFirstLoad;
        /// <summary>
        /// Static, so it is shared by every controller instance and reachable through the static
        /// TimelineService property; it stays null until AddServices runs.
        /// </summary>
        static TimelineService m_TimelineService;
        /// <summary>
        /// One reused dictionary that holds the current skin's resources; LoadSkinsResources
        /// empties and refills it in place.
        /// </summary>
        private ResourceDictionary skinsReourcesDictionaries = new ResourceDictionary();
        private TimelineViewHost m_TimelineViewHost;
        private TimeLineViewModel m_timelineViewModel;
        private TimelineView m_timelineView;
        private string m_timelineViewHeaderCaption = ReviewLocalizationManager.Instance.LocalizeString("Timeline");
        /// <summary>
        /// Text pushed to the shell's hot label: the localized caption, plus a " - Playback" or " -
        /// Live" suffix that depends on the selected tile.
        /// </summary>
        private string m_LableText;

        #region Public Methods

        public TimelineController()
        {
            // Starting with the bare caption means a label update before any tile event shows just
            // "Timeline".
            m_LableText = m_timelineViewHeaderCaption;
        }

        public override void Run()
        {
            AddServices();

            ExtendMenu();
            ExtendToolStrip();

            AddViewModel();

            AddViews();

            AddPreferencesValues();
        }

        #endregion

        #region Private Methods

        private void AddServices()
        {
            // Registered on the root work item, so other modules resolve it as ITimelineService.
            m_TimelineService = WorkItem.RootWorkItem.Services.AddNew<TimelineService, ITimelineService>();
            
            IShellLayoutViewService _shellService = WorkItem.Services.Get<IShellLayoutViewService>();

            if (_shellService != null)
            {
                // Keeps the hot label in step when the workspace is shown or hidden.
                _shellService.WorkSpaceVisibilityChanged += new GenericEventHandler<bool>(shellService_WorkSpaceVisibilityChanged);
            }
        }

        void shellService_WorkSpaceVisibilityChanged(bool t)
        {
            UpdateLabel();
        }


        private void ExtendMenu()
        {
        }

        private void ExtendToolStrip()
        {
        }

        private void AddViewModel()
        {
            try
            {
                m_timelineViewModel = WorkItem.RootWorkItem.Items.AddNew<TimeLineViewModel>("TimeLineViewModel");
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // Rethrows after logging, so a failure here stops Run before any views are
                // created.
                throw;
            }
        }

        public static TimelineService TimelineService
        {
            get { return m_TimelineService; }
        }

        private void AddViews()
        {
            // The host is created and tabbed only once; on later calls only the binding and skin
            // steps run again.
            if (m_TimelineViewHost == null)
            {
                m_TimelineViewHost = WorkItem.RootWorkItem.SmartParts.AddNew<TimelineViewHost>("TimelineViewHost");
                IShellLayoutViewService _shellService = WorkItem.Services.Get<IShellLayoutViewService>();
                if (_shellService != null)
                {
                    _shellService.AddNewTab(m_TimelineViewHost, m_timelineViewHeaderCaption, "TimeLineControl");
                    
                    // Opens the bottom workspace at this fixed height of 223.
                    _shellService.ShowBottomMainWorkSpace(m_timelineViewHeaderCaption, TIMELINE_TAB_HEIGHT);
                }
            }
            
            m_timelineView = m_TimelineViewHost.TimelineView;
            // Binds the view to the model that AddViewModel created; if that step were skipped,
            // the DataContext would be null.
            m_timelineView.DataContext = m_timelineViewModel;
            LoadSkinsResources();
            SkinManager.Instance.SkinChanged += Instance_SkinChanged;
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            LoadSkinsResources();
        }

        private void LoadSkinsResources()
        {
            // The same dictionary instance is already merged into the view, so clearing it here
            // also drops the old skin's resources from the view.
            skinsReourcesDictionaries.Clear();
            skinsReourcesDictionaries.MergedDictionaries.Clear();

            foreach (ResourceDictionary skinResources in SkinManager.Instance.MergedDictionaries)
            {
                skinsReourcesDictionaries.MergedDictionaries.Add(skinResources);
            }
            m_timelineView.Resources.MergedDictionaries.Add(skinsReourcesDictionaries);
        }

        private void AddPreferencesValues()
        {
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();
            // The header key is the unlocalized constant, and it is added only when missing, so
            // repeated runs do not duplicate it.
            if(m_PropertyService != null && !m_PropertyService.IsHeaderExist(TIMELINE_TAB_NAME))
                m_PropertyService.AddHeaderItem(TIMELINE_TAB_NAME, null, null);
        }

        #endregion

        #region Events

        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs args)
        {
            try
            {
                IPlayerTile tile = args.NewTile as IPlayerTile;

                // Resets the label on every event so suffixes do not pile up. For a Live tile the
                // text becomes "Timeline - Live" (localized); a null tile leaves just the caption.
                m_LableText = m_timelineViewHeaderCaption;

                //if it's a tear off window there is no need to continue...
                if (tile != null && tile.IsTearOff)
                    return;

                if (tile != null && !m_timelineViewModel.IsLimitedClient(tile) && !tile.IsTearOff)
                {
                    // Playback gets a suffix only when the playing item's exact type is not
                    // ReviewMediaBinderContent; in that case the label stays the bare caption.
                    if (tile.PlayMode == ContentType.Playback && tile.PlayingItem.GetType() != typeof(ReviewMediaBinderContent))
                        m_LableText = m_LableText + " - " + ReviewLocalizationManager.Instance.LocalizeString("Playback");
                    else if (tile.PlayMode == ContentType.Live)
                        m_LableText = m_LableText + " - " + ReviewLocalizationManager.Instance.LocalizeString("Live");
                }


                UpdateLabel();
            }
            catch (Exception exc)
            {
                // Any exception, including one raised by the checks above, is logged and
                // swallowed, so the shell's label keeps its previous text.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        private void UpdateLabel()
        {
            IShellLayoutViewService _shellService = WorkItem.Services.Get<IShellLayoutViewService>();
            // The label changes only while the selected tab's name equals the localized caption;
            // otherwise m_LableText is kept until the next update.
            if (_shellService.SelectedTabName == m_timelineViewHeaderCaption)
            {
                _shellService.ChangeHotLabelText(m_LableText);
            }
        }

        #endregion
    }
}
