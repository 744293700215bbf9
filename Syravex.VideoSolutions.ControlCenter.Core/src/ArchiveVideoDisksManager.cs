/*
 * Loads and saves the video media disk table through the SDK data layer and pushes the loaded data
 * to the workspace through InitializePanelsEvent. InitializePanels reads all video media and hands
 * the data set to subscribers. UpdateVideoDisks fills defaults into added and modified rows,
 * commits the set, raises a VideoMediaChanged event on the site, then reloads the panels and
 * restarts the archive server. RestartArchiveServer searches the process managers for the first
 * one that returns a configuration for the archive service and restarts that service there. Errors
 * are published through UIExceptionManager rather than thrown to callers.
 */
using System;
using System.Collections.Generic;
using System.Data;

using SyravexUIResources = Syravex.VideoSolutions.ControlCenter.Workspaces;

using SyravexGen = Syravex.VideoSolutions;
using SyravexCommon = Syravex.VideoSolutions.Services.Common;
using SyravexBus = Syravex.VideoSolutions.Business.Services.Common;
using SyravexBusExtended = Syravex.VideoSolutions.Business.Extended.Client;

using SyravexUI = Syravex.VideoSolutions.ControlCenter.Shared;
using SyravexDal = Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using SyravexProviders = Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using SyravexTypedData = Syravex.Video.Data.TypedDataSet;
using SyravexLog = Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class ArchiveVideoDisksManager : Subject
    { 
        /// <summary>
        /// Subscribers receive the freshly loaded video media data set; InitializePanels is the
        /// only place in this class that raises it.
        /// </summary>
        public delegate void InitializePanelsEventHandler(SyravexTypedData.VideoMediaDS videoMediaDs);
        public event InitializePanelsEventHandler InitializePanelsEvent;

        /// <summary>
        /// Service name passed to each process manager, both to fetch its configuration and to
        /// restart it.
        /// </summary>
        const string ArchiveServerServiceName = "CCTVware Archive Server";

        SyravexLog.IExtendedLog m_logger = SyravexLog.GlobalLogManager.GetLogger(typeof(ArchiveVideoDisksManager));

        /// <summary>
        /// Construstor
        /// </summary>
        public ArchiveVideoDisksManager(ServicesManager serviceManager)
        {
            m_servicesManager = serviceManager;
        } 

        #region Public Properties (1)

        public ServicesManager ServicesManager
        {
            get { return m_servicesManager; }
        }

        #endregion Public Properties

        #region Public Methods (4)

        /// <summary>
        /// Returns the data set straight from the data layer, without raising the event and without
        /// error handling, so failures reach the caller.
        /// </summary>
        public SyravexTypedData.VideoMediaDS GetMediaDisksDataSet()
        {
            // Retrieve the ESM Video Disks
            SyravexTypedData.VideoMediaDS dataSet = SyravexDal.VulcanSdkDalManager.Instance.GetAllVideoMedia();

            return dataSet;
        }

        /// <summary>
        /// Initializes panels for ArchiveVideoDisk workspace.
        /// </summary>
        public void InitializePanels()
        {
            // A failure while loading is published with the ESM video disk error text, and
            // subscribers are then not notified.
            try
            {
                m_logger.Debug("Querying SDK for ESM video disks.");

                // Retrieve the ESM Video Disks
                SyravexTypedData.VideoMediaDS dataSet = SyravexDal.VulcanSdkDalManager.Instance.GetAllVideoMedia();

                #region Video Disk List View
                
                // With no subscribers the loaded data set is simply discarded.
                if (InitializePanelsEvent != null)
                    InitializePanelsEvent(dataSet);

                #endregion

            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex, SyravexUIResources.AssemblyStrings.Error.ErrorRetrievingESMVideoDiskInformation); 
            }
        }

        public void UpdateVideoDisks(SyravexTypedData.VideoMediaDS mediaDisks)
        {
            try
            {
                Guid siteGuid = SyravexDal.VulcanSdkDalManager.Instance.GetMainSiteGuid();

                // Update the video media table
                foreach (SyravexTypedData.VideoMediaDS.VideoMediaRow row in mediaDisks.VideoMedia)
                {
                    // Only rows added or modified since the last AcceptChanges are touched; rows
                    // in any other state, deleted ones included, are sent to SetVideoMedia as they
                    // are.
                    if (row.RowState == DataRowState.Added)
                    {
                        // Every new row is set to local ESM storage on the main site, whatever
                        // value the editor gave it.
                        row.StorageType = (int) SyravexGen.VideoSolutions_VideoMedia_StorageTypeState.eEsmLocal;
                        row.SiteGUID = siteGuid;
                        // Default values for new Media Disks until the archive service starts and updates these values.
                        row.Location = SyravexUIResources.AssemblyStrings.UserInterface.Unknown;
                    }
                    else if (row.RowState == DataRowState.Modified && row.IsLocationNull())
                    {
                        // This case should only happen if the edited media disk has an unknown state (cannot connect to the main store).
                        row.Location = SyravexUIResources.AssemblyStrings.UserInterface.Unknown;
                    }
                }

                // Commit the changes
                SyravexDal.VulcanSdkDalManager.Instance.SetVideoMedia(mediaDisks);

                // Raise the VideoMediaChanged event
                SyravexGen.Site nextivaSite = SyravexUI.NextivaSDKConnector.NextivaSite;
                // Obtains an implementation of IVideoMediaChangedEvent bound to the site under
                // this event name; calling OnVideoMediaChanged on it raises the event. This only
                // runs after SetVideoMedia returned without throwing.
                SyravexCommon.IVideoMediaChangedEvent eventInterface = SyravexCommon.EventInterfaceHelper.ImplementEventInterface<SyravexCommon.IVideoMediaChangedEvent>(nextivaSite, "VideoMediaChangedEvent");
                eventInterface.OnVideoMediaChanged();
            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex, SyravexUIResources.AssemblyStrings.Error.ErrorSavingESMVideoDisks);
            }

            // Runs even when the save above failed, so the panels reload whatever the SDK now
            // holds and the archive server is restarted either way.
            InitializePanels();

            // restart the archive server to pick up the changes.
            RestartArchiveServer();
        }

        public void RestartArchiveServer()
        {
            try
            {
                // Get all the managers.
                SyravexGen.IDirectoryService directoryService = SyravexGen.ServiceFactory.GetService(typeof(SyravexGen.IDirectoryService),
                                                                                                   "DirectoryService",
                                                                                                   SyravexUI.NextivaSDKConnector.NextivaSite) as SyravexGen.IDirectoryService;

                // Lists the profiles in the given agent category; each profile's UniqueId plus
                // "_ProcessManagerService" names the process manager service looked up below.
                SyravexGen.Collections.LinkedList processManagers = directoryService.Query(string.Format(SyravexGen.ProfileQuery.QueryAgentCategory,
                                                                                                        "5284F2E1-5352-40ab-867D-46090E7E0297"));
                
                bool foundAService = false;

                // Find the associated process manager.
                foreach (SyravexGen.Profile processManager in processManagers)
                {
                    // A profile whose service lookup gives null, or an object that is not an
                    // IProcessManager, is skipped.
                    Services.Common.IProcessManager pManager = SyravexGen.ServiceFactory.GetService(typeof(Services.Common.IProcessManager),
                                                               processManager.UniqueId + "_ProcessManagerService",
                                                               SyravexUI.NextivaSDKConnector.NextivaSite) as Services.Common.IProcessManager;

                    if (pManager != null)
                    {
                        // Get the service configuration.
                        Syravex.VideoSolutions.ProcessConfiguration pConfig = null;

                        // A manager that throws here is treated as not hosting the archive
                        // service: the failure is only logged as a warning and the search moves on
                        // to the next profile.
                        try
                        {
                            pConfig = pManager.GetConfiguration(ArchiveServerServiceName);
                        }
                        catch (Exception)
                        {
                            m_logger.Warn(string.Format("Unable to get the '{0}' configuration on process manager: {1}",
                                            ArchiveServerServiceName, processManager.UniqueId + "_ProcessManagerService"));
                        }

                        // Only the first manager that returns a configuration is restarted; the
                        // break leaves the loop, so any later manager hosting the same service is
                        // not restarted.
                        if (pConfig != null)
                        {
                            // Restart the archive service.
                            pManager.Restart(ArchiveServerServiceName);
                            foundAService = true;
                            break;
                        }
                    }
                }

                // Finishing the loop without a restart, including when the query returned no
                // profiles, is logged as an error but not shown to the user.
                if (!foundAService)
                    m_logger.Error(string.Format("Unable to find the '{0}' service.", ArchiveServerServiceName)); 
            }
            catch (Exception ex)
            {
                // Failures outside the per-manager configuration call, such as the directory
                // lookup or the restart itself, are published with no extra message.
                SyravexUI.UIExceptionManager.PublishNow(this, ex);
            }
        }
        #endregion Public Methods

        #region Private Members (1)

        ServicesManager m_servicesManager;

        #endregion Private Members
    }
}
