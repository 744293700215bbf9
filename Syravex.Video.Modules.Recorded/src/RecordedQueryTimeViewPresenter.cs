/*
 * Keeps the start and end of a recorded-video query in step with date, time, duration and
 * time-zone controls, and publishes them to the root work item's State under RecordedStartTime,
 * RecordedEndTime and RecordedTimeZoneMode. Settings for each site live in a static dictionary
 * keyed by the first camera's site ID, so they outlive any one presenter. OnViewReady runs Init,
 * which seeds that entry and fills the view, before it wires the control events. Later edits
 * convert view times with DateTimeManager.ToUTC and derive the end from the duration unless
 * manual. Save writes the current values back, while Reset and TimeZoneChanged discard entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using Syravex.Video.Modules.Infrastructure.Interface; 
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities; 
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces; 
using Syravex.Video.Modules.Infrastructure.Interface.Services; 
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Recorded.Views;
using RecordedTimeViewInformation = Syravex.Video.Modules.Recorded.Views.RecordedQueryTimeView.RecordedTimeViewInformation;

namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// Every value this presenter works out is also written to WorkItem.RootWorkItem.State, so
    /// State and the fields below stay in step after each update method.
    /// </summary>
    public class RecordedQueryTimeViewPresenter : Presenter<IRecordedQueryTimeView>
    {
        #region Private Members

        /// <summary>
        /// Site ID of the first camera in root State's Cameras list. It is the key into
        /// s_ConfigurationStore and is passed to every time conversion.
        /// </summary>
        private string                                                m_CurrentSiteID;
        /// <summary>
        /// Query start in the form produced by DateTimeManager.ToUTC and kept in the store. The
        /// view shows it after ToLocalTime.
        /// </summary>
        private DateTime                                              m_StartTime;
        /// <summary>
        /// Query end. It is start plus duration unless m_Manual is set, in which case it is read
        /// from the end pickers.
        /// </summary>
        private DateTime                                              m_EndTime;
        /// <summary>
        /// Copied from the store entry by InitDateTime and changed by the two time-zone radio
        /// handlers. It is passed to every ToUTC and ToLocalTime call.
        /// </summary>
        private ReviewTimeZoneMode                                    m_TimeZoneMode;
        /// <summary>
        /// Changed only through the Manual property. When true, the end pickers drive m_EndTime and
        /// UpdateEndDateTime stops recomputing it.
        /// </summary>
        private bool                                                  m_Manual;
        /// <summary>
        /// Backing field for ContinuousPlayback, whose setter also publishes the value to root
        /// State.
        /// </summary>
        private bool                                                  m_ContinuousPlayback;

        #endregion

        #region Override Methods
        /// <summary>
        /// Called when [view ready].
        /// </summary>
        public override void OnViewReady()
        {
            // Init runs before the handlers below are attached, so filling the pickers, duration
            // and radio buttons on first load fires none of them. After a Reset the handlers are
            // already attached and do fire while InitDateTime refills the controls.
            base.OnViewReady();
            Init();
            #region Event Registration
            View.StartDateTimePicker.ValueChanged += StartDateTimePicker_ValueChange;
            View.StartTimePicker.ValueChanged     += StartTimePicker_ValueChanged;
            View.EndDateTimePicker.ValueChanged   += EndDateTimePicker_ValueChange;
            View.EndTimePicker.ValueChanged       += EndTimePicker_ValueChanged;
            View.DurationPicker.ValueChanged      += DurationPicker_ValueChanged;
            View.DurationPicker.KeyUp             += DurationPicker_KeyUp;
            View.DurationType.TextChanged         += DurationType_TextChanged;
            View.ResetBtn.Click                   += ResetBtn_Click;
            View.WorkstationTimeZoneBtn.CheckedChanged += WorkstationTimeZoneCheckedChanged;
            View.SiteTimeZoneBtn.CheckedChanged   += SiteTimeZoneCheckedChanged;            
            #endregion
            // The Minutes and Hours items are added after Init has already written the saved unit
            // text into DurationType.
            LoadDurationTypes();
        }

        /// <summary>
        /// Switching to workstation time throws away the site's saved window and replaces it with a
        /// fresh 5-minute window ending at the site's current system time. The continuous playback
        /// and duration-stop choices are kept. For example, a site clock of 14:30 gives 14:25 to
        /// 14:30 with Duration 5 Minutes. InitDateTime then redisplays the window converted for the
        /// new mode.
        /// </summary>
        private void WorkstationTimeZoneCheckedChanged(object sender, EventArgs e)
        {
            if (View.WorkstationTimeZoneBtn.Checked)
            {
                m_TimeZoneMode = ReviewTimeZoneMode.Workstation;
                WorkItem.RootWorkItem.State["RecordedTimeZoneMode"] = m_TimeZoneMode;
                // The entry may be missing after TimeZoneChanged cleared the store, so it is
                // recreated before the indexer is used.
                if (!s_ConfigurationStore.ContainsKey(m_CurrentSiteID))
                    s_ConfigurationStore.Add(m_CurrentSiteID, new RecordedTimeViewInformation());
                RecordedTimeViewInformation info    = s_ConfigurationStore[m_CurrentSiteID];
                info.StopDateTime                   = SitesService.GetSiteSystemTime(m_CurrentSiteID);
                info.StartDateTime                  = info.StopDateTime.Subtract(TimeSpan.FromMinutes(5));
                info.ManualStop                     = false;
                info.Duration                       = 5;
                info.ContinuousPlayback             = ContinuousPlayback;
                info.DurationType                   = ReviewLocalizationManager.Instance.LocalizeString("Minutes");
                info.DurationStop                   = View.DurationStopTime.Checked;
                info.TimeZoneMode                   = m_TimeZoneMode;  
                
                InitDateTime();
            }
        }

        /// <summary>
        /// Same reset as the workstation handler, but in Site mode, so the 5-minute window is
        /// displayed converted for the site's zone.
        /// </summary>
        private void SiteTimeZoneCheckedChanged(object sender, EventArgs e)
        {
            if (View.SiteTimeZoneBtn.Checked)
            {
                m_TimeZoneMode = ReviewTimeZoneMode.Site;
                WorkItem.RootWorkItem.State["RecordedTimeZoneMode"] = m_TimeZoneMode;
                if (!s_ConfigurationStore.ContainsKey(m_CurrentSiteID))
                    s_ConfigurationStore.Add(m_CurrentSiteID, new RecordedTimeViewInformation());
                RecordedTimeViewInformation info = s_ConfigurationStore[m_CurrentSiteID];
                info.StopDateTime = SitesService.GetSiteSystemTime(m_CurrentSiteID);
                info.StartDateTime = info.StopDateTime.Subtract(TimeSpan.FromMinutes(5));
                info.ManualStop = false;
                info.Duration = 5;                
                info.DurationType = ReviewLocalizationManager.Instance.LocalizeString("Minutes");
                info.TimeZoneMode = m_TimeZoneMode;
                info.ContinuousPlayback = ContinuousPlayback;
                info.DurationStop = View.DurationStopTime.Checked;
                InitDateTime();
            }
        }

        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Changing between Minutes and Hours recomputes the end from the same start and duration
        /// number.
        /// </summary>
        void DurationType_TextChanged(object sender, EventArgs e)
        {
            UpdateEndDateTime();
        }

        #endregion
        #region Init

        /// <summary>
        /// Inits this instance.
        /// </summary>
        void Init()
        {
            // Any exception lands in the catch, which logs at Verbose and shows an error box. This
            // covers a null Cameras entry, an empty list, or GetSiteSystemTime throwing. The view
            // is then left without the values InitDateTime would set.
            try
            {
                IList<IReviewCamera> cameras = WorkItem.RootWorkItem.State["Cameras"] as IList<IReviewCamera>;
                // Only the first camera's site is used, and the sites of any other cameras in the
                // list are not consulted.
                m_CurrentSiteID = cameras[0].SiteID;
                // An existing entry is kept, so reopening the view for the same site restores the
                // last saved window. Only a missing entry gets the defaults: a 5-minute window
                // ending at site system time, continuous playback on, duration in minutes, and the
                // DateTimeManager's current time-zone mode.
                if (!s_ConfigurationStore.ContainsKey(m_CurrentSiteID))
                {
                    RecordedTimeViewInformation info    = new RecordedTimeViewInformation();
                    info.StopDateTime                   = SitesService.GetSiteSystemTime(m_CurrentSiteID);
                    info.StartDateTime                  = info.StopDateTime.Subtract(TimeSpan.FromMinutes(5));
                    info.ManualStop                     = false;
                    info.Duration                       = 5;
                    info.ContinuousPlayback             = true;
                    info.DurationType                   = ReviewLocalizationManager.Instance.LocalizeString("Minutes");
                    info.TimeZoneMode                   = ReviewHelper.Instance.DateTimeManager.TimeZoneMode;
                    info.DurationStop                   = false;
                    s_ConfigurationStore.Add(m_CurrentSiteID, info);
                }
                // The sync group is shown only when the Cameras list holds more than one camera.
                View.SetSyncGroupVisibility(cameras.Count > 1);
                InitDateTime();
            }
            catch (Exception ex)
            {
                // Logging happens at Verbose level, while the user sees only the localized
                // connection message.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Unable to connect to site, please try again later."),
                                               MessageBoxButtons.OK, 
                                               MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the ResetBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ResetBtn_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        void Reset()
        {

            // Removing the entry makes Init fall back to the defaults instead of the saved values.
            s_ConfigurationStore.Remove(m_CurrentSiteID);
            Init();
        }

        /// <summary>
        /// Handles the KeyUp event of the DurationPicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        void DurationPicker_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateEndDateTime();
        }

        /// <summary>
        /// Handles the ValueChanged event of the DurationPicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void DurationPicker_ValueChanged(object sender, EventArgs e)
        {
            UpdateEndDateTime();
        }

        /// <summary>
        /// Handles the ValueChanged event of the StartTimePicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void StartTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // The end is recomputed only when the manual check box is clear. When it is checked,
            // the end stays as entered in the end pickers.
            UpdateStartDateTime();
            if (!View.ManualCheckBox.Checked)
            {
                UpdateEndDateTime();
            }
        }

        /// <summary>
        /// Handles the ValueChange event of the StartDateTimePicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void StartDateTimePicker_ValueChange(object sender, EventArgs e)
        {
            // Unlike the time handler, this always calls UpdateEndDateTime. That method leaves
            // m_EndTime alone when m_Manual is set and then only republishes and redisplays it.
            UpdateStartDateTime();
            UpdateEndDateTime();
        }

        /// <summary>
        /// Handles the ValueChanged event of the EndTimePicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void EndTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Outside manual mode the end is derived, so edits to the end time picker are not read
            // back.
            if (m_Manual)
            {
                UpdateStopDateTime();
            }
        }

        /// <summary>
        /// Handles the ValueChange event of the EndDateTimePicker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void EndDateTimePicker_ValueChange(object sender, EventArgs e)
        {
            // UpdateEndDateTime runs in both modes. In manual mode it keeps the value just read
            // and refreshes State and the end text. Otherwise it overwrites any chosen end date
            // with start plus duration.
            if (m_Manual)
            {
                UpdateStopDateTime();
            }
            UpdateEndDateTime();
        }

        /// <summary>
        /// Called when [close view].
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Inits the date time.
        /// </summary>
        void InitDateTime()
        {
            // Requires an entry for m_CurrentSiteID, because the Dictionary indexer throws
            // KeyNotFoundException otherwise. The saved window is copied into the fields and root
            // State before anything is shown.
            RecordedTimeViewInformation info                                 = s_ConfigurationStore[m_CurrentSiteID];
            m_TimeZoneMode                                                   = info.TimeZoneMode;
            m_StartTime                                                      = info.StartDateTime;
            m_EndTime                                                        = info.StopDateTime;
            WorkItem.RootWorkItem.State["RecordedStartTime"]                 = m_StartTime;
            WorkItem.RootWorkItem.State["RecordedEndTime"]                   = m_EndTime;
            WorkItem.RootWorkItem.State["RecordedTimeZoneMode"]              = m_TimeZoneMode;
            // Start and end are shown through ToLocalTime using the saved mode, the reverse of the
            // ToUTC conversion applied when the pickers are read.
            View.UpdateStartTime(ReviewHelper.Instance.DateTimeManager.ToLocalTime(m_StartTime, m_CurrentSiteID, info.TimeZoneMode));
            View.UpdateEndTimeText(ReviewHelper.Instance.DateTimeManager.ToLocalTime(m_EndTime, m_CurrentSiteID, info.TimeZoneMode));
            View.DurationType.Text                                           = info.DurationType;
            View.DurationPicker.Value                                        = info.Duration; 
            #region Checkboxes
            // One playback option is checked from the saved flags, in the order continuous
            // playback, then duration stop, then manual. For example, ContinuousPlayback false
            // with DurationStop true checks the duration-stop control.
            if (info.ContinuousPlayback)
            {
                View.ContinuousPlaybackBtn.Checked = true;
            }
            else if (info.DurationStop)
            {
                View.DurationStopTime.Checked = true;
            }
            else
            {
                View.ManualCheckBox.Checked = true;
            }
            // A limited client always gets duration stop and cannot select continuous playback,
            // whatever the saved flags chose.
            if (IsLimitedClient)
            {
                View.DurationStopTime.Checked = true;
                View.ContinuousPlaybackBtn.Enabled = false;
            }                
            #endregion
            #region Time Zone
             // Any mode other than Site selects the workstation button.
             if (info.TimeZoneMode == ReviewTimeZoneMode.Site)
            {
                View.SiteTimeZoneBtn.Checked = true;
            }
            else
            {
                View.WorkstationTimeZoneBtn.Checked = true;
            } 
            #endregion
        }

        /// <summary>
        /// Loads the duration types.
        /// </summary>
        void LoadDurationTypes()
        {
            // The items use the same localized strings that UpdateEndDateTime compares against, so
            // choosing Minutes matches its minutes branch exactly.
            View.DurationType.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Minutes"));
            View.DurationType.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Hours"));
        }

        /// <summary>
        /// Updates the start date time.
        /// </summary>
        void UpdateStartDateTime()
        {
            // Combines the date part of the date picker with the hour, minute, second and
            // millisecond of the time picker, then converts the result with ToUTC for the current
            // site and mode. For example, date D from the date picker and 09:15:00 from the time
            // picker build D at 09:15:00 before conversion.
            m_StartTime = ReviewHelper.Instance.DateTimeManager.ToUTC(new DateTime(View.StartDateTimePicker.Value.Year,
                                                                                   View.StartDateTimePicker.Value.Month,
                                                                                   View.StartDateTimePicker.Value.Day,
                                                                                   View.StartTimePicker.Value.Hour, 
                                                                                   View.StartTimePicker.Value.Minute, 
                                                                                   View.StartTimePicker.Value.Second,
                                                                                   View.StartTimePicker.Value.Millisecond),
                                                                           m_CurrentSiteID, m_TimeZoneMode);
            // State gets the converted value, not what the pickers display.
            WorkItem.RootWorkItem.State["RecordedStartTime"] = m_StartTime;
        }

        /// <summary>
        /// Updates the stop date time.
        /// </summary>
        void UpdateStopDateTime()
        {
            // Same composition as UpdateStartDateTime, but from the end pickers. It is called only
            // when m_Manual is set.
            m_EndTime = ReviewHelper.Instance.DateTimeManager.ToUTC(new DateTime(View.EndDateTimePicker.Value.Year,
                                                            View.EndDateTimePicker.Value.Month,
                                                            View.EndDateTimePicker.Value.Day,
                                                            View.EndTimePicker.Value.Hour,         
                                                            View.EndTimePicker.Value.Minute,         
                                                            View.EndTimePicker.Value.Second,
                                                            View.EndTimePicker.Value.Millisecond),      
                                                            m_CurrentSiteID, m_TimeZoneMode);
            WorkItem.RootWorkItem.State["RecordedEndTime"] = m_EndTime;
        }

        /// <summary>
        /// Updates the end date time.
        /// </summary>
        void UpdateEndDateTime()
        {
            // Any duration text other than the localized Minutes is treated as hours, including
            // Hours itself or an empty box. For example, start 10:00 and value 5 give 10:05 with
            // Minutes and 15:00 with Hours. The int cast drops any fractional part of the value.
            string durationType = View.DurationType.Text;
            if (!m_Manual)
            {
                if (durationType == ReviewLocalizationManager.Instance.LocalizeString("Minutes"))
                {
                    m_EndTime = m_StartTime.AddMinutes((int)View.DurationPicker.Value);
                }
                else
                {
                    m_EndTime = m_StartTime.AddHours((int)View.DurationPicker.Value);
                }                
            }
            // The end is published even in manual mode, so State always matches the field.
            WorkItem.RootWorkItem.State["RecordedEndTime"] = m_EndTime;  
            // If the start falls in an ambiguous daylight-saving hour of the workstation zone,
            // only the displayed end is shifted by DayLightDelta minutes, while m_EndTime and
            // State keep the unshifted value. With a delta of 60, an end of 01:30 is passed to
            // ToLocalTime as 02:30.
            IReviewTimeZoneInformation zoneInfo = ReviewHelper.Instance.DateTimeManager.GetWorkstationTimeZone(); 
            if (ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(m_StartTime, zoneInfo))
            {
                View.UpdateEndTimeText(ReviewHelper.Instance.DateTimeManager.ToLocalTime(m_EndTime.AddMinutes(zoneInfo.DayLightDelta), m_CurrentSiteID, m_TimeZoneMode));
            }
            else
            {
                View.UpdateEndTimeText(ReviewHelper.Instance.DateTimeManager.ToLocalTime(m_EndTime, m_CurrentSiteID, m_TimeZoneMode));
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the site.
        /// </summary>
        /// <value>The site.</value>
        public IReviewSite Site
        {
            get
            {
                // Null when State holds no Site entry or the entry is not an IReviewSite.
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            // Setting StartTime or EndTime changes only the field; State and the view are left as
            // they were.
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Gets the local time.
        /// </summary>
        /// <value>The local time.</value>
        public DateTime LocalTime
        {
            get 
            {
                // Built from the displayed pickers without any time-zone conversion and without
                // milliseconds, unlike UpdateStartDateTime.
                DateTime displayedDate = View.StartDateTimePicker.Value;
                return new DateTime(displayedDate.Year,
                                    View.StartDateTimePicker.Value.Month,
                                    View.StartDateTimePicker.Value.Day,
                                    View.StartTimePicker.Value.Hour,
                                    View.StartTimePicker.Value.Minute,
                                    View.StartTimePicker.Value.Second);
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        /// <summary>
        /// Gets the time zone mode.
        /// </summary>
        /// <value>The time zone mode.</value>
        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return m_TimeZoneMode; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [continous playback].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [continous playback]; otherwise, <c>false</c>.
        /// </value>
        public bool ContinuousPlayback
        {
            get { return m_ContinuousPlayback; }
            set
            {
                // Each set also writes the flag to root State under IsContinousPlayback.
                m_ContinuousPlayback = value;
                WorkItem.RootWorkItem.State["IsContinousPlayback"] = m_ContinuousPlayback;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RecordedQueryTimeViewPresenter"/> is manual.
        /// </summary>
        /// <value><c>true</c> if manual; otherwise, <c>false</c>.</value>
        public bool Manual
        {
            get { return m_Manual; }
            set 
            { 
                // Setting the flag immediately recomputes and republishes the end, so clearing it
                // snaps the end back to start plus duration.
                m_Manual = value;
                UpdateEndDateTime();
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the sites service.
        /// </summary>
        /// <value>The sites service.</value>
        ISitesManagerService SitesService { get { return WorkItem.Services.Get<ISitesManagerService>(); } }

        #region  Static Members
        /// <summary>
        /// On TimeZone Changed fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("TimeZoneChanged", ThreadOption.UserInterface)]
        public void OnTimeZoneChanged(object sender, EventArgs<ReviewTimeZoneMode> args)
        {
            // Clears the saved settings of every site, not only the current one. Afterwards Init
            // for any site starts from defaults, and Save finds no entry to update.
            s_ConfigurationStore.Clear();
        }
        #endregion

        #region IsLimitedClient
        Nullable<bool> m_IsLimitedClient =null;
        public bool IsLimitedClient
        {
            get
            {
                // The field is overwritten on every read. The getter asks the sites service about
                // the current site each time rather than reusing an earlier answer.
                m_IsLimitedClient = new Nullable<bool>(SitesService.IsLimitedClientAccordingToSiteID(m_CurrentSiteID));;

                return m_IsLimitedClient.Value;
            }
        } 
        #endregion

        /// <summary>
        /// A static store that is used to save and remove configurations
        /// according to flow (E.G: Engage recorded video)
        /// </summary>
        static Dictionary<string, RecordedTimeViewInformation> s_ConfigurationStore =
                            new Dictionary<string, RecordedTimeViewInformation>();

        #endregion
        #region
        /// <summary>
        /// Save for all cameras in the synchronize camera group
        /// </summary>
        internal void Save()
        {
            // Does nothing when the store has no entry for the site, for example after
            // TimeZoneChanged cleared it.
            if (s_ConfigurationStore.ContainsKey(m_CurrentSiteID))
            {
                RecordedTimeViewInformation info    = s_ConfigurationStore[m_CurrentSiteID];
                info.StartDateTime                  = m_StartTime;
                info.StopDateTime                   = m_EndTime;
                info.ManualStop                     = m_Manual;
                // Duration and unit come straight from the controls, so a later Init restores
                // exactly what the user left there.
                info.Duration                       = (int)View.DurationPicker.Value;
                info.DurationType                   = View.DurationType.Text;
                info.TimeZoneMode                   = m_TimeZoneMode;
                info.ContinuousPlayback             = ContinuousPlayback;
                info.DurationStop                   = View.DurationStopTime.Checked;
            }
        }

        /// <summary>
        /// Save for multiple cameras in the synchronize camera group
        /// If there is a daylight saving time conflict 
        /// and the time has been down then the subtraction plus 1 
        /// hour is saved.
        /// </summary>
        internal void Save(bool isAmbig)
        {
            // With isAmbig set, start and end are saved DayLightDelta minutes earlier. With a
            // delta of 60, a start of 02:10 is saved as 01:10. Otherwise this behaves exactly like
            // Save().
            if (isAmbig)
            {
                if (s_ConfigurationStore.ContainsKey(m_CurrentSiteID))
                {
                    IReviewTimeZoneInformation zoneInfo = ReviewHelper.Instance.DateTimeManager.GetWorkstationTimeZone();
                    RecordedTimeViewInformation info = s_ConfigurationStore[m_CurrentSiteID];
                    info.StartDateTime = m_StartTime.AddMinutes(zoneInfo.DayLightDelta * -1);
                    info.StopDateTime = m_EndTime.AddMinutes(zoneInfo.DayLightDelta * -1);
                    info.ManualStop = m_Manual;
                    info.ContinuousPlayback = ContinuousPlayback;
                    info.DurationStop = View.DurationStopTime.Checked;
                    info.Duration = (int)View.DurationPicker.Value;
                    info.DurationType = View.DurationType.Text;
                    info.TimeZoneMode = m_TimeZoneMode;
                }
            }
            else
            {
                Save();
            }

        }
        #endregion
        /// <summary>
        /// Helps the requested.
        /// </summary>
        internal void HelpRequested()
        {
            // Fires the help topic at global scope with the Ch2ViewingRecordedVideo string as its
            // argument.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(
                    this,
                    new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>("Ch2ViewingRecordedVideo"),
                    WorkItem,
                    Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

    }
}
