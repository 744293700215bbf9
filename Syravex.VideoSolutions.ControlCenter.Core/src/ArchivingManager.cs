/*
 * Reads and writes the ESM archiving settings for the archive policy workspace. Reset loads the
 * ESM global settings through the SDK data layer and hands them to ResetEvent subscribers, and
 * InitializePanels just calls Reset. UpdateSettings sends the whole set of retention and buffer
 * values to the business logic service in a single call, timed by a PerfWrapper.
 * GetESMGlobalSettings and GetBookmarkSettings return the first row of their tables, or null when
 * loading fails, publishing errors through UIExceptionManager instead of throwing.
 */
using System;

using SyravexGen = Syravex.VideoSolutions;
using SyravexCommon = Syravex.VideoSolutions.Services.Common;
using SyravexBus = Syravex.VideoSolutions.Business.Services.Common;

using SyravexUI = Syravex.VideoSolutions.ControlCenter.Shared;
using SyravexDal = Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using SyravexProviders = Syravex.VideoSolutions.ControlCenter.DataAccesslayer;

using SyravexTypedData = Syravex.Video.Data.TypedDataSet;
using SyravexProfile   = Syravex.VideoSolutions;


using System.Diagnostics;
using SyravexLog = Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using SyravexData_TDS = Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class ArchivingManager : Subject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ArchivingManager(ServicesManager serviceManager)
        {
            // Initialize has an empty body, so running it before the assignment below changes
            // nothing.
            Initialize();

            m_servicesManager = serviceManager;
        }

        public void Initialize()
        {
        }

        #region Public Properties (1)

        public ServicesManager ServicesManager
        {
            get { return m_servicesManager; }
        }

        #endregion Public Properties

        #region Public Methods (7)
       
        /// <summary>
        /// Reloads the ESM global settings and passes them to the listeners of the ResetEvent.
        /// </summary>
        public void Reset()
        {
            try
            {
                // Loaded fresh on each call; nothing is cached in this class.
                SyravexTypedData.EsmGlobalSettingsDS settings = SyravexDal.VulcanSdkDalManager.Instance.GetEsmGlobalSettings();

                // Notify all UI controls to reload
                if (ResetEvent != null)
                    ResetEvent(settings);
            }
            catch (Exception ex)
            {
                // On failure subscribers are not called, so panels keep their previous values, and
                // the exception's own message is shown.
                SyravexUI.UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
        }

        /// <summary>
        /// Initializes panels for ArchivePolicy workspace.
        /// </summary>
        public void InitializePanels()
        {
            // Opening the workspace and resetting it share one path, so both reload the settings
            // from the data layer.
            this.Reset();
        }

        /// <summary>
        /// Values are passed through unchanged: no range check or comparison of MinHours with
        /// MaxHours is done here. Unlike the other public methods there is no try/catch, so a
        /// lookup or service failure propagates to the caller.
        /// </summary>
        public void UpdateSettings(bool OverrideCurrentSettings,
                                  bool ApplyMin,
                                  bool ApplyMax,
                                  bool GenerateInsufficientRetentionEvent,
                                  int MinHours,
                                  int MaxHours,
                                  int BookmarksMin,
                                  int InvestigationsMin,
                                  bool UseFixedValues,
                                  int PreBuffer,
                                  int PostBuffer)
        {
            // This identifier, built from all eleven arguments, is handed to PerfWrapper together
            // with the logger; Stop is called once the service returns.
            string logidentifier = string.Format( "ArchivingManager.UpdateSettings({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8} {9} {10})", OverrideCurrentSettings, 
                                                                                ApplyMin, ApplyMax, GenerateInsufficientRetentionEvent, 
                                                                                MinHours, MaxHours, BookmarksMin, InvestigationsMin, 
                                                                                UseFixedValues, PreBuffer, PostBuffer);

            PerfWrapper perfWrapper = new PerfWrapper(m_logger, logidentifier);

            if (m_logger.IsDebugEnabled)
            {
                // The array is built only when debug logging is on, so the boxing and formatting
                // cost nothing otherwise; its order must match the placeholders {0} to {10} in the
                // format string below.
                object[] dataparams = new object[] { OverrideCurrentSettings, 
                          ApplyMin, ApplyMax, GenerateInsufficientRetentionEvent, 
                          MinHours, MaxHours, BookmarksMin, InvestigationsMin, 
                          UseFixedValues, PreBuffer, PostBuffer};

                string logparams = string.Format("OverrideCurrentSettings = {0}, ApplyMin = {1}, ApplyMax = {2}, GenerateInsufficientRetentionEvent = {3}, MinHours = {4}, MaxHours = {5}, BookmarksMin = {6}, InvestiationsMin = {7}, UseFixedValues = {8}, PreBuffer = {9}, PostBuffer = {10}", dataparams);
                m_logger.Debug("ArchivingManager.UpdateSettings(" + logparams + ")");
            }

            // A direct cast is used, so a service that does not implement IArchivingManager throws
            // InvalidCastException; if GetService returns null, the cast gives null and the next
            // call throws.
            SyravexBus.IArchivingManager archivingManagerService = (SyravexBus.IArchivingManager)SyravexGen.ServiceFactory.GetService(typeof(SyravexBus.IArchivingManager),
                                                                                                               "BusinessLogicService",
                                                                                                               SyravexUI.NextivaSDKConnector.NextivaSite);
            archivingManagerService.UpdateArchivingSettings(OverrideCurrentSettings,
                                                                    ApplyMin,
                                                                    ApplyMax,
                                                                    GenerateInsufficientRetentionEvent,
                                                                    MinHours,
                                                                    MaxHours,
                                                                    BookmarksMin,
                                                                    InvestigationsMin,
                                                                    UseFixedValues,
                                                                    PreBuffer,
                                                                    PostBuffer);
            // Reached only when the service call returns normally.
            perfWrapper.Stop();
        }

        private void NotifyRecorderAdaptorsOfConfigurationChange()
        {
            // Forwards to the ServicesManager property, so it relies on the services manager
            // passed to the constructor.
            ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
        }

        #region ESM Methods

        /// <summary>
        /// Asks the data layer directly; exceptions are not caught here.
        /// </summary>
        public bool ESMExists()
        {
            //Query the Directory that an ESM exists
            return SyravexDal.VulcanSdkDalManager.Instance.DoesEsmExist();
        }

        public SyravexTypedData.EsmGlobalSettingsDS.EsmGlobalSettingsRow GetESMGlobalSettings()
        {
            SyravexTypedData.EsmGlobalSettingsDS.EsmGlobalSettingsRow retval = null;

            try
            {
                // Fill the ESM Settings componet
                SyravexTypedData.EsmGlobalSettingsDS esmGlobalSettings = SyravexDal.VulcanSdkDalManager.Instance.GetEsmGlobalSettings();
                // Only the first row is returned; an empty table makes the index throw, which is
                // published and leaves null as the result.
                retval = (SyravexTypedData.EsmGlobalSettingsDS.EsmGlobalSettingsRow)esmGlobalSettings.EsmGlobalSettings.Rows[0];
            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex);
            }
            return retval;
        }

        #endregion

        #region Bookmark Methods

        public SyravexTypedData.BookmarksSettingsDS.BookmarksSettingsRow GetBookmarkSettings()
        {
            SyravexTypedData.BookmarksSettingsDS.BookmarksSettingsRow retVal = null;

            try
            {
                SyravexTypedData.BookmarksSettingsDS ds = SyravexDal.VulcanSdkDalManager.Instance.GetBookmarksSettings();
                // An empty table gives null without publishing anything, unlike
                // GetESMGlobalSettings, so callers must handle null in both the empty and the
                // failing case.
                if (ds.BookmarksSettings.Rows.Count > 0)
                {
                    retVal = (SyravexTypedData.BookmarksSettingsDS.BookmarksSettingsRow)ds.BookmarksSettings.Rows[0];
                }
                else
                {
                    retVal = null;
                }
            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex);
            }

            return retVal;
        }

        #endregion
        #endregion Public Methods

        #region Public Events and Delegates

        /// <summary>
        /// Handlers receive the whole settings data set, not just one row.
        /// </summary>
        public delegate void ResetEventHandler(SyravexTypedData.EsmGlobalSettingsDS ds);

        /// <summary>
        /// Raised only from Reset, and only when loading succeeded.
        /// </summary>
        public event ResetEventHandler ResetEvent;

        #endregion Public Events and Delegates

        #region Private Members (1)

        ServicesManager m_servicesManager;
        /// <summary>
        /// Logger for this class, also handed to PerfWrapper in UpdateSettings.
        /// </summary>
        SyravexLog.IExtendedLog m_logger = SyravexLog.GlobalLogManager.GetLogger(typeof(ArchivingManager));

        #endregion Private Members
    }
}
