/*
 * Holds the virtual matrix configuration as a set of named in-memory trees for the user interface,
 * tracks what is selected in the explorer, and pushes edits back to the matrix service. The
 * constructor registers every tree once but leaves them empty. Initialize() fetches the
 * configuration through the shared connector and then fills each tree with LoadTree. Edits go to
 * the connector as arrays followed by ApplyChanges, and callers reload a tree with
 * Initialize(treeName), which raises DataChanged. Several trees are built from other trees, so
 * load order matters: video sources need cameras, video outputs need monitors, screens need
 * monitors and video outputs, and keyboards are checked against serial ports. The selection
 * properties for tours, alarm monitor groups, salvos and screens raise their own events, and the
 * create/cancel/commit methods for new tours and new alarm monitor groups depend on that shared
 * selection state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Services.Common;
using Syravex.Logging;
using Syravex.Video.Data.DataAccessInterfaces;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// The base type Subject supplies the tree store used throughout this class (CreateTree,
    /// GetTree) and OnDataNodeChanged. Each string constant below is the key of one tree in that
    /// store.
    /// </summary>
    public class VirtualMatrixManager : Subject
    {
        public delegate void DataInitializedEventHandler();
        public delegate void DataChangedEventHandler(string treeName);
        public delegate void BoolHandler(bool enabled);
        public delegate void NoParamHandler();

        /// <summary>
        /// Shared instance returned by GetInstance. The constructor is public, so calling new
        /// directly creates another manager that this field does not hold.
        /// </summary>
        static VirtualMatrixManager m_instance;

        // constants
        public static string CAMERA          = AssemblyStrings.UserInterface.Cameras;
        /// <summary>
        /// These tree keys are localized display strings that are read when the type loads.
        /// LoadTree picks its branch by comparing treeName against them with string equality, so
        /// callers must pass these fields or strings equal to them.
        /// </summary>
        public static string MONITOR         = AssemblyStrings.UserInterface.Monitors;
        public static string MONITOR_OSD     = AssemblyStrings.UserInterface.OSD;
        public static string KEYBOARDS       = AssemblyStrings.UserInterface.Keyboard;
        public static string INITIALCONNECTIONS = AssemblyStrings.UserInterface.InitialConnection;
        public static string PTZPROTOCOL     = AssemblyStrings.UserInterface.PtzProtocol;
        public static string KBPROTOCOL      = AssemblyStrings.UserInterface.KeyboardProtocol;
        public static string VIDEOSOURCE     = AssemblyStrings.UserInterface.VideoSource;
        public static string VIDEOOUTPUT     = AssemblyStrings.UserInterface.VideoOutput;
        public static string SALVO           = AssemblyStrings.UserInterface.Salvo;
        public static string VMEXPLORERTREE  = AssemblyStrings.UserInterface.VmSettings_61;
        public static string TOURS           = AssemblyStrings.UserInterface.CameraSequence;
        public static string ALARMMONITORGROUPS = AssemblyStrings.UserInterface.AlarmMonitorGroup;
        public static string SERIALPORT      = AssemblyStrings.UserInterface.SerialPort;
        public static string GENERALSETTING  = AssemblyStrings.UserInterface.GeneralSettings;
        public static string SCREENS = AssemblyStrings.UserInterface.Screens;
                
        /// <summary>
        /// Sentinel written onto a screen's monitor in LoadTree's screens branch when no video
        /// output matches that monitor.
        /// </summary>
        public static int InvalidAlarmMonitorGroup = -1;

        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Both collaborators come from their own GetInstance calls in the constructor, and every
        /// load and update in this class goes through them.
        /// </summary>
        private DeviceManager m_deviceManager;
        private VirtualMatrixConnector m_virtualMatrixConnector;

        // General Properties
        private int m_defaultDwellTime;


        /// <summary>
        /// Monitors and tours chosen for the current salvo. The SelectedSalvo setter empties both
        /// lists each time it is assigned.
        /// </summary>
        private ArrayList m_selectedSalvoTours = new ArrayList();
        private ArrayList m_selectedSalvoMonitors = new ArrayList();
   
        /// <summary>
        /// Current explorer selections. Each one is exposed through a property that raises its own
        /// changed event.
        /// </summary>
        DataNode m_selectedAlarmMonitorGroup;
        DataNode m_selectedTour;
        DataNode m_selectedSalvo;
        DataNode m_selectedScreen;
        // new items
        DataNode m_newTourNode;
        /// <summary>
        /// A node that has been created but not yet committed. While it is set, assigning null to
        /// the matching selection property selects this node instead, so the draft stays selected.
        /// </summary>
        DataNode m_newAlarmMonitorGroupNode;
        
        // temporary items (needed to handle cancel on creating new items)
        DataNode m_previousSelection;
        /// <summary>
        /// m_previousSelection serves tours and this field serves alarm monitor groups. The
        /// matching Commit method clears each of them.
        /// </summary>
        DataNode m_previousAlarmMonitorGroupSelection;

        /// <summary>
        /// Creates the instance lazily on the first call. Every later call returns that same
        /// object.
        /// </summary>
        public static VirtualMatrixManager GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new VirtualMatrixManager();
            }
            return m_instance;
        }

        /// <summary>
        /// Defaults for the tour limits. They stay in effect when InitializeSystemLimits finds no
        /// entry or fails. IsMaxToursReached and IsMaxItemPerTourReached compare against them.
        /// </summary>
        private int m_maxTours = 1000;
        private int m_maxVideoSourcesPerTour = 100;

        /// <summary>
        /// Registers every tree key with the base store while the trees are still empty; nothing is
        /// fetched until Initialize runs. The catch only logs the error. If one CreateTree call
        /// throws, the calls after it are skipped, but the physical-tree subscription below is
        /// still made.
        /// </summary>
        public VirtualMatrixManager()
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager ctr"));
            // Initialize connector
            m_virtualMatrixConnector = VirtualMatrixConnector.GetInstance();

            m_deviceManager = DeviceManager.GetInstance();

            // IMPORTANT: this should only be initialized/created once - here!
            try
            {
                CreateTree(CAMERA);
                CreateTree(MONITOR);
                CreateTree(PTZPROTOCOL);
                CreateTree(KBPROTOCOL);
                CreateTree(VIDEOSOURCE);
                CreateTree(VIDEOOUTPUT);
                CreateTree(KEYBOARDS);
                CreateTree(SERIALPORT);
                CreateTree(TOURS);
                CreateTree(ALARMMONITORGROUPS);
                CreateTree(VMEXPLORERTREE);
                CreateTree(GENERALSETTING);
                CreateTree(SALVO);
                CreateTree(SCREENS);
                    
            }
            catch(Exception e)
            {
                m_logger.Error("Could not create one of the tree in Virtual Matrix. The manager won't work properly.", e);
            }

            // When the device manager reports that its physical tree changed, the serial port tree
            // is rebuilt from it. See m_deviceManager_TreeChangedEvent.
            m_deviceManager.TreeChangedEvent += new Subject.TreeChangedEventHandler(m_deviceManager_TreeChangedEvent);
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager ctr"));
        }

        /// <summary>
        /// Rebuilds one tree from the data the connector already holds; it does not call
        /// LoadVMConfiguration. An exception that escapes LoadTree, such as one from GetTree or
        /// Clear, is published rather than thrown. DataChanged is raised afterwards in every case,
        /// so listeners refresh even after a failed load.
        /// </summary>
        public void Initialize(string treeName)
        {
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixManager.Initialize", treeName));

            try
            {
                LoadTree(treeName);
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this,e);
            }

            FireDataChangedEvent(treeName);
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixManager.Initialize", treeName));
        }

        /// <summary>
        /// Get VM info from all sites, create the entire tree and fire the DataInitialized event to update the UI
        /// </summary>
        /// <returns>Returns false if something went wrong. True if all was OK.</returns>
        public bool Initialize()
        {
            // The limits are read first. LoadVMConfiguration must then succeed, otherwise no tree
            // is touched, DataInitialized is not raised, and the method returns false. retVal
            // becomes true before the trees load, so an exception thrown by a later step is
            // published and the method still returns true.
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.Initialize"));
            bool retVal = false; // this retVal will determine if we fire the DataInitialized event.
            try
            {
                InitializeSystemLimits();

                if (m_virtualMatrixConnector.LoadVMConfiguration())
                {
                    retVal = true;
                    // Dependent trees come after their sources. CAMERA comes before VIDEOSOURCE,
                    // MONITOR before VIDEOOUTPUT and SCREENS, SERIALPORT before KEYBOARDS, and
                    // VIDEOOUTPUT before SCREENS. Moving any of them earlier would build nodes
                    // from an empty tree.
                    LoadTree(CAMERA); LoadTree(MONITOR); LoadTree(PTZPROTOCOL); 
                    LoadTree(KBPROTOCOL); LoadTree(VIDEOSOURCE); LoadTree(VIDEOOUTPUT);
                    LoadTree(SERIALPORT); LoadTree(KEYBOARDS); LoadTree(TOURS);
                    LoadTree(ALARMMONITORGROUPS);
                    LoadTree(VMEXPLORERTREE);
                    LoadTree(GENERALSETTING);
                    LoadTree(SALVO);
                    LoadTree(SCREENS);
                    FireDataInitializedEvent();
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
  
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.Initialize"));
            return retVal;
        }

        /// <summary>
        /// Load limits defined in SystemLimits table
        /// * If a limit entry is not defined, use default
        /// </summary>
        private void InitializeSystemLimits()
        {
            // The outer finally logs the limits in effect whether the fetch worked or not. Each
            // limit is overwritten only when its key is present. For example, a bag holding only
            // MaxTours=500 leaves 500 tours and the default 100 sources per tour. A stored value
            // that is not a boxed int throws on the cast, and the catch publishes it. A limit
            // assigned before that cast keeps its new value.
            try
            {
                try
                {
                    // Using Global settings service to get the system limits
                    StringList outList = new StringList(new string[] { SystemLimitsConstants.MaxTours,
                                                                       SystemLimitsConstants.MaxVideoSourcesPerTour });
                    PropertyBag systemLimitsResult = ServicesManager.GetInstance().GlobalSettingsService.GetGeneralSettings(outList);

                    // Checking if the system limit exists and if to update
                    // * in case is not defined, we keep the default
                    if (systemLimitsResult.ContainsKey(SystemLimitsConstants.MaxTours))
                    {
                        m_maxTours = (int)systemLimitsResult[SystemLimitsConstants.MaxTours];
                    }

                    if (systemLimitsResult.ContainsKey(SystemLimitsConstants.MaxVideoSourcesPerTour))
                    {
                        m_maxVideoSourcesPerTour = (int)systemLimitsResult[SystemLimitsConstants.MaxVideoSourcesPerTour];
                    }
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                }
            }
            finally
            {
                m_logger.Info(string.Format("The security-related System Limits are: MaxTours={0}, MaxVideoSourcePerTour={1}",
                                   m_maxTours, m_maxVideoSourcesPerTour));
            }
        }

        /// <summary>
        /// Fetches the configuration again but rebuilds only MONITOR and then SCREENS; SCREENS must
        /// come second because it reads the monitor tree. No DataChanged or DataInitialized event
        /// is raised here.
        /// </summary>
        public void RefreshVMConfiguration()
        {
            m_virtualMatrixConnector.LoadVMConfiguration();
            LoadTree(MONITOR);
            LoadTree(SCREENS);
        }

        /// <summary>
        /// Taken from the device manager. LoadTree uses it to fill the camera and monitor group
        /// trees.
        /// </summary>
        public ServicesManager ServicesManager
        {
            get
            {
                return m_deviceManager.ServicesManager;
            }
        }

        /// <summary>
        /// DataInitialized follows a full Initialize(). DataChanged carries the name of the single
        /// tree that Initialize(treeName) reloaded.
        /// </summary>
        public event DataInitializedEventHandler DataInitialized;
        public event DataChangedEventHandler    DataChanged;

        // Virtual Matrix Explorer Event 
        public event NoParamHandler SelectedSalvoChanged;
        public event NoParamHandler SelectedTourChanged;
        public event NoParamHandler SelectedAlarmMonitorGroupChanged;
        public event NoParamHandler ToursRefreshed;
        public event NoParamHandler AlarmMonitorGroupsRefreshed;
        public event NoParamHandler TourButtonsReset;
        public event NoParamHandler AlarmMonitorGroupButtonsReset;
        public event NoParamHandler LoadSalvoData;
        public event NoParamHandler UpdateSalvoDataEvent;
        public event EventHandler SaveSalvoDataEvent;

        public event NoParamHandler SelectedScreenChanged;
        public event NoParamHandler SelectedScreenNameChanged;

        /// <summary>
        /// This function returns the monitor bag, containing labels/osd configuration
        /// </summary>
        /// <returns></returns>
        public PropertyBag GetMonitorsOSDConfiguration()
        {
            return m_virtualMatrixConnector.OSDConfiguration;
        }

        /// <summary>
        /// Each Update method follows the same pattern: assign the array or object to the connector
        /// property, then call ApplyChanges. A failure is only logged here, as it is for keyboards,
        /// salvos, general settings and OSD. None of these methods reloads a tree, so callers use
        /// Initialize(treeName) to refresh the view.
        /// </summary>
        public void UpdateVideoSources(VMVideoSource[] videoSources)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateVideoSources", videoSources.Length.ToString()));

            m_virtualMatrixConnector.VMVideoSources = videoSources;
            bool success = m_virtualMatrixConnector.ApplyChanges(false);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update Video Sources");
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateVideoSources", videoSources.Length.ToString()));
        }

        public void UpdateVideoOutputs(VMVideoOutput[] videoOutputs)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateVideoOutputs", videoOutputs.Length.ToString()));
          
            // Unlike the other Update methods, a failed apply for video outputs throws a
            // SyravexException with a localized message, so the caller must be ready to catch it.
            m_virtualMatrixConnector.VideoOutputs = videoOutputs;
            bool success = m_virtualMatrixConnector.ApplyChanges(false);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update Video Outputs (monitors)");
                throw new SyravexException(AssemblyStrings.UserInterface.VmCannotUpdateVideoOutputs.InterpretEscCharacters());
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateVideoOutputs", videoOutputs.Length.ToString()));
        }

        public void UpdateKeyboards(VMKeyboard[] keyboards)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateKeyboards", keyboards.Length.ToString()));
           
            m_virtualMatrixConnector.VMKeyboards = keyboards;
            // This is the one Update method that passes true to ApplyChanges; all the others pass
            // false.
            bool success = m_virtualMatrixConnector.ApplyChanges(true);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update Keyboards");
            }

            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateKeyboards", keyboards.Length.ToString()));
        }

        /// <summary>
        /// Updates the tours
        /// </summary>
        /// <param name="tours"></param>
        /// <returns>Returns if the save has succeeded</returns>
        public bool UpdateTours(VMSequenceInfo[] tours)
        {
            // A CircularSequenceException from the connector is replaced by a new one that carries
            // only the localized circular-tour message. The original is not attached as the inner
            // exception. Any other exception is published and the method returns false instead of
            // throwing.
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateTours", tours.Length.ToString()));

            // Will return false to indicate a fail at update
            bool success = false;
            try
            {
                m_virtualMatrixConnector.SequencesInfo = tours;
                success = m_virtualMatrixConnector.ApplyChanges(false);
            }
            catch (CircularSequenceException)
            {
                throw new CircularSequenceException((string)AssemblyStrings.UserInterface.CircularTourReference);
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
                success = false;
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateTours", tours.Length.ToString()));
            return success;
        }


        public void UpdateSalvos(VMSalvoInfo[] salvos)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateSalvos", salvos.Length.ToString()));
            
            m_virtualMatrixConnector.SalvosInfo = salvos;
            bool success = m_virtualMatrixConnector.ApplyChanges(false);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update Salvos");
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateSalvos", salvos.Length.ToString()));
        }

        public void UpdateScreens(VMScreen[] screens)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateScreens", screens.Length.ToString()));

            // Only stores the screens on the connector. This method does not call ApplyChanges.
            m_virtualMatrixConnector.ScreenInfo = screens;

            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateSalvos", screens.Length.ToString()));
        }
        
        public void UpdateGeneralSetting(VMGeneralSetting vmgs)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateGeneralSetting", "VMGeneralSetting"));
            
            m_virtualMatrixConnector.VMGeneralSettings = vmgs;
            bool success = m_virtualMatrixConnector.ApplyChanges(false);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update General Settings");
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateGeneralSetting", "VMGeneralSetting"));
        }

        public void UpdateMonitorsOsdConfiguration(PropertyBag bag)
        {
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.UpdateMonitorsOsdConfiguration", string.Empty));

            m_virtualMatrixConnector.OSDConfiguration = bag;
            bool success = m_virtualMatrixConnector.ApplyChanges(false);
            if (!success)
            {
                m_logger.Error("m_virtualMatrixConnector.ApplyChanges() could not update OSD configuration");
            }
            
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.UpdateMonitorsOsdConfiguration", string.Empty));
        }

        public bool DeleteTour(VMSequenceInfo tour)
        {
            // Deletes by the tour's Id. On success it reloads both TOURS and SALVO, and each
            // reload raises its own DataChanged. The tour selection is left unchanged.
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.DeleteCameraSequence", "VMSequenceInfo"));
            bool retVal = m_virtualMatrixConnector.DeleteCameraTour(tour.Id);
            if (!retVal)
            {
                m_logger.Error(string.Format("Could not delete Camera Tour {0}", tour.Id));
            }
            else
            {
                Initialize(VirtualMatrixManager.TOURS);
                Initialize(VirtualMatrixManager.SALVO);
            }
            
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.DeleteCameraSequence", "VMSequenceInfo"));

            return retVal;
        }

        public bool DeleteAlarmMonitorGroup(VMAlarmMonitorGroup alarmMonitorGroup)
        {
            // The connector receives the full list of alarm monitor groups minus the one being
            // deleted, rather than a delete call. That list is read from the ALARMMONITORGROUPS
            // tree, so the tree must be current. Any group missing from it would be dropped too.
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.DeleteAlarmMonitorGroup", "VMSequenceInfo"));
            List<VMAlarmMonitorGroup> amgs = new List<VMAlarmMonitorGroup>();

            DataNode node = GetTree(VirtualMatrixManager.ALARMMONITORGROUPS);
            VMAlarmMonitorGroup current;
            foreach (DataNode dn in node.Childs)
            {
                current = (VMAlarmMonitorGroup)dn.Tag;

                // no need to update these since we're deleting it.
                if(current.Id != alarmMonitorGroup.Id)
                    amgs.Add(current);

            }

            bool retVal = m_virtualMatrixConnector.UpdateAlarmMonitorGroups(amgs);
            if (!retVal)
            {
                m_logger.Error(string.Format("Could not delete alarmMonitorGroup {0}", alarmMonitorGroup.Id));
            }
            else
            {
                // The monitor tree is reloaded together with the groups after a successful update.
                Initialize(VirtualMatrixManager.ALARMMONITORGROUPS);
                Initialize(VirtualMatrixManager.MONITOR);
            }

            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.DeleteAlarmMonitorGroup", "VMSequenceInfo"));

            return retVal;
        }

        public void DeleteSalvo(VMSalvoInfo salvo)
        {
            // On success, the selection is cleared only when the selected node's NodeID equals the
            // deleted salvo's Id. The SALVO tree itself is not reloaded here.
            m_logger.Info(StdFormatter.MethodEnter("VirtualMatrixManager.DeleteSalvo", "VMSalvoInfo"));
            bool retVal = m_virtualMatrixConnector.DeleteSalvo(salvo.Id);
            if (!retVal)
            {
                m_logger.Error(string.Format("Could not delete Salvo {0}", salvo.Id));
            }
            else
            {
                if (m_selectedSalvo != null)
                {
                    if (m_selectedSalvo.NodeID == salvo.Id)
                    {
                        this.SelectedSalvo = null;                        
                    }
                }
            }
            m_logger.Info(StdFormatter.MethodLeave("VirtualMatrixManager.DeleteSalvo", "VMSalvoInfo"));
        }

        #region Alarm Monitor Group Selection

        public void UpdateAlarmMonitorGroups(List<VMAlarmMonitorGroup> alarmMonitorGroups)
        {
            m_virtualMatrixConnector.UpdateAlarmMonitorGroups(alarmMonitorGroups);
        }

        /// <summary>
        /// The list is passed by ref so the connector can hand back a different list object to the
        /// caller.
        /// </summary>
        public bool CreateNewAlarmMonitorGroups(ref List<VMAlarmMonitorGroup> alarmMonitorGroups)
        {
            return m_virtualMatrixConnector.CreateNewAlarmMonitorGroups(ref alarmMonitorGroups);
        }

        public void NotifyVMChanged()
        {
            // Builds an event proxy for IVirtualMatrixEvent on the current site and raises
            // OnAlarmMonitorsChanged, so other parties learn that alarm monitor groups changed.
            Site site = NextivaSDKConnector.NextivaSite;
            IVirtualMatrixEvent events = EventInterfaceHelper.ImplementEventInterface<IVirtualMatrixEvent>(site, "VirtualMatrixEvent");
            events.OnAlarmMonitorsChanged();
        }

        private string GenerateUniqueMonitorGroupName()
        {
            // Finds the lowest free number for the name pattern, comparing case-insensitively
            // against the names in the ALARMMONITORGROUPS tree. With the English pattern and
            // existing groups "New monitor group #0001" and "new monitor group #0002", the result
            // is "New monitor group #0003". When the pattern has no placeholder, formatting it
            // with 1 returns it unchanged, so the method logs an error and returns a new GUID
            // string.
            string newMonitorGroup = (string)AssemblyStrings.UserInterface.NewMonitorGroup;

            if(Localization.IsLanguageRequireDoubleBytes())
            {
                //In case the localization is Japanese, this string is english. It tries to format the English version and once does
                //not match the Japanese orignal, it leaves the loop.
                newMonitorGroup = "New monitor group #{0:0000}";
            }

            //  will occur only if the string does not contain the formatting pattern ({0:0000}), that may be included in the translated version.
            //  in which case the translation is probably wrong and should be fixed anyway...
            if (string.Format(newMonitorGroup, 1) != newMonitorGroup)
            {
                // Each candidate number rescans every child of the tree until it finds no name
                // equal to the candidate.
                for (int i = 1; i < int.MaxValue; i++) // should never get to max
                {
                    bool inUse = false;
                    string possiblyAvailableName = string.Format(newMonitorGroup, i);
                    DataNode node = GetTree(VirtualMatrixManager.ALARMMONITORGROUPS);
                    VMAlarmMonitorGroup dopplegangerCandidate;
                    foreach (DataNode amg in node.Childs)
                    {
                        dopplegangerCandidate = (VMAlarmMonitorGroup)amg.Tag;
                        if (string.Compare(dopplegangerCandidate.Name, possiblyAvailableName, true) == 0) // ignore case
                        {
                            inUse = true;
                            break;
                        }
                    }
                    if (!inUse)
                        return possiblyAvailableName;
                }
            }
            else
            {
                m_logger.Error("Multisite manager could not properly generate a global group name.");
            }
            // if we reach here, something very bad has happened...
            return Guid.NewGuid().ToString();
        }

        public void CreateDefaultAlarmMonitorGroup()
        {
            // The new group exists only as a selected draft node with Id -1; nothing is sent to
            // the connector here. The node is marked Dirty and cannot be deleted. The previous
            // selection is saved before the new node is selected, so
            // CancelAlarmMonitorGroupCreation can restore it.
            string groupName = GenerateUniqueMonitorGroupName();

            VMAlarmMonitorGroup dataObject = new VMAlarmMonitorGroup(-1, groupName, string.Empty, 0);

            m_newAlarmMonitorGroupNode = new DataNode();
            m_newAlarmMonitorGroupNode.IsGroup = false;
            m_newAlarmMonitorGroupNode.NodeName = dataObject.Name;
            m_newAlarmMonitorGroupNode.NodeID = dataObject.Id.ToString();
            m_newAlarmMonitorGroupNode.Dirty = true;
            m_newAlarmMonitorGroupNode.CanBeDeleted = false;
            m_newAlarmMonitorGroupNode.Tag = dataObject;
            m_previousAlarmMonitorGroupSelection = m_selectedAlarmMonitorGroup;
            this.SelectedAlarmMonitorGroupNode = m_newAlarmMonitorGroupNode;

        }

        public void CancelAlarmMonitorGroupCreation()
        {
            // The draft must be cleared before the previous selection is assigned. Otherwise the
            // setter would replace a null previous selection with the draft and keep it selected.
            m_newAlarmMonitorGroupNode = null;
            this.SelectedAlarmMonitorGroupNode = m_previousAlarmMonitorGroupSelection;
        }


        public void CommitAlarmMonitorGroupCreation()
        {
            // Forgets the draft and the saved selection but leaves the new node selected. From
            // then on, assigning null really clears the selection.
            if (m_newAlarmMonitorGroupNode != null)
            {
                m_newAlarmMonitorGroupNode = null;
                m_previousAlarmMonitorGroupSelection = null;
            }
        }


        public DataNode SelectedAlarmMonitorGroupNode
        {
            get { return m_selectedAlarmMonitorGroup; }
            set
            {
                // A null value becomes the pending draft node, if there is one. The event fires
                // only when the resulting reference differs from the current selection.
                DataNode dn = value;
                if (dn == null && m_newAlarmMonitorGroupNode != null) // because of the bottom code
                {
                    dn = m_newAlarmMonitorGroupNode;
                }

                if (dn != m_selectedAlarmMonitorGroup)
                {
                    m_selectedAlarmMonitorGroup = dn;
                    if (SelectedAlarmMonitorGroupChanged != null)
                    {
                        SelectedAlarmMonitorGroupChanged();
                    }
                }
            }
        }

        public void SelectionAlarmMonitorGroupChanged(DataNode newNode, DataNode oldNode)
        {
            // Forwards to the public delegate field SelectionAlarmMonitorGroupChangeEvent, which
            // is declared at the end of the class.
            if (SelectionAlarmMonitorGroupChangeEvent != null)
            {
                SelectionAlarmMonitorGroupChangeEvent(newNode, oldNode);
            }
        }

        public void RefreshAlarmMonitorGroups()
        {
            if (AlarmMonitorGroupsRefreshed != null)
            {
                AlarmMonitorGroupsRefreshed();
            }
        }

        public void ResetAlarmMonitorGroupButtons()
        {
            if (AlarmMonitorGroupButtonsReset != null)
            {
                AlarmMonitorGroupButtonsReset();
            }
        }
        #endregion


        #region Tour Selection

        public bool IsMaxAlarmMonitorGroupReached()
        {
            return false;
        }

        public void SelectionTourChanged(DataNode newNode, DataNode oldNode)
        {
            // Forwards to the public delegate field SelectionTourChangeEvent.
            if (SelectionTourChangeEvent != null)
            {
                SelectionTourChangeEvent(newNode, oldNode);
            }
        }

      
        public void RefreshTours()
        {
            if (ToursRefreshed != null)
            {
                ToursRefreshed();
            }
        }

        public void ResetTourButtons()
        {
            if (TourButtonsReset != null)
            {
                TourButtonsReset();
            }
        }

        private int GetNextTourId()
        {
            // Returns the highest TourId known to the connector plus one. An empty list gives 1,
            // and TourIds 3, 7 and 5 give 8. A draft created by CreateDefaultTour that has not
            // been saved is not in this list and is not counted.
            int tourId = 0;
            foreach (VMSequenceInfo si in m_virtualMatrixConnector.SequencesInfo)
            {
                if (si.TourId > tourId) { tourId = si.TourId; }
            }
            tourId = tourId + 1;
            return tourId;
        }


        public void CreateDefaultTour()
        {
            // The name is the localized word for tour (the English word for double-byte
            // languages), a space, and the id padded to at least four digits. Id 8 gives "Tour
            // 0008" and id 12345 gives "Tour 12345". The dwell time comes from DefaultDwellTime.
            int tourId = GetNextTourId();
            string temp = (string)AssemblyStrings.UserInterface.Tour;
            if (Localization.IsLanguageRequireDoubleBytes()) { temp = "Tour"; }
            string tourName = temp + " " + string.Format("{0:0000}", tourId);
            VMSequenceInfo dataObject = new VMSequenceInfo(null, "", tourId, DefaultDwellTime, tourName);
            m_newTourNode = new DataNode();
            m_newTourNode.IsGroup = false;
            m_newTourNode.NodeName = dataObject.Name;
            m_newTourNode.NodeID = dataObject.Id;
            m_newTourNode.Dirty = true;
            m_newTourNode.CanBeDeleted = false;
            m_newTourNode.Tag = dataObject;
            // The previous tour selection is saved before the draft is selected, so
            // CancelTourCreation can restore it.
            m_previousSelection = m_selectedTour;
            this.SelectedTourNode = m_newTourNode;
        }

        public void CancelTourCreation()
        {
            // Clearing the draft first is required. Otherwise the setter would turn a null
            // previous selection back into the draft.
            m_newTourNode = null;
            this.SelectedTourNode = m_previousSelection;
        }


        public void CommitTourCreation()
        {
            // Forgets the draft and the saved selection. The committed node stays selected.
            if (m_newTourNode != null)
            {
                m_newTourNode = null;
                m_previousSelection = null;
            }
        }

        /// <summary>
        /// Get/set DefaultDwellTime.
        /// </summary>
        public int DefaultDwellTime
        {
            // Starts at 0, and only this setter changes it. CreateDefaultTour reads it for new
            // tours.
            get { return m_defaultDwellTime; }
            set { m_defaultDwellTime = value; }
        }



        public DataNode SelectedTourNode
        {
            get { return m_selectedTour; }
            set
            {
                // Same rule as the alarm monitor group selection: null falls back to the pending
                // draft, and the event fires only on a real change of reference.
                DataNode dn = value;
                if (dn == null && m_newTourNode != null) // because of the bottom code
                {
                    dn = m_newTourNode;
                }

                if (dn != m_selectedTour)
                {
                    m_selectedTour = dn;
                    if (SelectedTourChanged != null)
                    {
                        SelectedTourChanged();
                    }
                }
            }
        }



        public bool IsMaxToursReached()
        {
            // With the default limit of 1000, a tour tree whose Count is 999 returns false and one
            // whose Count is 1000 returns true. A missing tree returns false.
            DataNode tours = GetTree(VirtualMatrixManager.TOURS);
            return tours != null && tours.Count >= m_maxTours;
        }


        public bool IsMaxItemPerTourReached(int videoSourcesCount)
        {
            // With the default limit of 100, a count of 99 returns false and 100 returns true, so
            // a caller checks before adding one more source.
            return videoSourcesCount >= m_maxVideoSourcesPerTour;
        }

        #endregion


        #region Salvo Selection


        /// <summary>
        /// Get/set SelectedSalvo.
        /// </summary>
        public DataNode SelectedSalvo
        {
            get { return m_selectedSalvo; }
            set
            {
                // Unlike the other selection setters, this one does no equality check. Every
                // assignment, including the same node or null, empties both salvo lists and raises
                // SelectedSalvoChanged. Clear acts on whatever lists the two list setters last
                // stored.
                m_selectedSalvo = value;
                SelectedSalvoMonitors.Clear();
                SelectedSalvoTours.Clear();
                if (SelectedSalvoChanged != null)
                {
                    SelectedSalvoChanged();
                }
            }
        }

        /// <summary>
        /// Get/set SelectedSalvoTours.
        /// </summary>
        public ArrayList SelectedSalvoTours
        {
            // The setter replaces the list object. Any holder of the old reference no longer sees
            // what the manager reads.
            get { return m_selectedSalvoTours; }
            set { m_selectedSalvoTours = value;}
        }

        /// <summary>
        /// Get/set SelectedSalvoMonitors.
        /// </summary>
        public ArrayList SelectedSalvoMonitors
        {
            get { return m_selectedSalvoMonitors; }
            set { m_selectedSalvoMonitors = value; }
        }

        public void LoadData()
        {
            // LoadData, UpdateSalvoData and SaveSalvoData only relay to their subscribers; the
            // manager itself loads and saves nothing here.
            if (LoadSalvoData != null)
            {
                LoadSalvoData();
            }
        }
        public void UpdateSalvoData()
        {
            if (UpdateSalvoDataEvent != null)
            {
                UpdateSalvoDataEvent();
            }
        }
        
        public void SaveSalvoData(Object sender, EventArgs e)
        {
            if (SaveSalvoDataEvent != null)
            {
                SaveSalvoDataEvent(sender, e);
            }
        }

        #endregion

        #region Screen Selection

        public DataNode SelectedScreenNode
        {
            get { return m_selectedScreen; }
            set
            {
                // The stored selection is always the SCREENS tree's own node: the one whose
                // VMScreen has the same VideoOutputId as the passed node's tag. When no node
                // matches, the previous selection is kept, and SelectedScreenChanged is still
                // raised. The passed node's Tag must be a VMScreen, or the cast throws.
                if (value != null)
                {
                    DataNode dn_screens = GetTree(VirtualMatrixManager.SCREENS);
                    foreach (DataNode dn in dn_screens.Childs)
                    {
                        if(((VMScreen)dn.Tag).VideoOutputId == ((VMScreen)value.Tag).VideoOutputId)
                        {
                            m_selectedScreen = dn;
                            break;
                        }
                    }
                }
                else
                {
                    m_selectedScreen = null;
                }

                if (SelectedScreenChanged != null)
                {
                    SelectedScreenChanged();
                }
            }
        }

        public bool RenameSelectedScreenNode(string newName)
        {
            // Requires a selected screen. The connector rename must succeed before anything local
            // changes, and a failure returns false with no other effect.
            if (m_virtualMatrixConnector.RenameScreen(((VMScreen)m_selectedScreen.Tag).ID, newName))
            {
                // changing screen also changes the wall service. 
                DataNode physicalTreeRoot = m_deviceManager.GetTree(DeviceManager.PHYSICAL);
                // A screen node's NodeID holds its VideoOutputId, set in LoadTree. Here it is used
                // as the GUID that locates the matching node in the physical tree. Only the first
                // match is renamed.
                DataNode[] nodes = physicalTreeRoot.DataNodeIndex.GetDataNodesByGuid(m_selectedScreen.NodeID);
                
                if (nodes != null && nodes.Length > 0)
                {
                    DataNode screenPhysicalNode = nodes[0]; 

                    DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();
                    args.DataNode = screenPhysicalNode;
                    args.ChangeType = DataNode.ChangingType.Rename;
                    // The old name is captured before the node is renamed, so subscribers of
                    // OnDataNodeChanged receive both values.
                    args.OldValue = screenPhysicalNode.NodeName;
                    screenPhysicalNode.NodeName = newName;

                    OnDataNodeChanged(DeviceManager.PHYSICAL, args);
                }

                // update my local data
                m_selectedScreen.NodeName = newName;
                ((VMScreen)m_selectedScreen.Tag).ScreenName = newName;
                if (SelectedScreenNameChanged != null)
                {
                    SelectedScreenNameChanged();
                }
                return true;
            }

            return false;
        }

        public bool SetCurrentScreenLayout(VMLayout newCurrentLayout)
        {
            // The client cannot set it, only the VM service - this  is what we must use to change it!
            if (m_virtualMatrixConnector.SetCurrentScreenLayout(m_selectedScreen.NodeName, newCurrentLayout))
            {
                ((VMScreen)m_selectedScreen.Tag).CurrentLayout = newCurrentLayout;
                return true;
            }

            return false;
        }
    #endregion

        #region Private methods

        /// <summary>
        /// Dispatches an event to all subscribers informing that everything is initialized.
        /// </summary>
        private void FireDataInitializedEvent()
        {
            // Each subscriber is called separately. If its target is an ISynchronizeInvoke that
            // needs marshalling, such as a control owned by another thread, the call goes through
            // the blocking Invoke. An exception from one subscriber is published and does not stop
            // the rest.
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixManager.FireDataInitializedEvent"));
            if (DataInitialized != null)
            {
                foreach (Delegate d in DataInitialized.GetInvocationList())
                {
                    ISynchronizeInvoke syncInvoke = d.Target as ISynchronizeInvoke;

                    try
                    {
                        if (m_logger.IsDebugEnabled) m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for Initialize())", d.Method.ReflectedType.FullName, d.Method.Name));
                        if (syncInvoke != null && syncInvoke.InvokeRequired)
                        {
                            syncInvoke.Invoke(d, null);
                        }
                        else
                        {
                            ((DataInitializedEventHandler)d)();
                        }
                    }
                    catch (Exception ex)
                    {
                        UIExceptionManager.PublishNow(this, ex);
                    }
                }
            }
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixManager.FireDataInitializedEvent"));
        }
        
        /// <summary>
        /// Dispatches an event to all subscribers informing that a tree has changed.
        /// </summary>
        /// <param name="treeName">Tree name</param>
        private void FireDataChangedEvent(string treeName)
        {
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixManager.FireDataChangedEvent", treeName));

            if (DataChanged != null)
            {
                m_logger.Debug("Firing event for DataChangedEvent");
                // Unlike DataInitialized, this multicast call runs every handler on the caller's
                // thread. The first handler that throws stops the remaining ones, and the
                // exception reaches the caller.
                DataChanged(treeName);
            }
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixManager.FireDataChangedEvent", treeName));
        }


        /// <summary>
        /// Loads a tree with data from the services
        /// </summary>
        /// <param name="treeName">A tree name</param>
        private void LoadTree(string treeName)
        {
            // The tree is cleared before the branch for its name runs. A failure inside a branch
            // is therefore published with a "list could not be loaded" message and leaves the tree
            // empty or partly filled. GetTree and Clear sit outside every try, so their exceptions
            // propagate. A name with no branch leaves the tree cleared and empty.
            m_logger.Info(StdFormatter.MethodEnter("LoadTree", treeName));
            DataNode tree = GetTree(treeName);

            tree.Clear();

            if (treeName == CAMERA)
            {
                tree.NodeID = "2";
                try
                {
                    this.ServicesManager.GetCamerasGroups(tree);
                    m_logger.Info(string.Format("   Got {0} cameras in tree", tree.Count));
                }
                catch (Exception exc)
                {
                    UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.Camera));
                }
            }
            else
            {
                if (treeName == PTZPROTOCOL)
                {
                    try
                    {
                        // Protocol names serve as both the display name and the id of each node.
                        string[] ptzProtocols = m_virtualMatrixConnector.GetPtzProtocols();
                        foreach (string ptzProtocol in ptzProtocols)
                        {
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = ptzProtocol;
                            dn.NodeID = ptzProtocol;
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} PTZ protocols in tree", ptzProtocols.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.PtzProtocol));
                    }
                }
                else if (treeName == KBPROTOCOL)
                {
                    try
                    {
                        string[] kbProtocols = m_virtualMatrixConnector.GetKeyboardProtocols();
                        foreach (string kbProtocol in kbProtocols)
                        {
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = kbProtocol;
                            dn.NodeID = kbProtocol;
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} keyboard protocols in tree", kbProtocols.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.KeyboardProtocol));
                    }
                }
                else if (treeName == MONITOR)
                {
                    tree.NodeID = "3";
                    try
                    {
                        this.ServicesManager.GetMonitorsGroups(tree);
                        m_logger.Info(string.Format("   Got {0} monitor groups in tree", tree.Count));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.Monitor));
                    }
                }
                else if (treeName == SERIALPORT)
                {
                    try
                    {
                        DataNode physicalTreeRoot = m_deviceManager.GetTree(DeviceManager.PHYSICAL);
                        GetSerialPortsList(tree, physicalTreeRoot);
                        m_logger.Info(string.Format("   Got {0} serial port groups in tree", tree.Count));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.SerialPort));
                    }
                }
                else if (treeName == VIDEOSOURCE)
                {
                    try
                    {
                        // Reads the CAMERA tree, so that tree must be loaded first. A source whose
                        // InternalId matches no camera node is skipped, yet the log still reports
                        // sources.Length. Input 12 with the camera "Lobby" becomes "12 - Lobby"
                        // with the id "12".
                        VMVideoSource[] sources = m_virtualMatrixConnector.VMVideoSources;
                        DataNode cameraTree = GetTree(VirtualMatrixManager.CAMERA);
                       
                        foreach (VMVideoSource i in sources)
                        {
                            DataNode child = new DataNode();
                            child.IsGroup = false;
                            DataNode camera = cameraTree.GetChildByID(i.InternalId.ToString(), false);
                            if (camera != null)
                            {
                                string cameraName = camera.NodeName;
                                child.NodeName = i.InputNumber.ToString() + " - " + cameraName;
                                child.NodeID = i.InputNumber.ToString();
                                child.Tag = i;
                                tree.AddChild(child);
                            }
                        }
                        m_logger.Info(string.Format("   Got {0} video sources (cameras) in tree", sources.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.VideoSource));
                    }
                }
                else if (treeName == VIDEOOUTPUT)
                {
                    try
                    {
                        // Reads the MONITOR tree. Unlike video sources, an output with no matching
                        // monitor is still added, named by its number alone, so output 4 without a
                        // monitor becomes "4". The node id is always the output number.
                        VMVideoOutput[] outputs = m_virtualMatrixConnector.VideoOutputs;
                        DataNode monitorTree = GetTree(VirtualMatrixManager.MONITOR);

                        foreach (VMVideoOutput o in outputs)
                        {
                            DataNode child = new DataNode();
                            child.IsGroup = false;
                            DataNode monitor = monitorTree.GetChildByID(o.OutputId.ToString(), false);
                            if (monitor != null)
                            {
                                string cameraName = monitor.NodeName;
                                child.NodeName = o.OutputNumber.ToString() + " - " + cameraName;
                            }
                            else
                            {
                                child.NodeName = o.OutputNumber.ToString();
                            }

                            child.NodeID = o.OutputNumber.ToString();
                            child.Tag = o;
                            tree.AddChild(child);
                            
                        }
                        tree.Sort(DataNodeSortType.Name,true);
                        m_logger.Info(string.Format("   Got {0} video inputs (monitors) in tree", outputs.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.VideoOutput));
                    }
                }
                else if (treeName == KEYBOARDS)
                {
                    try
                    {
                        VMKeyboard[] keyboards = m_virtualMatrixConnector.VMKeyboards;
                        // A keyboard whose serial port is not found in the SERIALPORT tree is only
                        // logged, and the keyboard is still added. The keyboard name doubles as
                        // its node id.
                        foreach (VMKeyboard kb in keyboards)
                        {
                            if(!ValidateSerialPort(kb.SerialPort))
                            {
                                m_logger.Error(string.Format("Could not find the Serial Port '{0}' attached to keyboard '{1}'.", kb.SerialPort, kb.Name));
                            }
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = kb.Name;
                            dn.NodeID = kb.Name;
                            dn.Tag = kb;
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} keyboards in tree", keyboards.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.Keyboard));
                    }
                }
                else if (treeName == TOURS)
                {
                    try
                    {
                        // Each tour's items are copied into the node's Elements. The node id is
                        // the tour's Id, which SelectedTourNode and TourNameIsUsed compare
                        // against.
                        VMSequenceInfo[] sequences = m_virtualMatrixConnector.SequencesInfo;

                        foreach (VMSequenceInfo s in sequences)
                        {
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = s.Name.ToString();
                            dn.NodeID = s.Id.ToString();
                            dn.Tag = s;
                           
                            if (s.SequenceItems != null)
                            {
                                foreach (VMSequenceItemInfo sequenceItem in s.SequenceItems)
                                {
                                    dn.Elements.Add(sequenceItem);
                                }
                            }
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} tours in tree", sequences.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.CameraSequence));
                    }
                }
                else if (treeName == ALARMMONITORGROUPS)
                {
                    try
                    {
                        // The groups come from a connector call here, not from a cached property,
                        // and each group's monitors are copied into Elements.
                        List<VMAlarmMonitorGroup> alarmMonitorGroups = m_virtualMatrixConnector.GetAlarmMonitorGroups();

                        foreach (VMAlarmMonitorGroup amg in alarmMonitorGroups)
                        {
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = amg.Name.ToString();
                            dn.NodeID = amg.Id.ToString();
                            dn.Tag = amg;
                            if (amg.Monitors != null && amg.Monitors.Count > 0)
                            {
                                foreach (VMMonitorInfo sequenceItem in amg.Monitors)
                                {
                                    dn.Elements.Add(sequenceItem);
                                }
                            }
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} alarm monitor groups in tree", alarmMonitorGroups.Count));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.CameraSequence));
                    }
                }
                else if (treeName == GENERALSETTING)
                {
                    try
                    {
                        // The placeholder child is added before the connector is asked for
                        // settings. The tree therefore always holds one node, even when the
                        // settings are null or reading them throws.
                        DataNode dn = new DataNode();
                        dn.IsGroup = false;
                        // Add default, incase we don't have a communication with the backend
                        dn.Tag = new VMGeneralSetting(0, 0, 0, "", 0);
                        tree.AddChild(dn);

                        VMGeneralSetting vmgs = m_virtualMatrixConnector.VMGeneralSettings;
                        if (vmgs != null)
                        {
                            dn.Tag = vmgs;
                            m_logger.Info("   Got the Virtual Matrix general settings tree");
                        }
                        else 
                        {
                            m_logger.Error("Cannot Load General Settings: m_virtualMatrixConnector.VMGeneralSettings is null");
                        }
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.GeneralSettings));
                    }
                }
                else if (treeName == VMEXPLORERTREE)
                {
                    // Builds the fixed category nodes of the explorer; no data is fetched, so this
                    // branch needs no try. Each node's Type is a VMTypes value that lets the UI
                    // tell categories apart. The OSD and alarm monitor group nodes hang under the
                    // monitor node.
                    DataNode child;
                    #region VMEXPLORERTREE
                    child = new DataNode();
                    child.NodeName = VIDEOSOURCE;
                    child.Type = (int)VirtualMatrixManager.VMTypes.VIDEO_SOURCE;
                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.SCREENS;
                    child.Type = (int)VirtualMatrixManager.VMTypes.SCREEN;
                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.MONITOR;
                    child.Type = (int)VirtualMatrixManager.VMTypes.VIDEO_OUTPUT;

                    // Connect OSD node to the monitor node
                    DataNode osdNode = new DataNode();
                    osdNode.NodeName = MONITOR_OSD;
                    osdNode.Type = (int)VirtualMatrixManager.VMTypes.OSD;
                    child.AddChild(osdNode);

                    // Alarm monitor group
                    DataNode alarmMonitorGroup = new DataNode();
                    alarmMonitorGroup.NodeName = ALARMMONITORGROUPS;
                    alarmMonitorGroup.Type = (int)VirtualMatrixManager.VMTypes.ALARM_MONITOR_GROUP;
                    child.AddChild(alarmMonitorGroup);

                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.KEYBOARDS;
                    child.Type = (int)VirtualMatrixManager.VMTypes.KEYBOARD;
                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.TOURS;
                    child.Type = (int)VirtualMatrixManager.VMTypes.TOUR;
                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.SALVO;
                    child.Type = (int)VirtualMatrixManager.VMTypes.SALVO;
                    tree.AddChild(child);

                    child = new DataNode();
                    child.NodeName = VirtualMatrixManager.GENERALSETTING;
                    child.Type = (int)VirtualMatrixManager.VMTypes.GENERAL_SETTINGS;
                    tree.AddChild(child);
                    m_logger.Info("   Initialized the Virtual Matrix settings tree");
                    #endregion VMEXPLORERTREE
                }

                else if (treeName == VirtualMatrixManager.SALVO)
                {
                    try
                    {
                        VMSalvoInfo[] salvos = m_virtualMatrixConnector.SalvosInfo;

                        foreach (VMSalvoInfo s in salvos)
                        {
                            DataNode dn = new DataNode();
                            dn.IsGroup = false;
                            dn.NodeName = s.Name.ToString();
                            dn.NodeID = s.Id.ToString();
                            dn.Tag = s;
                            if (s.SalvoItems != null)
                            {
                                foreach (VMSalvoItemInfo SalvoItem in s.SalvoItems)
                                {
                                    dn.Elements.Add(SalvoItem);
                                }
                            }
                            tree.AddChild(dn);
                        }
                        m_logger.Info(string.Format("   Got {0} salvos in tree", salvos.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.Salvo));
                    }
                }
                else if (treeName == VirtualMatrixManager.SCREENS)
                {
                    try
                    {
                        // Needs both MONITOR and VIDEOOUTPUT loaded. Monitors are taken from the
                        // literal-named child group when it exists, otherwise from the monitor
                        // tree root.
                        VMScreen[] vmscreens = m_virtualMatrixConnector.ScreenInfo;
                        DataNode monitorTree = GetTree(VirtualMatrixManager.MONITOR);
                        DataNode monitors = monitorTree;

                        foreach(DataNode dn in monitorTree.Childs)
                        {
                            if(dn.NodeName == "All Monitors")// all monitors - hard coded, conflicting with the localized version...
                            {
                                monitors = dn;
                                break;
                            }
                        }

                        DataNode vmMonitors = GetTree(VirtualMatrixManager.VIDEOOUTPUT);

                        foreach (VMScreen vmscreen in vmscreens)
                        {
                            foreach(DataNode monitor in monitors.Childs)
                            {
                                // Convert.ToInt32 throws on a non-numeric monitor id. The branch
                                // catch then publishes the error and stops building screens.
                                int checkNodeId = Convert.ToInt32(monitor.NodeID);
                                if(!monitor.IsGroup && vmscreen.MonitorByID(checkNodeId) != null)
                                {
                                    VMMonitor mon = vmscreen.MonitorByID(checkNodeId);
                                    mon.Name = monitor.NodeName;

                                    foreach (DataNode vmMonitor in vmMonitors.Childs)
                                    {
                                        VMVideoOutput videoOutput = vmMonitor.Tag as VMVideoOutput;
                                        if (!vmMonitor.IsGroup && videoOutput != null)
                                        {
                                            // A monitor is linked to the video output whose
                                            // OutputId equals the monitor's node id. The screen's
                                            // monitor then records that output node's id (its
                                            // output number) and its alarm monitor group.
                                            if (videoOutput.OutputId.ToString() == monitor.NodeID)
                                            {
                                                mon.VMID = vmMonitor.NodeID;
                                                mon.AlarmMonitorGroup = videoOutput.AlarmMonitorGroup;
                                                break;
                                            }
                                        }
                                    }
                                    // When no output matched and VMID is still null, the monitor
                                    // gets "-" and the invalid-group sentinel.
                                    if (mon.VMID == null)
                                    {
                                        mon.VMID = "-";
                                        mon.AlarmMonitorGroup = InvalidAlarmMonitorGroup;
                                    }                                    
                                }
                            }
                            DataNode screen = new DataNode();
                            screen.IsGroup = false;
                            screen.NodeName = vmscreen.ScreenName;
                            // VideoOutputId becomes the node id. SelectedScreenNode matches on it,
                            // and RenameSelectedScreenNode uses it as a physical tree GUID.
                            screen.NodeID = vmscreen.VideoOutputId;
                            screen.Tag = vmscreen;
                            tree.AddChild(screen);
                        }
                        m_logger.Info(string.Format("   Got {0} screens in tree",vmscreens.Length));
                    }
                    catch (Exception exc)
                    {
                        UIExceptionManager.PublishNow(this, exc, AssemblyStrings.Error.ListCouldNotBeLoaded.Format(AssemblyStrings.UserInterface.Screen));
                    }
                }
            }

            m_logger.Info(StdFormatter.MethodLeave("LoadTree", treeName));
        }

        /// <summary>
        /// Determines whether the given 'id' is already in use by any salvo, excluding the given salvo.
        /// </summary>
        /// <param name="thisSalvoInfo">The salvo which is not to be used in the query</param>
        /// <param name="id">The id to check for in the list of salvo infos</param>
        /// <returns>True if id occurs in existing salvos *excluding* the thisSalvoInfo</returns>
        public bool SalvoIdIsUsed(VMSalvoInfo thisSalvoInfo, string id)
        {
            // Matches the text of SalvoId exactly, so id "5" matches SalvoId 5 but "05" does not.
            // The salvo being edited is skipped by comparing Id.
            VMSalvoInfo[] salvoInfos = m_virtualMatrixConnector.SalvosInfo;
            foreach (VMSalvoInfo s in salvoInfos)
            {
                if (thisSalvoInfo.Id != s.Id)
                {
                    if (s.SalvoId.ToString() == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the given 'name' is already in use by any tour, excluding the given tour.
        /// </summary>
        /// <param name="thisId">The tour id which is not to be used in the query</param>
        /// <param name="name">The name to check for in the list of tour infos</param>
        /// <returns>true if name occurs in existing tours *excluding* the thisTourInfo</returns>
        public bool TourNameIsUsed(string thisId, string name)
        {
            // The name comparison is case-sensitive, unlike the alarm monitor group name search.
            // It reads the connector's saved tours, so a draft tour is not considered.
            VMSequenceInfo[] tourInfos = m_virtualMatrixConnector.SequencesInfo;
            foreach (VMSequenceInfo s in tourInfos)
            {
                if (s.Id != thisId)
                {
                    if (s.Name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the given 'tourId' is already in use by any tour, excluding the given tour.
        /// </summary>
        /// <param name="thisId">The tour id which is not to be used in the query</param>
        /// <param name="tourId">The id to check for in the list of tour infos</param>
        /// <returns>true if id occurs in existing tours *excluding* the thisTourInfo</returns>
        public bool TourIdIsUsed(string thisId, int tourId)
        {
            // Same scan as TourNameIsUsed, but matching the numeric TourId that GetNextTourId
            // hands out.
            VMSequenceInfo[] tourInfos = m_virtualMatrixConnector.SequencesInfo;
            foreach (VMSequenceInfo s in tourInfos)
            {
                if (s.Id != thisId)
                {
                    if (s.TourId == tourId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public int GetCameraIntelliStreamId(int cameraDbId)
        {
            // Maps a camera's database id to its input number by a linear scan, returning -1 when
            // no video source has that InternalId.
            foreach (VMVideoSource i in m_virtualMatrixConnector.VMVideoSources)
            {
                if (i.InternalId == cameraDbId)
                {
                    return i.InputNumber;
                }
            }
            return -1;
        }

        public int GetMonitorIntelliStreamId(int monitorDbId)
        {
            // Maps a monitor's database id to its output number by a linear scan, returning -1
            // when no output has that OutputId.
            foreach (VMVideoOutput o in m_virtualMatrixConnector.VideoOutputs)
            {
                if (o.OutputId == monitorDbId)
                {
                    return o.OutputNumber;
                }
            }
            return -1;
        }   

        private bool ValidateSerialPort(string serialPortToValidate)
        {
            // Looks up an exact GUID match in the SERIALPORT tree. Only port nodes carry a copied
            // GUID, so a unit's GUID never matches. The tree must be loaded before keyboards are
            // checked.
            DataNode treeSerialport = GetTree(VirtualMatrixManager.SERIALPORT);
            DataNode node = treeSerialport.FindNodeByGUID(serialPortToValidate, DataNode.FindOptions.EqualOnly);
            return (node != null);
        }

        /// <summary>
        /// Walks the physical tree recursively: UNIT nodes become groups, SERIALPORT nodes become
        /// serial ports, and group nodes are flattened into the current parent.
        /// </summary>
        private void GetSerialPortsList(DataNode node, DataNode physicalTree)
        {
            // A unit's group node is filled before it is attached to the parent. A physical group
            // adds no node of its own, and its contents land in the current parent. For example,
            // root → group "Site" → unit "U1" with ports COM1 and COM2 becomes root → U1 → COM1,
            // COM2.
            DataNode dn;
            foreach (DataNode dnPhysicalTree in physicalTree.Childs)
            {
                if (!dnPhysicalTree.IsGroup)
                {
                    if (dnPhysicalTree.Type == (int)DeviceType.UNIT)
                    {
                        dn = new DataNode();
                        dn.NodeName = dnPhysicalTree.NodeName;
                        dn.NodeID = dnPhysicalTree.NodeID;
                        dn.IsGroup = true;
                        GetSerialPortsList(dn, dnPhysicalTree);
                        node.AddChild(dn);
                    }
                    else if (dnPhysicalTree.Type == (int)DeviceType.SERIALPORT)
                    {
                        DataNode dnChild = new DataNode();
                        dnChild.NodeName = dnPhysicalTree.NodeName;
                        dnChild.NodeID = dnPhysicalTree.NodeID;
                        dnChild.NodeGUID = dnPhysicalTree.NodeGUID;
                        dnChild.IsGroup = false;
                        m_logger.Info(string.Format("   Loaded serial port '{0}'", dnChild.NodeName));
                        node.AddChild(dnChild);
                    }
                    // else nothing - or we will see every communication link.
               }
               else
               {
                    GetSerialPortsList(node, dnPhysicalTree);
               }
            }
        }

        private void m_deviceManager_TreeChangedEvent(string treeName)
        {
            // Only a change to the physical tree matters here. The serial port tree is rebuilt
            // without raising DataChanged, and existing keyboards are not checked again.
            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodEnter("m_deviceManager_TreeChangedEvent", treeName));

            if(treeName == DeviceManager.PHYSICAL)
            {
                LoadTree(SERIALPORT);
            }

            if (m_logger.IsDebugEnabled) m_logger.Debug(StdFormatter.MethodLeave("m_deviceManager_TreeChangedEvent", treeName));
        }

        #endregion privates



        public long GetMaxAllowedMonitorId()
        {
            // The default Int64.MaxValue means no cap. When the current site is an effective
            // multisite member, the cap is one below its base site id: a BaseSiteId of 100000
            // gives 99999. Any failure is logged and the default is returned.
            long retVal = Int64.MaxValue;
            try
            {
                IMultisiteManagement manager = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IMultisiteManagement;
                if (manager != null)
                {
                    SiteEntity thisSite = manager.GetCurrentSite();
                    if (thisSite != null && thisSite.MultiSiteMembership.IsMemberEffective)
                    {
                        retVal = thisSite.MultiSiteMembership.BaseSiteId - 1;
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error("Exception occurred while calling GetMaxAllowedMonitorId()", e);
            }

            return retVal;
        }

        /// <summary>
        /// Stored in the Type of the explorer nodes built by LoadTree's VMEXPLORERTREE branch.
        /// </summary>
        public enum VMTypes
        {
            VIDEO_SOURCE     = 0,
            VIDEO_OUTPUT     = 1,
            KEYBOARD         = 2,
            TOUR             = 3,
            GENERAL_SETTINGS = 4,
            SALVO            = 5,
            OSD              = 6,
            SCREEN           = 7,
            ALARM_MONITOR_GROUP = 8,
        }

        public List<VMAlarmMonitorGroup> GetAlarmMonitorGroups()
        {
            // Asks the connector directly and does not read the ALARMMONITORGROUPS tree.
            return m_virtualMatrixConnector.GetAlarmMonitorGroups();
        }

        /// <summary>
        /// These are public delegate fields, not events, so any holder can assign or invoke them.
        /// Inside this class they are raised through SelectionTourChanged and
        /// SelectionAlarmMonitorGroupChanged.
        /// </summary>
        public DataNode.SelectionChangeEventHandler SelectionTourChangeEvent;
        public DataNode.SelectionChangeEventHandler SelectionAlarmMonitorGroupChangeEvent;
    }
}
