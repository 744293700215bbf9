/*
 * Keeps a client-side working copy of the video matrix configuration as nested PropertyBag
 * sections, and converts those sections to and from typed objects for video sources, outputs,
 * keyboards, sequences, salvos and screens. LoadVMConfiguration must run first. It polls the
 * business-logic connector service for the global bag, clones it and keeps its
 * "VirtualMatrixConfiguration" section. Getters rebuild a scratch list field and hand one section
 * at a time to GetConfigurationProperties, which fills or annotates that list by section name.
 * Most setters rewrite one section and clear the OSD-only flag. ApplyChanges puts the section back
 * into the global bag and sends it. Sequences, salvos and screens also merge rows from database
 * and screen services.
 */
#region -- Using directives --

using System;
using System.Collections;
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;

#endregion // -- Using directives --

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Provides helper function to connect to 'parent' Virtual Matrix service.
    /// </summary>
    public class VirtualMatrixConnector
    {
        #region -- Private variables --
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Single shared instance, created on the first GetInstance call. The constructor is also
        /// public, so other instances can exist, each with its own separate state.
        /// </summary>
        private static VirtualMatrixConnector m_instance;
        /// <summary>
        /// Cached service proxies. Each is resolved lazily by its matching private property on
        /// first use and kept once it is non-null. A failed lookup leaves the field null, so the
        /// next access tries again.
        /// </summary>
        private IDirectoryService m_directoryService;
        private IVirtualMatrix m_virtualMatrix;
        private IPtzTranslatorFactory m_ptzTranslatorService;

        /// <summary>
        /// Entire bag returned by the connector service's GetVMConfiguration. ApplyChanges replaces
        /// its "VirtualMatrixConfiguration" entry with m_VMConfigurationPropertyBag and sends the
        /// whole bag back. It stays null until LoadVMConfiguration has obtained it.
        /// </summary>
        PropertyBag m_VMGlobalConfiguration;

        /// <summary>
        /// Editable section taken from a clone of the global bag. Every section getter reads it and
        /// every setter writes into it. Setters therefore need a successful load first, or they
        /// throw on the null bag.
        /// </summary>
        private PropertyBag m_VMConfigurationPropertyBag;
        /// <summary>
        /// Scratch lists. A getter replaces one of them with a new list and then calls
        /// GetConfigurationProperties, which appends to or annotates that list; this is how the
        /// parser knows where its results go. The contents hold only until the next getter call.
        /// </summary>
        private ArrayList m_vmVideoSources;
        private ArrayList m_vmVideoOuputs;
        private ArrayList m_vmKeyboards;
        /// <summary>
        /// Protocol name lists. They keep the last successful result, which the protocol getters
        /// return again when the translator service cannot be found.
        /// </summary>
        private ArrayList m_ptzProtocolsList;
        private ArrayList m_keyboardProtocolsList;
        private ArrayList m_sequenceList;
        private ArrayList m_salvoList;
        /// <summary>
        /// Screens parsed from ScreensBag, keyed by VideoOutputId. The ScreenInfo getter recreates
        /// this dictionary on every call.
        /// </summary>
        private Dictionary<string, Syravex.VideoSolutions.ControlCenter.Core.VMScreen> m_screenList;
        /// <summary>
        /// The sequences and salvos setters set these to the first entry the service returns. The
        /// public properties can also set them directly.
        /// </summary>
        private VMSequenceInfo m_currentSequence;
        private VMSalvoInfo m_currentSalvo;
        /// <summary>
        /// Screen manager used to read and save current layouts. Because of the as-cast in the
        /// constructor, it is null if the returned manager is not an IScreenManager.
        /// </summary>
        private Syravex.VideoSolutions.Business.Common.IScreenManager m_screenManager;
        /// <summary>
        /// Set by LoadVMConfiguration when the section cannot be obtained or any exception occurs.
        /// It is reset at the start of each load.
        /// </summary>
        private bool m_failedToLoad;
        /// <summary>
        /// True only after the OSDConfiguration setter. Every other section setter, and each load,
        /// clears it. ApplyChanges uses it to choose the OSD-only update instead of sending the
        /// whole configuration. It reflects only the last setter used, so setting OSD after another
        /// section leaves the flag true.
        /// </summary>
        private bool m_osdConfigChangeOnly;
        
        // Priority by group
        private List<VMAlarmMonitorGroup> m_alarmMonitorGroups;
        #endregion // -- Private variables --

        #region -- Constructors and Desctructors --

        /// <summary>
        /// Class constructor.
        /// </summary>
        public VirtualMatrixConnector()
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector ctr", null));

            // Fetches the screen manager once, by a fixed key, from the client SDK data-access
            // manager. GetCurrentLayouts and SetCurrentScreenLayout use it later.
            m_screenManager = Syravex.VideoSolutions.ControlCenter.DataAccesslayer.ClientSdkDalManager.Instance.GetManager("75E7F389-9C7C-4986-8E0E-E2233D4467D6") as Syravex.VideoSolutions.Business.Common.IScreenManager;

            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector ctr", null));
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns the same object afterwards.
        /// Construction does not load anything, so callers still need LoadVMConfiguration before
        /// reading or writing sections.
        /// </summary>
        public static VirtualMatrixConnector GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new VirtualMatrixConnector();
            }
            return m_instance;
        }

        #endregion // -- Constructors and Desctructors --
        #region -- Public Properties -----------------------------------------------

        /// <summary>
        /// Returns the live section, not a copy, so changes made through it are sent by the next
        /// ApplyChanges. Null before a successful load.
        /// </summary>
        public PropertyBag VMConfigurationBag
        {
            get { return m_VMConfigurationPropertyBag; }
        }

        /// <summary>
        /// Sends the edited section to the server and returns the update's status. False comes from
        /// a failed OSD or full update, or from a missing connector service. A serial-port conflict
        /// is turned into an exception rather than a false result.
        /// </summary>
        public bool ApplyChanges(bool validateSerialPorts)
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.ApplyChanges", null));

            bool result = true;

            try
            {
                // Remove followed by Add replaces the entry, so whatever bag
                // m_VMConfigurationPropertyBag now refers to is what goes out, including one
                // swapped in by the sequence or salvo setters. This needs a prior load; otherwise
                // the call throws and is logged and rethrown below.
                m_VMGlobalConfiguration.Remove("VirtualMatrixConfiguration");
                m_VMGlobalConfiguration.Add("VirtualMatrixConfiguration", m_VMConfigurationPropertyBag);

                if (validateSerialPorts)
                {
                    try
                    {
                        StringList errorList;
                        // Validation covers only the keyboards section, so the section must
                        // contain a KeyboardsBag for this cast and the Count logging to work.
                        PropertyBag keyboards = (PropertyBag)m_VMConfigurationPropertyBag["KeyboardsBag"];
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Preparing to call m_virtualMatrix.ValidateSerialPorts(keyboards.Count={0})", keyboards.Count));
                        }
                        // On failure, errorList holds a camera id at index 0 and the conflicting
                        // keyboard at index 1. The camera id is looked up in the device manager's
                        // camera cache to get a display name, so the warning names both devices.
                        result = VirtualMatrixService.ValidateSerialPorts(keyboards, out errorList);
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Returned to call m_virtualMatrix.ValidateSerialPorts(errorList.Count={0}) with status '{1}'", errorList.Count, result));
                        }

                        if (!result)
                        {
                            string camId = errorList[0];
                            DeviceManager deviceManager = DeviceManager.GetInstance();
                            DataObject deviceDataObject = deviceManager.ServicesManager.m_cameraCacheList.GetDataObject(camId);
                            string camera = deviceDataObject.Name;
                            string keyboard = errorList[1];
                            // The thrown exception passes through the inner catch and then the
                            // outer general catch, so it is logged twice before it reaches the
                            // caller.
                            throw new SyravexException(AssemblyStrings.Warning.SerialPortOnKeyboardAlreadyUsedByCamera.Format(keyboard, camera));
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Exception occurred in call to m_virtualMatrix.ValidateSerialPorts()", ex);
                        throw;
                    }
                }

                if (result)
                {
                    if (m_osdConfigChangeOnly) // true if Only OSD config has changed (updates can be done with 'gentler' way thru BL service & directly into DB)
                    {
                        // OSD-only path. The monitor service is fetched by the general service
                        // interface and cast to IMonitor, and only the OSD bag is sent to it.
                        IMonitor monitorService = (IMonitor)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);
                        result = monitorService.SetMonitorsOSDConfiguration(OSDConfiguration);
                        // The flag is cleared only on success, so after a failed attempt the next
                        // ApplyChanges still takes the OSD-only path.
                        if (result)
                        {
                            m_osdConfigChangeOnly = false;
                        }
                    }
                    else  // set VM config 'normally'
                    {
                        // Full path. The whole global bag is sent, including the section that was
                        // just re-added to it above.
                        IVirtualMatrixConnectorManager vmcService = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrixConnectorManager), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IVirtualMatrixConnectorManager;
                        if (vmcService != null)
                        {
                            if (m_logger.IsDebugEnabled)
                            {
                                m_logger.Debug(String.Format("Preparing to call vmcService.SetVMConfiguration(...)"));
                            }

                            result = vmcService.SetVMConfiguration(m_VMGlobalConfiguration);

                            if (m_logger.IsDebugEnabled)
                            {
                                m_logger.Debug(String.Format("Returned to call vmcService.SetVMConfiguration(...) with status '{0}'", result));
                            }
                        }
                        else
                        {
                            m_logger.Error("Could not get the IVirtualMatrixConnectorManager interface from the BL service. Cancelled the VM configuration update.");
                            result = false;
                        }
                    }

                    // The full dump is built only on success and only when debug logging is on,
                    // which avoids building a large string otherwise.
                    if (result && m_logger.IsDebugEnabled)
                    {
                        System.Text.StringBuilder logTrace = new System.Text.StringBuilder("SAVED Virtual Matrix configuration:" + Environment.NewLine);
                        DumpVMConfiguration(logTrace, m_VMGlobalConfiguration, "m_VMGlobalConfiguration", 0, null);

                        m_logger.Debug(Environment.NewLine + logTrace.ToString());
                    }
                }
            }
            catch (VirtualMatrixRestartingException vmre)
            {
                // A restart of the matrix service is shown to the user as information and not
                // rethrown. The method then returns whatever value result had when the exception
                // occurred.
                UIExceptionManager.PublishNow(this, vmre, AssemblyStrings.Info.WaitVirtualMatrixRestarting_61);
            }
            catch (Exception ex)
            {
                // Any other exception, including the serial-port conflict, is logged and rethrown.
                // The method-leave trace below is then skipped.
                m_logger.Error(string.Format("Exception occurred in call to VirtualMatrixConnector.ApplyChanges({0})", validateSerialPorts), ex);
                throw;
            }

            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.ApplyChanges", null));

            return result;
        }

        /// <summary>
        /// Builds the PTZ protocol names from the translator factory. The list is recreated before
        /// parsing because GetConfigurationProperties appends into m_ptzProtocolsList and only logs
        /// an error when it is null.
        /// </summary>
        public string[] GetPtzProtocols()
        {
            if (PtzTranslatorFactoryService != null)
            {
                m_ptzProtocolsList = new ArrayList();
                PropertyBag pBag = PtzTranslatorFactoryService.GetProperties(null);

                // The camera translators entry holds one sub-bag per translator, and each
                // contributes its TranslatorName string to the list.
                if (pBag[PtzTranslatorBagConstants.AvailableCameraTranslators] != null)
                {
                    GetConfigurationProperties(PtzTranslatorBagConstants.AvailableCameraTranslators, pBag[PtzTranslatorBagConstants.AvailableCameraTranslators] as PropertyBag);
                }
            }
            else
            {
                m_logger.Error("m_ptzTranslatorService is nullin GetPtzProtocols");
                if (m_ptzProtocolsList == null)
                {
                    m_ptzProtocolsList = new ArrayList();
                }
            }
            // If the translator service is missing, this returns the previous call's list. On the
            // first call the list is empty.
            return (string[])m_ptzProtocolsList.ToArray(typeof(string));
        }

        /// <summary>
        /// Same flow as GetPtzProtocols, but it reads the keyboard translators entry into
        /// m_keyboardProtocolsList.
        /// </summary>
        public string[] GetKeyboardProtocols()
        {
            if (PtzTranslatorFactoryService != null)
            {
                m_keyboardProtocolsList = new ArrayList();
                PropertyBag pBag = PtzTranslatorFactoryService.GetProperties(null);

                if (pBag[PtzTranslatorBagConstants.AvailableKeyboardTranslators] != null)
                {
                    GetConfigurationProperties(PtzTranslatorBagConstants.AvailableKeyboardTranslators, pBag[PtzTranslatorBagConstants.AvailableKeyboardTranslators] as PropertyBag);
                }
            }
            else
            {
                m_logger.Error("m_ptzTranslatorService is null");
                if (m_keyboardProtocolsList == null)
                {
                    m_keyboardProtocolsList = new ArrayList();
                }
            }
            // The same as for PTZ protocols: a missing service reuses the last list, which is
            // empty on the first call.
            return (string[])m_keyboardProtocolsList.ToArray(typeof(string));
        }

        /// <summary>
        /// Bundles five scalar entries of the section. The getter unboxes each entry directly, so a
        /// missing value throws NullReferenceException and a differently typed one throws
        /// InvalidCastException. It returns null only before a load.
        /// </summary>
        public VMGeneralSetting VMGeneralSettings
        {
            get
            {
                if (m_VMConfigurationPropertyBag != null)
                {
                    VMGeneralSetting serverSetting = new VMGeneralSetting((int)m_VMConfigurationPropertyBag["PlaybackDelay"]
                                                    , (int)m_VMConfigurationPropertyBag["MinimumPlaybackDuration"]
                                                    , (int)m_VMConfigurationPropertyBag["DefaultDwellTime"]
                                                    , (string)m_VMConfigurationPropertyBag["StarveModeOnSwitch"]
                                                    , (int)m_VMConfigurationPropertyBag["AlarmQueueLength"]);
                    return serverSetting;
                }
                return null;
            }
            set
            {
                m_logger.Info("Setting the IntelliStream general settings");

                // Each key is removed and then added again, which replaces its value. This needs a
                // loaded section and a non-null value.
                m_VMConfigurationPropertyBag.Remove("PlaybackDelay");
                m_VMConfigurationPropertyBag.Remove("MinimumPlaybackDuration");
                m_VMConfigurationPropertyBag.Remove("DefaultDwellTime");
                m_VMConfigurationPropertyBag.Remove("StarveModeOnSwitch");
                m_VMConfigurationPropertyBag.Remove("AlarmQueueLength");

                m_VMConfigurationPropertyBag.Add("PlaybackDelay", value.PlaybackDelay);
                m_VMConfigurationPropertyBag.Add("MinimumPlaybackDuration", value.MinimumPlaybackDuration);
                m_VMConfigurationPropertyBag.Add("DefaultDwellTime", value.DefaultDwellTime);
                m_VMConfigurationPropertyBag.Add("StarveModeOnSwitch", value.StarveModeOnSwitch);
                m_VMConfigurationPropertyBag.Add("AlarmQueueLength", value.AlarmQueueLength);
                m_osdConfigChangeOnly = false;
            }

        }

        /// <summary>
        /// Returns the OSD sub-bag by reference. Edits made to it change the section directly but
        /// do not set the OSD-only flag.
        /// </summary>
        public PropertyBag OSDConfiguration
        {
            get
            {
                if (m_VMConfigurationPropertyBag == null)
                {
                    return null;
                }
                return m_VMConfigurationPropertyBag["OsdConfigurationBag"] as PropertyBag;
            }
            set
            {
                // A clone of the incoming bag is stored instead of the caller's instance. Setting
                // it switches ApplyChanges to the OSD-only path until another section setter runs.
                PropertyBag clone = value.Clone() as PropertyBag;
                m_VMConfigurationPropertyBag.Remove("OsdConfigurationBag");
                m_VMConfigurationPropertyBag.Add("OsdConfigurationBag", clone);
                m_osdConfigChangeOnly = true;
            }
        }

        /// <summary>
        /// Rebuilds the source list from three sections in a fixed order. VideoSourcesBag creates
        /// the camera entries, PtzsBag then adds PTZ settings to entries with a matching input
        /// number, and VcrsBag appends VCR entries. PTZ data whose input number has no source entry
        /// yet is dropped, so the order matters.
        /// </summary>
        public VMVideoSource[] VMVideoSources
        {
            get
            {
                m_vmVideoSources = new ArrayList();

                if (m_VMConfigurationPropertyBag != null)
                {
                    if (m_VMConfigurationPropertyBag["VideoSourcesBag"] != null)
                    {
                        GetConfigurationProperties("VideoSourcesBag", m_VMConfigurationPropertyBag["VideoSourcesBag"] as PropertyBag);
                    }
                    if (m_VMConfigurationPropertyBag["PtzsBag"] != null)
                    {
                        GetConfigurationProperties("PtzsBag", m_VMConfigurationPropertyBag["PtzsBag"] as PropertyBag);
                    }
                    if (m_VMConfigurationPropertyBag["VcrsBag"] != null)
                    {
                        GetConfigurationProperties("VcrsBag", m_VMConfigurationPropertyBag["VcrsBag"] as PropertyBag);
                    }
                }

                return (VMVideoSource[])m_vmVideoSources.ToArray(typeof(VMVideoSource));
            }
            set
            {
                // The list gets the caller's items for the count in the log line; the next getter
                // call replaces it anyway.
                m_vmVideoSources = new ArrayList(value);

                m_logger.Info(string.Format("Setting the Video Sources for {0} items", m_vmVideoSources.Count));
                PropertyBag vdsBag = new PropertyBag();
                PropertyBag ptzsBag = new PropertyBag();
                PropertyBag vcrsBag = new PropertyBag();
                // Non-VCR sources go to VideoSourcesBag, and also to PtzsBag when a PTZ protocol
                // is set. VCRs go to VcrsBag with only their input number. Repeated Add calls with
                // the same key build bags with one indexed entry per item.
                foreach (VMVideoSource vidSrc in value)
                {
                    if (!vidSrc.IsVCR)
                    {
                        PropertyBag bag = new PropertyBag();
                        bag.Add("VideoSourceAssignable", vidSrc.InputNumber);
                        bag.Add("VideoSourceInternal", vidSrc.InternalId);
                        vdsBag.Add("VideoSourceBag", bag);

                        if (!String.IsNullOrEmpty(vidSrc.PtzProtocolName))
                        {
                            PropertyBag ptzBag = new PropertyBag();
                            // The PTZ entry stores the input number as a string, which the parser
                            // reads back with Convert.ToInt32. For example, source 5 with a
                            // protocol produces VideoSource "5", which then matches InputNumber 5
                            // again on the next read.
                            ptzBag.Add("VideoSource", vidSrc.InputNumber.ToString());
                            ptzBag.Add("ProtocolName", vidSrc.PtzProtocolName);
                            ptzBag.Add("PtzDestinationdServiceId", vidSrc.PtzPort);
                            ptzBag.Add("PtzAddress", vidSrc.PtzAddress);
                            ptzsBag.Add("PtzBag", ptzBag);
                        }
                    }
                    else
                    {
                        PropertyBag bag = new PropertyBag();
                        bag.Add("VideoSource", vidSrc.InputNumber);
                        vcrsBag.Add("VcrBag", bag);
                    }
                }
                // All three sections are replaced as a whole, so any source missing from value is
                // removed from the configuration.
                m_VMConfigurationPropertyBag.Remove("VideoSourcesBag");
                m_VMConfigurationPropertyBag.Add("VideoSourcesBag", vdsBag);

                m_VMConfigurationPropertyBag.Remove("PtzsBag");
                m_VMConfigurationPropertyBag.Add("PtzsBag", ptzsBag);

                m_VMConfigurationPropertyBag.Remove("VcrsBag");
                m_VMConfigurationPropertyBag.Add("VcrsBag", vcrsBag);

                m_osdConfigChangeOnly = false;
            }
        }

        /// <summary>
        /// Monitors are read before startup mappings because a mapping only sets StartupSource on
        /// an output already in the list. The outputs are then sorted with VMVideoOutputComparer
        /// before they are returned.
        /// </summary>
        public VMVideoOutput[] VideoOutputs
        {
            get
            {
                m_vmVideoOuputs = new ArrayList();

                if (m_VMConfigurationPropertyBag != null)
                {
                    if (m_VMConfigurationPropertyBag["MonitorsBag"] != null)
                    {
                        GetConfigurationProperties("MonitorsBag", m_VMConfigurationPropertyBag["MonitorsBag"] as PropertyBag);
                    }
                    if (m_VMConfigurationPropertyBag["StartupMappingsBag"] != null)
                    {
                        GetConfigurationProperties("StartupMappingsBag", m_VMConfigurationPropertyBag["StartupMappingsBag"] as PropertyBag);
                    }
                }

                // Sort the list by OuputNumber (id)
                VMVideoOutput.VMVideoOutputComparer videoOutputComparer = new VMVideoOutput.VMVideoOutputComparer();
                m_vmVideoOuputs.Sort(videoOutputComparer);

                return (VMVideoOutput[])m_vmVideoOuputs.ToArray(typeof(VMVideoOutput));
            }
            set
            {
                m_logger.Info("Setting the Video Outputs");
                // Both sections are removed up front and added again only after the loop, so both
                // keys are absent until the loop completes.
                m_VMConfigurationPropertyBag.Remove("MonitorsBag");
                m_VMConfigurationPropertyBag.Remove("StartupMappingsBag");

                PropertyBag monitorBag = new PropertyBag();
                PropertyBag alarmMonitorBag = new PropertyBag();
                PropertyBag startupMappingBag = new PropertyBag();

                foreach (VMVideoOutput vidOut in value)
                {
                    // Outputs without an assigned number (-1 or below) are logged and left out of
                    // both sections.
                    if (vidOut.OutputNumber <= -1)
                    {
                        m_logger.Error("Ignoring (saving) Video Output because no IntelliStream ID is assigned");
                    }
                    else
                    {

                        PropertyBag outputBag = new PropertyBag();
                        outputBag.Add("MonitorAssignable", vidOut.OutputNumber);
                        outputBag.Add("MonitorInternal", vidOut.OutputId);
                        monitorBag.Add("MonitorBag", outputBag);

                        if (vidOut.AlarmMonitorGroup != VirtualMatrixManager.InvalidAlarmMonitorGroup)
                        {
                            PropertyBag alarmBag = new PropertyBag();
                            alarmBag.Add("Monitor", vidOut.OutputNumber);
                            alarmMonitorBag.Add("AlarmMonitorBag", alarmBag);
                        }

                        PropertyBag sequenceBag = new PropertyBag();
                        // A StartupSource of -1 means no startup mapping. Any other value, for
                        // example camera 3 on output 7, becomes a StartupMappingBag with Camera 3
                        // and Monitor 7.
                        int startupSource = vidOut.StartupSource;
                        if (startupSource != -1)
                        {
                            sequenceBag.Add("Camera", startupSource);
                            sequenceBag.Add("Monitor", vidOut.OutputNumber);
                            startupMappingBag.Add("StartupMappingBag", sequenceBag);
                        }
                    }
                }

                m_VMConfigurationPropertyBag.Add("MonitorsBag", monitorBag);
                m_VMConfigurationPropertyBag.Add("StartupMappingsBag", startupMappingBag);
                m_osdConfigChangeOnly = false;
            }
        }

        /// <summary>
        /// Result of the last LoadVMConfiguration call; false before any load.
        /// </summary>
        public bool FailedToLoad
        {
            get { return m_failedToLoad; }
        }

        /// <summary>
        /// Reads keyboards from KeyboardsBag. The parser skips and logs entries that lack
        /// KeyboardId or KeyboardName.
        /// </summary>
        public VMKeyboard[] VMKeyboards
        {
            get
            {
                m_vmKeyboards = new ArrayList();

                if (m_VMConfigurationPropertyBag != null && m_VMConfigurationPropertyBag["KeyboardsBag"] != null)
                {
                    GetConfigurationProperties("KeyboardsBag", m_VMConfigurationPropertyBag["KeyboardsBag"] as PropertyBag);
                }
                return (VMKeyboard[])m_vmKeyboards.ToArray(typeof(VMKeyboard));
            }
            set
            {
                m_logger.Info("Setting the Keyboards");

                m_VMConfigurationPropertyBag.Remove("KeyboardsBag");

                PropertyBag keyBoardsBag = new PropertyBag();

                foreach (VMKeyboard keyboard in value)
                {
                    // Each keyboard becomes one KeyboardBag. Its SerialPort is stored under
                    // InputService, which is the key the parser reads back.
                    PropertyBag keyboardBag = new PropertyBag();
                    keyboardBag.Add("KeyboardId", keyboard.Id);
                    keyboardBag.Add("KeyboardName", keyboard.Name);
                    keyboardBag.Add("InputService", keyboard.SerialPort);
                    keyboardBag.Add("ProtocolName", keyboard.ProtocolName);

                    keyBoardsBag.Add("KeyboardBag", keyboardBag);
                }
                m_VMConfigurationPropertyBag.Add("KeyboardsBag", keyBoardsBag);
                m_osdConfigChangeOnly = false;
            }
        }
        #endregion -- Public Properties --------------------------------------

        #region --Source property/method vhanges notification services -------

        // GetConfigurationProperties builds required VM Config objects with values from the PropertyBag configuration
        private void GetConfigurationProperties(string bagType, PropertyBag properties)
        {
            #region -- Parse the bag --

            // Enumerator for property bag
            IDictionaryEnumerator enumueratorBagConfig = properties.GetEnumerator();
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(String.Format("Looking for '{0}' configuration properties...", bagType));
            }
            // Every value in the bag is cast to PropertyBag, so a section must contain only
            // sub-bags. bagType then decides which scratch list each sub-bag feeds. Each branch
            // checks that its target list exists and only logs an error if it does not, which is
            // why getters create the list first.
            while (enumueratorBagConfig.MoveNext())
            {
                PropertyBag currentBag = (PropertyBag)enumueratorBagConfig.Value;

                if (bagType == PtzTranslatorBagConstants.AvailableCameraTranslators)
                {
                    if (m_ptzProtocolsList != null)
                    {
                        // Each camera translator sub-bag needs a TranslatorName; calling ToString
                        // on a missing value throws.
                        string translatorName = currentBag[PtzTranslatorBagConstants.TranslatorName].ToString();
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Adding '{0}' to m_ptzProtocolsList", translatorName));
                        }
                        m_ptzProtocolsList.Add(translatorName);
                    }
                    else
                    {
                        m_logger.Error("Cannot insert PTZ protocol because m_ptzProtocolsList is null");
                    }
                }
                if (bagType == PtzTranslatorBagConstants.AvailableKeyboardTranslators)
                {
                    if (m_keyboardProtocolsList != null)
                    {
                        string translatorName = (string)currentBag[PtzTranslatorBagConstants.TranslatorName];
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Adding '{0}' to m_keyboardProtocolsList", translatorName));
                        }
                        m_keyboardProtocolsList.Add(translatorName);
                    }
                    else
                    {
                        m_logger.Error("Cannot insert keyboard protocol because m_keyboardProtocolsList is null");
                    }
                }
                else if (bagType == "VideoSourcesBag")
                {
                    if (m_vmVideoSources != null)
                    {
                        // Camera sources start with their PTZ fields null. A following PtzsBag
                        // pass fills them in.
                        VMVideoSource vidSrc = new VMVideoSource(false
                                                , (int)currentBag["VideoSourceAssignable"]
                                                , null
                                                , null
                                                , null
                                                , (int)currentBag["VideoSourceInternal"]);

                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Adding '{0}, {1}' to m_vmVideoSources", vidSrc.InputNumber, vidSrc.InternalId));
                        }
                        m_vmVideoSources.Add(vidSrc);
                    }
                    else
                    {
                        m_logger.Error("Cannot insert video source because m_vmVideoSources is null");
                    }
                }
                else if (bagType == "PtzsBag") // append ptz bag information to corresponding video sources
                {
                    if (m_vmVideoSources != null)
                    {
                        // Every source with the matching input number is updated, not only the
                        // first one.
                        int id = Convert.ToInt32((string)currentBag["VideoSource"]);
                        foreach (VMVideoSource vidSrc in m_vmVideoSources)
                        {
                            if (vidSrc.InputNumber == id)
                            {
                                vidSrc.PtzProtocolName = (string)currentBag["ProtocolName"];
                                vidSrc.PtzPort = (string)currentBag["PtzDestinationdServiceId"];
                                vidSrc.PtzAddress = (string)currentBag["PtzAddress"];

                                if (m_logger.IsDebugEnabled)
                                {
                                    m_logger.Debug(String.Format("Linking input number {0} with '{1}, {2}, {3}' in m_vmVideoSources", id, vidSrc.PtzProtocolName, vidSrc.PtzPort, vidSrc.PtzAddress));
                                }
                            }
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot link input number because m_vmVideoSources is null");
                    }
                }
                else if (bagType == "VcrsBag")
                {
                    if (m_vmVideoSources != null)
                    {
                        // VCR entries carry only their input number; their internal id is 0.
                        VMVideoSource vidSrc = new VMVideoSource(true
                                                , (int)currentBag["VideoSource"]
                                                , null
                                                , null
                                                , null
                                                , 0);

                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Adding VCR '{0}' in m_vmVideoSources", vidSrc.InputNumber));
                        }
                        m_vmVideoSources.Add(vidSrc);
                    }
                    else
                    {
                        m_logger.Error("Cannot add VCR because m_vmVideoSources is null");
                    }
                }
                else if (bagType == "MonitorsBag")
                {
                    if (m_vmVideoOuputs != null)
                    {
                        // The internal monitor id is used to look up the alarm group name and id
                        // in m_alarmMonitorGroups. If the groups were not loaded, these stay null
                        // and -1.
                        VMVideoOutput videoOutput = new VMVideoOutput(
                            (int)currentBag["MonitorAssignable"],
                            (int)currentBag["MonitorInternal"],
                            0,
                            GetAlarmMonitorGroupNameFromDbMonitorId((int)currentBag["MonitorInternal"]),
                            GetAlarmMonitorGroupFromDbMonitorId((int)currentBag["MonitorInternal"]));

                        // Monitors with a negative number are logged and not listed, matching the
                        // setter, which does not save them.
                        if (videoOutput.OutputNumber > -1)
                        {
                            if (m_logger.IsDebugEnabled)
                            {
                                m_logger.Debug(String.Format("Adding monitor '{0}' in m_vmVideoOuputs", videoOutput.OutputNumber));
                            }
                            m_vmVideoOuputs.Add(videoOutput);
                        }
                        else
                        {
                            m_logger.Warn(String.Format("Ignoring monitor '{0}' because its id in invalid", videoOutput.OutputNumber));
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot add monitor because m_vmVideoOuputs is null");
                    }
                }
                else if (bagType == "KeyboardsBag")
                {
                    if (m_vmKeyboards != null)
                    {
                        // Keyboards lacking an id or a name are skipped. InputService and
                        // ProtocolName are cast without a check, so a missing one simply becomes
                        // null.
                        if (! currentBag.ContainsKey("KeyboardId") || ! currentBag.ContainsKey("KeyboardName"))
                        {
                            m_logger.Error("Cannot set keyboard because either KeyboardId or KeyboardName is not present in the property bag.");
                        }
                        else
                        {
                            VMKeyboard keyboard = new VMKeyboard((int)currentBag["KeyboardId"],
                                                                (string)currentBag["KeyboardName"],
                                                                (string)currentBag["InputService"],
                                                                (string)currentBag["ProtocolName"]);

                            if (m_logger.IsDebugEnabled)
                            {
                                m_logger.Debug(String.Format("Adding keyboard '{0}, {1}, {2}, {3}' in m_vmKeyboards", keyboard.Id, keyboard.Name, keyboard.ProtocolName, keyboard.SerialPort));
                            }
                            m_vmKeyboards.Add(keyboard);
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot add keyboard because m_vmKeyboards is null");
                    }

                }
                else if (bagType == "StartupMappingsBag")
                {
                    if (m_vmVideoOuputs != null)
                    {
                        VMInitialConnection initialConnection = new VMInitialConnection((int)currentBag["Camera"], (int)currentBag["Monitor"]);
                        int monitor = (int)currentBag["Monitor"];
                        // Sets StartupSource on every listed output with that monitor number. A
                        // mapping for a monitor that is not in the list has no effect.
                        foreach (VMVideoOutput vidOut in m_vmVideoOuputs)
                        {
                            if (vidOut.OutputNumber == monitor)
                            {
                                vidOut.StartupSource = (int)currentBag["Camera"];
                                if (m_logger.IsDebugEnabled)
                                {
                                    m_logger.Debug(String.Format("Setting startup source '{0}' for '{1}'", vidOut.StartupSource, monitor));
                                }
                            }
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot set startup source because m_vmVideoOuputs is null");
                    }
                }
                else if (bagType == "SequencesBag")
                {
                    if (m_sequenceList != null)
                    {
                        // Sequence ids are strings holding the database tour id. Each is parsed
                        // and compared with SequenceInternal, and a match receives
                        // SequenceAssignable as its TourId. For example, tour "12" with an entry
                        // SequenceInternal 12, SequenceAssignable 3 gets TourId 3. A non-numeric
                        // id makes int.Parse throw.
                        int sequenceInternal = (int)currentBag["SequenceInternal"];
                        foreach (VMSequenceInfo sequence in m_sequenceList)
                        {
                            if (int.Parse(sequence.Id) == sequenceInternal)
                            {
                                sequence.TourId = (int)currentBag["SequenceAssignable"];
                                if (m_logger.IsDebugEnabled)
                                {
                                    m_logger.Debug(String.Format("Setting tour sequence '{0}' for '{1}'", sequence.TourId, sequenceInternal));
                                }
                            }
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot set tour sequence because m_sequenceList is null");
                    }
                }
                else if (bagType == "SalvosBag")
                {
                    if (m_salvoList != null)
                    {
                        // Same matching for salvos: SalvoInternal is compared with the parsed
                        // salvo id, and a match receives SalvoAssignable as its SalvoId.
                        int salvoInternal = (int)currentBag["SalvoInternal"];
                        foreach (VMSalvoInfo salvo in m_salvoList)
                        {
                            if (int.Parse(salvo.Id) == salvoInternal)
                            {
                                salvo.SalvoId = (int)currentBag["SalvoAssignable"];
                                if (m_logger.IsDebugEnabled)
                                {
                                    m_logger.Debug(String.Format("Setting salvo id '{0}' for '{1}'", salvo.SalvoId, salvoInternal));
                                }
                            }
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot set salvo id because m_salvoList is null");
                    }
                }
                else if (bagType == "ScreensBag")
                {
                    if (m_screenList != null)
                    {
                        // A VMScreen is built from each sub-bag. When two entries share a
                        // VideoOutputId, only the first is kept.
                        Syravex.VideoSolutions.ControlCenter.Core.VMScreen s = new Syravex.VideoSolutions.ControlCenter.Core.VMScreen(currentBag);
                        if (!m_screenList.ContainsKey(s.VideoOutputId))
                        {
                            m_screenList.Add(s.VideoOutputId, s);
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot insert screen because m_screenList is null");
                    }
                }
            }
            #endregion -- Parse the bag --
        }

        /// <summary>
        /// Scans every group's monitors for the database id. The break leaves only the inner loop,
        /// so for a monitor listed in several groups the last such group's name is returned. Null
        /// when no group lists it or the groups are not loaded.
        /// </summary>
        private string GetAlarmMonitorGroupNameFromDbMonitorId(int dbMonitorId)
        {
            string alarmMonitorGroupName = null;
            if (m_alarmMonitorGroups != null)
            {
                foreach (VMAlarmMonitorGroup group in m_alarmMonitorGroups)
                {
                    foreach (VMMonitorInfo monitor in group.Monitors)
                    {
                        if (monitor.DbId == dbMonitorId)
                        {
                            alarmMonitorGroupName = group.Name;
                            break;
                        }
                    }
                }
            }
            return alarmMonitorGroupName;
        }

        /// <summary>
        /// Same scan, returning the group id, or -1 when no group lists the monitor.
        /// </summary>
        private int GetAlarmMonitorGroupFromDbMonitorId(int dbMonitorId)
        {
            int alarmMonitorGroup = -1;
            if (m_alarmMonitorGroups != null)
            {
                foreach (VMAlarmMonitorGroup group in m_alarmMonitorGroups)
                {
                    foreach (VMMonitorInfo monitor in group.Monitors)
                    {
                        if (monitor.DbId == dbMonitorId)
                        {
                            alarmMonitorGroup = group.Id;
                            break;
                        }
                    }
                }
            }
            return alarmMonitorGroup;
        }

        /// <summary>
        /// Asks the monitor service to create the groups. When the service returns a list, that
        /// list replaces the caller's list through the ref argument and the method returns true.
        /// The cached m_alarmMonitorGroups is not refreshed here. Exceptions are shown to the user
        /// and give false.
        /// </summary>
        internal bool CreateNewAlarmMonitorGroups(ref List<VMAlarmMonitorGroup> alarmMonitorGroups)
        {
            bool result = false;
            try
            {
                IMonitor monitorService = (IMonitor)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                if (monitorService != null)
                {
                    List<VMAlarmMonitorGroup> data = monitorService.CreateNewAlarmMonitorGroups(alarmMonitorGroups);
                    if (data != null)
                    {
                        alarmMonitorGroups = data;
                        result = true;
                    }
                }
                else
                {
                    m_logger.Error("Failed to save the monitor groups.");
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
            return result;
        }

        /// <summary>
        /// Saves the groups, then reloads the cache from the service so later monitor lookups use
        /// the stored state. The reload runs even when saving returned false.
        /// </summary>
        internal bool UpdateAlarmMonitorGroups(List<VMAlarmMonitorGroup> alarmMonitorGroups)
        {
            bool result = false;
            try
            {
                IMonitor monitorService = (IMonitor)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                if (monitorService != null)
                {
                    result = monitorService.SetAlarmMonitorGroups(alarmMonitorGroups);
                    m_alarmMonitorGroups = monitorService.GetAlarmMonitorGroups();
                }
                else
                {
                    m_logger.Error("Failed to save the monitor groups.");
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
            return result;
        }

        /// <summary>
        /// Loads the Virtual Matrix configuration assets
        /// </summary>
        public bool LoadVMConfiguration()
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.LoadVMConfiguration", null));

            // The flag and the section are cleared first, so a failed load leaves no old section
            // behind and setters throw until a later load succeeds.
            m_failedToLoad = false;
            m_VMConfigurationPropertyBag = null;

            try
            {
                m_VMGlobalConfiguration = null;

                int retry = 80; // Wait up to 80 seconds for the VM service to become available
                // An attempt fails when it does not yield a global bag with a
                // VirtualMatrixConfiguration entry, and a missing connector service also counts as
                // a failed attempt. Each failure waits one second.
                while ((m_VMGlobalConfiguration == null || m_VMGlobalConfiguration["VirtualMatrixConfiguration"] == null) && retry > 0)
                {
                    IVirtualMatrixConnectorManager vmcService = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrixConnectorManager), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IVirtualMatrixConnectorManager;
                    if (vmcService != null)
                    {
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Preparing to call vmcService.GetVMConfiguration(...)"));
                        }
                        
                        m_VMGlobalConfiguration = vmcService.GetVMConfiguration();

                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(String.Format("Returned to call vmcService.GetVMConfiguration(...) '{0}'", (m_VMGlobalConfiguration != null)));
                        }
                    }
                    else
                    {
                        m_logger.Error("Could not get the IVirtualMatrixConnectorManager interface from the BL service.");
                    }

                    if (m_VMGlobalConfiguration == null || m_VMGlobalConfiguration["VirtualMatrixConfiguration"] == null)
                    {
                        m_logger.Debug(String.Format("Waiting for the Virtual Matrix service to become available. retry = {0}", retry));
                        System.Threading.Thread.Sleep(1000);
                        retry--;
                    }
                }

                // retry counts down only on failed attempts. Success on the third call leaves 78,
                // which triggers this warning; success on the first call leaves 80 and logs
                // nothing.
                if (retry < 80)
                {
                    m_logger.Warn(String.Format("We had to wait a bit to get the Virtual Matrix Configuration: {0} retries left.", retry));
                }

                // Clone the received bag to break the reference to the bag owned by the Virtual Matrix service
                PropertyBag pBgCoPy = (PropertyBag)m_VMGlobalConfiguration.Clone();

                // The section is taken from the clone, while m_VMGlobalConfiguration keeps the
                // received bag; ApplyChanges later puts this section into that bag. If every
                // attempt failed and the global bag is still null, Clone throws and the catch
                // marks the load as failed.
                m_VMConfigurationPropertyBag = (PropertyBag)pBgCoPy["VirtualMatrixConfiguration"];

                m_osdConfigChangeOnly = false;

                if (m_logger.IsDebugEnabled)
                {
                    System.Text.StringBuilder logTrace = new System.Text.StringBuilder("LOADED Intellistream configuration:" + Environment.NewLine);
                    DumpVMConfiguration(logTrace, m_VMGlobalConfiguration, "m_VMGlobalConfiguration", 0, null);

                    m_logger.Debug(Environment.NewLine + logTrace.ToString());
                }

                // A global bag that still lacks the section after the retries counts as a failed
                // load. Alarm groups are loaded only after a successful load.
                if (m_VMConfigurationPropertyBag == null)
                {
                    m_failedToLoad = true;
                    m_logger.Error("Failed to find the Virtual Matrix service (maybe the Master has not completed its service initialization?).");
                }
                else
                {
                    IMonitor monitorService = (IMonitor)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                    if (monitorService != null)
                    {
                        m_alarmMonitorGroups = monitorService.GetAlarmMonitorGroups();
                    }
                    else
                    {
                        m_logger.Error("Failed to load the monitor groups.");
                    }
                }
            }
            catch (Exception e)
            {
                m_failedToLoad = true; // we can't allow to continue if we can't even load the config
                UIExceptionManager.PublishNow(this, e);
            }

            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.LoadVMConfiguration", null));

            return !m_failedToLoad;
        }

        /// <summary>
        /// Builds sequence info from the database tour list, not from the section; the section only
        /// supplies assignable tour numbers through SequencesBag. Returns an empty array before a
        /// load. On an error it publishes the error and returns the sequences built so far.
        /// </summary>
        public VMSequenceInfo[] SequencesInfo
        {
            get
            {
                m_sequenceList = new ArrayList();
                try
                {
                    if (m_VMConfigurationPropertyBag != null)
                    {
                        Syravex.Video.Data.TypedDataSet.TourNamesDS tourDS = VulcanSdkDalManager.Instance.GetPublicSequenceList();
                        // since TourNames equal to name of BA_TourHead, if TourHead has any start Concrete Event (Linked), the TourName is null in DS, so replace it with an empty string
                        if (tourDS != null && tourDS.TourNames != null && tourDS.TourNames.Rows != null && tourDS.TourNames.Rows.Count > 0)
                        {
                            int tourId = -1;
                            String tourName = String.Empty;

                            VMSequenceInfo sequenceItem = null;
                            VMSequenceItemInfo[] sequenceItems = null;
                            VMSequenceItemInfo item = null;
                            for (int i = 0; i < tourDS.TourNames.Rows.Count; i++)
                            {
                                Syravex.Video.Data.TypedDataSet.TourNamesDS.TourNamesRow tourNameRow = tourDS.TourNames.Rows[i] as Syravex.Video.Data.TypedDataSet.TourNamesDS.TourNamesRow;

                                if (tourNameRow == null)
                                {
                                    m_logger.Warn(String.Format("get_SequencesInfo: null row (x={0}) detected ... skipping.", i));
                                    continue;
                                }

                                // sequenceItems stays null for a tour that has no sequence rows,
                                // and the VMSequenceInfo then receives null items.
                                sequenceItems = null;
                                tourId = tourNameRow.Tourid;

                                // get all items in this tour/sequence
                                Syravex.Video.Data.TypedDataSet.ComplexSequenceListDS complexSeqDS = VulcanSdkDalManager.Instance.GetComplexSequence(tourId);
                                if (complexSeqDS != null && complexSeqDS.Sequence != null && complexSeqDS.Sequence.Rows != null && complexSeqDS.Sequence.Rows.Count > 0)
                                {
                                    // The array is sized to the row count, so a null row skipped
                                    // below leaves a null slot at its index.
                                    sequenceItems = new VMSequenceItemInfo[complexSeqDS.Sequence.Rows.Count];
                                    for (int j = 0; j < complexSeqDS.Sequence.Rows.Count; j++)
                                    {
                                        Syravex.Video.Data.TypedDataSet.ComplexSequenceListDS.SequenceRow sequenceRow = complexSeqDS.Sequence.Rows[j] as Syravex.Video.Data.TypedDataSet.ComplexSequenceListDS.SequenceRow;

                                        if (sequenceRow == null)
                                        {
                                            m_logger.Warn(String.Format("get_SequencesInfo: null sequenceRow (y={0}) detected ... skipping.", j));
                                            continue;
                                        }

                                        item = new VMSequenceItemInfo();

                                        item.Delay = sequenceRow.DwellTime;

                                        if (sequenceRow.IsLinkedTourIdNull()) // shouldn't happen now because we only inspect 'simple' sequences
                                        {
                                            item.IsSequence = false;
                                            if (!sequenceRow.IsCameraIdNull()) // shouldn't happen now because we only inspect 'simple' sequences
                                            {
                                                item.VideoSourceId = sequenceRow.CameraId;
                                            }

                                            // Add information about preset number for Altimeter / Colorado cameras
                                            if (!sequenceRow.IsPresetNumberNull() && sequenceRow.PresetNumber != 0)
                                            {
                                                item.PresetNum = sequenceRow.PresetNumber;
                                                item.PresetName = sequenceRow.IsPresetNameNull() ? "Error, No preset Name!" : sequenceRow.PresetName;
                                            }

                                            // Add information about digital preset
                                            if (!sequenceRow.IsDigitalPresetIdNull())
                                            {
                                                item.DigitalPresetId = sequenceRow.DigitalPresetId.ToString();
                                                item.DigitalPresetName = sequenceRow.DigitalPresetName;
                                            }
                                        }
                                        else // shouldn't happen now because we only inspect 'simple' sequences
                                        {
                                            item.IsSequence = true;
                                            item.VideoSourceId = sequenceRow.LinkedTourId;
                                        }

                                        sequenceItems[j] = item;
                                    }
                                }
                                tourName = (tourNameRow.IsTourNameNull() ? String.Empty : tourNameRow.TourName);
                                // A null default dwell time falls back to
                                // AppConstants.LastVPDefaultValue, and a null tour name becomes an
                                // empty string.
                                int defaultDwellTime = (tourNameRow.IsDefaultDwellTimeNull() ? AppConstants.LastVPDefaultValue : tourNameRow.DefaultDwellTime);

                                // TourId starts as 0 and is filled from SequencesBag just below.
                                sequenceItem = new VMSequenceInfo(sequenceItems, tourId.ToString(), 0, defaultDwellTime, tourName);
                                m_sequenceList.Add(sequenceItem);

                                // The SequencesBag pass runs once per tour, each time over all
                                // sequences added so far. The pass after the last tour covers
                                // every sequence.
                                if (m_VMConfigurationPropertyBag["SequencesBag"] != null)
                                {
                                    GetConfigurationProperties("SequencesBag", m_VMConfigurationPropertyBag["SequencesBag"] as PropertyBag);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.GetSequencesInfofailed);
                }
                return (VMSequenceInfo[])m_sequenceList.ToArray(typeof(VMSequenceInfo));
            }
            set
            {
                VMSequenceInfo[] newSequenceList = null;
                // The result is cast directly, so a missing service leads to an exception on the
                // next call instead of a logged error.
                IVirtualMatrixConnectorManager vmcService = (IVirtualMatrixConnectorManager)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrixConnectorManager), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                // The service merges the new sequences into the section and returns both the
                // resulting list and a new section bag. The new bag replaces
                // m_VMConfigurationPropertyBag through the out argument, and since ApplyChanges
                // re-adds that field to the global bag, the new bag is what gets sent next.
                vmcService.SetSequenceInfos(value, m_VMConfigurationPropertyBag, out newSequenceList, out m_VMConfigurationPropertyBag);

                m_sequenceList = new ArrayList(newSequenceList);
                // The first returned sequence becomes current; an empty result throws
                // IndexOutOfRangeException.
                m_currentSequence = newSequenceList[0];
                m_osdConfigChangeOnly = false;
            }
        }

        /// <summary>
        /// Deletes the camera tour from the Vulcan DB
        /// </summary>
        public bool DeleteCameraTour(string id)
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.DeleteCameraTour", id));

            bool result = false;
            int counter = 0;

            #region -- Delete Camera Tour from DB --

            try
            {
                // id must parse as an int. A parse failure or any database error is swallowed and
                // treated as not removed.
                result = VulcanSdkDalManager.Instance.RemoveSequence(int.Parse(id));
            }
            catch
            {
                result = false;
            }
            #endregion -- Delete Camera Tour from DB --

            if (result)
            {
                // Expects the section to contain a SequencesBag. The matching entry is removed by
                // position: for id "7" and entries with SequenceInternal 4, 7 and 9, counter
                // reaches 1 and index 1 is removed, leaving 4 and 9. The loop ends when the
                // indexed lookup returns null. Matching compares strings, so "07" would not match
                // 7 even though int.Parse accepted it.
                PropertyBag bagSequences = (PropertyBag)m_VMConfigurationPropertyBag["SequencesBag"];
                m_VMConfigurationPropertyBag.Remove("SequencesBag");
                PropertyBag bagSequence = null;

                while ((PropertyBag)bagSequences["SequenceBag", counter] != null)
                {
                    bagSequence = (PropertyBag)bagSequences["SequenceBag", counter];
                    if (bagSequence["SequenceInternal"].ToString() == id)
                    {
                        bagSequences.Remove("SequenceBag", counter);
                        break;
                    }
                    counter++;
                }
                // Add the modified bag back, still without extra items
                m_VMConfigurationPropertyBag.Add("SequencesBag", bagSequences);

                // Clearing the flag forces ApplyChanges onto the full-configuration path.
                // Exceptions it rethrows are not caught here and reach the caller.
                m_osdConfigChangeOnly = false;
                result = ApplyChanges(false);

                if (result)
                {
                    m_osdConfigChangeOnly = false;
                }
            }
            else
            {
                m_logger.Error(String.Format("Could not remove the Camera tour '{0}'", id));
            }

            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.DeleteCameraTour", id));

            return result;
        }

        public VMSequenceInfo CurrentSequence
        {
            get
            {
                // Plain storage, also assigned by the sequences setter.
                return m_currentSequence;
            }
            set
            {
                m_currentSequence = value;
            }
        }

        public VMSalvoInfo CurrentSalvo
        {
            get
            {
                return m_currentSalvo;
            }
            set
            {
                m_currentSalvo = value;
            }
        }

        public VMSalvoInfo[] SalvosInfo
        {
            get
            {
                // Same approach as SequencesInfo, using the salvo tables. Unlike it, an error here
                // returns null instead of the partial list.
                m_salvoList = new ArrayList();
                try
                {
                    // GetSalvoList
                    if (m_VMConfigurationPropertyBag != null)
                    {
                        Syravex.Video.Data.TypedDataSet.SalvoDS salvoDS = VulcanSdkDalManager.Instance.GetSalvos();
                        if (salvoDS != null && salvoDS.Tables.Count > 0 && salvoDS.Tables[0].Rows.Count > 0)
                        {
                            int salvoId = -1;
                            VMSalvoInfo salvoItem = null;
                            VMSalvoItemInfo[] salvoItems = null;
                            VMSalvoItemInfo item = null;
                            for (int i = 0; i < salvoDS.Salvo.Rows.Count; i++)
                            {
                                Syravex.Video.Data.TypedDataSet.SalvoDS.SalvoRow salvoNameRow = salvoDS.Salvo.Rows[i] as Syravex.Video.Data.TypedDataSet.SalvoDS.SalvoRow;
                                salvoItems = null;
                                salvoId = salvoNameRow.Id;
                                // get all items in this salvo
                                Syravex.Video.Data.TypedDataSet.SalvoItemDS salvoItemsDS = VulcanSdkDalManager.Instance.GetSalvoItems(salvoId);
                                if (salvoItemsDS != null && salvoItemsDS.Tables.Count > 0 && salvoItemsDS.Tables[0].Rows.Count > 0)
                                {

                                    salvoItems = new VMSalvoItemInfo[salvoItemsDS.SalvoItem.Rows.Count];
                                    for (int j = 0; j < salvoItemsDS.SalvoItem.Rows.Count; j++)
                                    {
                                        Syravex.Video.Data.TypedDataSet.SalvoItemDS.SalvoItemRow salvoItemRow = salvoItemsDS.SalvoItem.Rows[j] as Syravex.Video.Data.TypedDataSet.SalvoItemDS.SalvoItemRow;
                                        item = new VMSalvoItemInfo();
                                        // MonitorId is set only when the column has a value;
                                        // otherwise it keeps its default. TourId is read
                                        // unconditionally.
                                        if (!salvoItemRow.IsMonitorIdNull())
                                        {
                                            item.MonitorId = salvoItemRow.MonitorId;
                                        }
                                        item.TourId = salvoItemRow.TourId;
                                        salvoItems[j] = item;

                                    }
                                }
                                String salvoName = salvoNameRow.SalvoName;

                                // SalvoId starts at 0 and is filled from SalvosBag by the parser.
                                // As with sequences, that pass runs after each salvo is added.
                                salvoItem = new VMSalvoInfo(salvoItems, salvoId.ToString(), 0, salvoName);
                                m_salvoList.Add(salvoItem);

                                if (m_VMConfigurationPropertyBag != null && m_VMConfigurationPropertyBag["SalvosBag"] != null)
                                {
                                    GetConfigurationProperties("SalvosBag", m_VMConfigurationPropertyBag["SalvosBag"] as PropertyBag);
                                }

                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex, ex.Message);
                    return null;
                }
                return (VMSalvoInfo[])m_salvoList.ToArray(typeof(VMSalvoInfo));
            }
            set
            {
                VMSalvoInfo[] newSalvoList = null;
                IVirtualMatrixConnectorManager vmcService = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrixConnectorManager), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IVirtualMatrixConnectorManager;

                // Same out-argument exchange as the sequences setter: the service returns the new
                // salvo list and a replacement section bag.
                vmcService.SetSalvosInfos(value, m_VMConfigurationPropertyBag, out newSalvoList, out m_VMConfigurationPropertyBag);

                m_salvoList = new ArrayList(newSalvoList);
                // The first returned salvo becomes current, and an empty result throws. Like the
                // sequences setter, this one also clears the OSD-only flag.
                m_currentSalvo = newSalvoList[0];
                m_osdConfigChangeOnly = false;
            }
        }

        /// <summary>
        /// Deletes the Salvo from the Vulcan DB
        /// </summary>
        public bool DeleteSalvo(string id)
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.DeleteSalvo", id));

            bool result = false;
            try
            {
                // Unlike DeleteCameraTour, the whole method body is inside the try. Parse errors,
                // a missing SalvosBag and exceptions rethrown by ApplyChanges are all published
                // and give false.
                result = VulcanSdkDalManager.Instance.DeleteSalvo(int.Parse(id));
                int counter = 0;
                if (result)
                {
                    PropertyBag bagSalvos = (PropertyBag)m_VMConfigurationPropertyBag["SalvosBag"];
                    m_VMConfigurationPropertyBag.Remove("SalvosBag");
                    PropertyBag bagSalvo = null;
                    // Removes the first SalvoBag whose SalvoInternal text equals id, using the
                    // same position scan as for sequences.
                    while ((PropertyBag)bagSalvos["SalvoBag", counter] != null)
                    {
                        bagSalvo = (PropertyBag)bagSalvos["SalvoBag", counter];
                        if (bagSalvo["SalvoInternal"].ToString() == id)
                        {
                            bagSalvos.Remove("SalvoBag", counter);
                            break;
                        }
                        counter++;
                    }
                    // Add the modified bag back, still without extra items
                    m_VMConfigurationPropertyBag.Add("SalvosBag", bagSalvos);

                    m_osdConfigChangeOnly = false;
                    // Full-path apply after the flag has been cleared.
                    result = ApplyChanges(false);
                    if (result)
                    {
                        m_osdConfigChangeOnly = false;
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                UIExceptionManager.PublishNow(this, ex);
            }
            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.DeleteSalvo", id));

            return result;
        }

        /// <summary>
        /// Deletes the camera tour from the Vulcan DB
        /// </summary>
        private void ClearCameraTourFromDB(string id)
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.ClearCameraTourFromDB", id));
            try
            {
                // Removes the cameras of the tour through the data-access manager, not the tour
                // itself. Failures are published and not rethrown, so the caller gets no result.
                VulcanSdkDalManager.Instance.DeleteCamerasFromTour(int.Parse(id));
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.ClearingCameraSequencesFailed);
            }
            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.ClearCameraTourFromDB", id));
        }

        /// <summary>
        /// Deletes the Salvo from the Vulcan DB
        /// </summary>
        private void ClearSalvoFromDB(string id)
        {
            m_logger.Debug(StdFormatter.MethodEnter("VirtualMatrixConnector.ClearSalvoFromDB", id));
            try
            {
                // Deletes only the salvo's items. Errors are published with their own message and
                // swallowed.
                VulcanSdkDalManager.Instance.DeleteSalvoItems(int.Parse(id));
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }

            m_logger.Debug(StdFormatter.MethodLeave("VirtualMatrixConnector.ClearSalvoFromDB", id));
        }

        public Syravex.VideoSolutions.ControlCenter.Core.VMScreen[] ScreenInfo
        {
            get
            {
                // Combines three sources: screens in the section's ScreensBag, screens from the
                // screen service, and current layouts from the screen manager. Only screens
                // present in both the section and the service, with at least one monitor and all
                // monitors ranked, are returned.
                m_screenList = new Dictionary<string, Syravex.VideoSolutions.ControlCenter.Core.VMScreen>();
                try
                {
                    if (m_VMConfigurationPropertyBag != null)
                    {
                        // Get list of 'alive' screens from DB (will filter obsolete ones from VM list below, assumed to be not updated automatically)
                        IScreen ss = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IScreen), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IScreen;

                        // Each value of the returned bag is a screen sub-bag read for
                        // VideoOutputGuid, ScreenID, ScreenName and Monitors; the key is used only
                        // to look it up.
                        PropertyBag dbScreensInfo = ss.GetScreensList();

                        if (m_VMConfigurationPropertyBag != null && m_VMConfigurationPropertyBag["ScreensBag"] != null)
                        {
                            GetConfigurationProperties("ScreensBag", m_VMConfigurationPropertyBag["ScreensBag"] as PropertyBag);
                        }
                        
                        // Ids to drop are gathered first and removed afterwards, because removing
                        // from a Dictionary while enumerating its Values throws
                        // InvalidOperationException.
                        List<string> screensToRemove = new List<string>();
                        
                        foreach (Syravex.VideoSolutions.ControlCenter.Core.VMScreen ot in m_screenList.Values) // get keys of VM screens
                        {
                            bool isActive = false;

                            foreach (string v in dbScreensInfo.Keys) // get keys of DB screens
                            {
                                PropertyBag vp = (PropertyBag)dbScreensInfo[v];
                                
                                // The database GUID is upper-cased and String.Compare is
                                // case-sensitive, so a VM screen matches only when its
                                // VideoOutputId is already in upper case.
                                string voId = vp["VideoOutputGuid"].ToString().ToUpperInvariant();

                                if (String.Compare(ot.VideoOutputId, voId) == 0)
                                {
                                    isActive = true;
                                    break;
                                }
                            }

                            // if screen id is an orphan (not a key in DB list) remove it from this (VM) list (which will be assigned to final list)..
                            if (!isActive)
                            {
                                screensToRemove.Add(ot.VideoOutputId);
                            }
                        }

                        foreach (string ways in screensToRemove)
                        {
                            m_logger.Debug(String.Format("Ignoring useless VM screen entry '{0}' in returned ScreenInfo list.", ways));
                            m_screenList.Remove(ways);
                        }

                        foreach (string v in dbScreensInfo.Keys)
                        {
                            PropertyBag screenInfo = (PropertyBag)dbScreensInfo[v];
                            string id = screenInfo["VideoOutputGuid"].ToString().ToUpperInvariant();

                            try
                            {
                                // Screens present in both lists get the database id and name, and
                                // then their monitors with their ranks.
                                if (m_screenList.ContainsKey(id))
                                {
                                    m_screenList[id].ID = (int)screenInfo["ScreenID"];
                                    m_screenList[id].ScreenName = (string)screenInfo["ScreenName"];

                                    PropertyBag monitorsBag = (PropertyBag)screenInfo["Monitors"];
                                    if (monitorsBag.Count > 0)
                                    {
                                        foreach (string monId in monitorsBag.Keys)
                                        {
                                            PropertyBag monitorInfo = (PropertyBag)monitorsBag[monId];

                                            // The break after a rank of -1 is needed because, once
                                            // the screen is removed, m_screenList[id] would throw
                                            // KeyNotFoundException on the next monitor.
                                            int rank = (int)monitorInfo["Rank"];
                                            if (rank != -1)
                                            {
                                                m_screenList[id].AddMonitor((int)monitorInfo["MonitorID"], rank);
                                            }
                                            else // Assigned rank is -1, meaning that this monitor ("Monitors": "patterns/matrix/adapters/monitors/1") is from a screen just rearranged 
                                            {    // =>  ignore whole screen (id) and remove from "list"
                                                m_logger.Info(String.Format("Removing video output (screen) '{0}' ({1}) because one of its monitors has no rank.", (string)screenInfo["ScreenName"], id));
                                                m_screenList.Remove(id);
                                                break;
                                            }
                                        }
                                    }
                                    else // Screen has no monitor assigned ... shouldn't idealy no happen ... remove from list too.
                                    {
                                        m_logger.Warn(String.Format("Removing video output (screen) '{0}' ({1}) because one it has no monitor.", (string)screenInfo["ScreenName"], id));
                                        m_screenList.Remove(id);
                                    }
                                }
                                else
                                {
                                    m_logger.Error(String.Format("The screen '{0}' ({1}) is only in DB (not in VM). It will not appear in the list.", (string)screenInfo["ScreenName"], id));
                                }
                            }
                            catch (Exception vms)
                            {
                                m_logger.Warn(String.Format("Removing video output (screen) '{0}' ({1}) because of an exception handling its monitors. ex: {2}", m_screenList[id].ScreenName, id, vms));
                                m_screenList.Remove(id);
                            }
                        }
                        // Layouts are applied after filtering, so only the screens that remain are
                        // updated.
                        GetCurrentLayouts();
                    }
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex, ex.Message);

                }

                // The array is filled in dictionary enumeration order. After a failure, the
                // screens gathered so far are still returned.
                int sindex = 0;
                Syravex.VideoSolutions.ControlCenter.Core.VMScreen[] array = new Syravex.VideoSolutions.ControlCenter.Core.VMScreen[m_screenList.Count];
                foreach (Syravex.VideoSolutions.ControlCenter.Core.VMScreen s in m_screenList.Values)
                {
                    array[sindex++] = s;
                }
                return array;
            }
            set
            {
                m_logger.Info("Setting the Screens in VirtualMatrixConnector");

                m_VMConfigurationPropertyBag.Remove("ScreensBag");

                PropertyBag screensBag = new PropertyBag();

                foreach (Syravex.VideoSolutions.ControlCenter.Core.VMScreen publicScreen in value)
                {
                    PropertyBag vmScreen = new PropertyBag();
                    // Each screen is stored with its output GUID, the default layout's type and
                    // ScreenDirty set to true; every screen written here is marked dirty.
                    vmScreen.Add("VideoOutputServiceGUID", publicScreen.VideoOutputId);
                    vmScreen.Add("DefaultLayout", publicScreen.DefaultLayout.LayoutType);
                    vmScreen.Add("ScreenDirty", true);
                    List<SupportedLayout> supported = new List<SupportedLayout>();
                    foreach (VMLayout layout in publicScreen.SupportedLayouts)
                    {
                        SupportedLayout s = new SupportedLayout();
                        s.Layout = layout.LayoutType;
                        // A supported layout is marked as configured when ConfiguredLayouts has a
                        // key equal to its LayoutName.
                        if (publicScreen.ConfiguredLayouts.ContainsKey(layout.LayoutName))
                        {
                            s.ConfiguredToBeUsed = true;
                        }
                        else
                        {
                            s.ConfiguredToBeUsed = false;
                        }
                        supported.Add(s);
                    }
                    vmScreen.Add("SupportedLayouts", supported);

                    screensBag.Add("ScreenBag", vmScreen);
                }
                m_VMConfigurationPropertyBag.Add("ScreensBag", screensBag);
                m_osdConfigChangeOnly = false;
            }
        }

        /// <summary>
        /// Renames through the screen service. Returns false when the service is unavailable or
        /// throws, and logs the error as a warning.
        /// </summary>
        public bool RenameScreen(int screenId, string newName)
        {
            IScreen ss = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IScreen), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IScreen;
            if (ss != null)
            {
                try
                {
                    ss.RenameScreen(screenId, newName);
                    return true;
                }
                catch (Exception ex)
                {
                    m_logger.Warn("Error Renaming screen " + screenId + " to " + newName, ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads every screen from the screen manager and copies its current layout onto VM screens
        /// with the same ScreenName, matching by name rather than id. Enum values without a case,
        /// such as Unknown, leave CurrentLayout null. Errors are only logged.
        /// </summary>
        private void GetCurrentLayouts()
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.DataObjectCollection screens = m_screenManager.GetAllScreens();
                foreach (Syravex.VideoSolutions.Business.Common.IScreen screen in screens.Values)
                {
                    foreach (Syravex.VideoSolutions.ControlCenter.Core.VMScreen publicScreen in m_screenList.Values)
                    {
                        if (publicScreen.ScreenName == screen.Name)
                        {
                            VMLayout l = null;
                            switch (screen.CurrentLayout)
                            {
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout1x1:
                                    l = new VMLayout(LayoutType.Layout1x1);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout2x1:
                                    l = new VMLayout(LayoutType.Layout2x1);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout2x2:
                                    l = new VMLayout(LayoutType.Layout2x2);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x1:
                                    l = new VMLayout(LayoutType.Layout3x1);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x2:
                                    l = new VMLayout(LayoutType.Layout3x2);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x3:
                                    l = new VMLayout(LayoutType.Layout3x3);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x1:
                                    l = new VMLayout(LayoutType.Layout4x1);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x2:
                                    l = new VMLayout(LayoutType.Layout4x2);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x3:
                                    l = new VMLayout(LayoutType.Layout4x3);
                                    break;
                                case Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x4:
                                    l = new VMLayout(LayoutType.Layout4x4);
                                    break;
                            }
                            publicScreen.CurrentLayout = l;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Warn("Error getting current layouts using CSDK", ex);
            }
        }

        /// <summary>
        /// Finds the screen by exact name and saves the new layout only when exactly one screen
        /// matches; zero or several matches return false. The layout is chosen from the LayoutName
        /// text: "3 x 2" maps to Layout3x2, and any other text is saved as Unknown.
        /// </summary>
        public bool SetCurrentScreenLayout(string screenName, VMLayout newCurrentLayout)
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.IScreenFilter screenFilter = m_screenManager.NewScreenFilter();
                screenFilter.AddNameToFiltering(screenName, Syravex.VideoSolutions.Business.Common.FilterStringSearchType.Equal);
                Syravex.VideoSolutions.Business.Common.DataObjectCollection screens = m_screenManager.GetScreens(screenFilter);
                if (screens.Values.Count == 1)
                {
                    IEnumerator en = screens.Values.GetEnumerator();
                    en.MoveNext();
                    Syravex.VideoSolutions.Business.Common.IScreen screen = (Syravex.VideoSolutions.Business.Common.IScreen)en.Current;
                    Syravex.VideoSolutions.Business.Common.ScreenLayouts layout;
                    switch (newCurrentLayout.LayoutName)
                    {
                        case "1 x 1": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout1x1; break;
                        case "2 x 1": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout2x1; break;
                        case "2 x 2": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout2x2; break;
                        case "3 x 1": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x1; break;
                        case "3 x 2": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x2; break;
                        case "3 x 3": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout3x3; break;
                        case "4 x 1": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x1; break;
                        case "4 x 2": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x2; break;
                        case "4 x 3": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x3; break;
                        case "4 x 4": layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Layout4x4; break;
                        default: layout = Syravex.VideoSolutions.Business.Common.ScreenLayouts.Unknown; break;
                    }

                    screen.CurrentLayout = layout;
                    m_screenManager.Save(screen);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                m_logger.Error("Error switching screen " + screenName + " to layout " + newCurrentLayout.LayoutName + " using CSDK",ex);
                return false;
            }
        }

        /// <summary>
        /// Queries the directory for profiles of the given category and resolves a service for
        /// each. Profiles that cannot be resolved are logged and skipped. On an error, the services
        /// found so far are returned.
        /// </summary>
        private ArrayList GetServicesByCategory(string category)
        {
            ArrayList services = new ArrayList();

            try
            {
                string query = string.Format(ProfileQuery.QueryAgentCategory, category);

                LinkedList searchResult = DirectoryService.Query(query);

                foreach (Profile profile in searchResult)
                {
                    IService service = (IService)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), profile, Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                    if (service != null)
                    {
                        services.Add(service);
                        m_logger.Info(String.Format("Adding '{0}' to list of existing services.", service.Profile.FriendlyName));
                    }
                    else
                    {
                        m_logger.Error(String.Format("Service not found for profile {0} ({1})", profile.FriendlyName, profile.UniqueId));
                    }
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.RetreivingServicesByCategoryFailed);
            }

            return services;
        }

        /// <summary>
        /// Resolves the service named by the profile's Parent. Any error is published and null is
        /// returned.
        /// </summary>
        private IService GetParentService(IService service)
        {
            IService parentService = null;

            try
            {
                parentService = (IService)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), service.Profile.Parent, Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                m_logger.Debug(String.Format("Found {0} (parent service of {1}) for user {2} running {3} on computer {4}", parentService.Profile.FriendlyName, service.Profile.FriendlyName, NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.GettingParentServiceFailed);
            }

            return parentService;
        }

        #endregion //-- Source property/method vhanges notification services -------

        #region ---- Directory -----------------------------------------------

        /// <summary>
        /// Creates the Directory Interface
        /// </summary>
        private IDirectoryService DirectoryService
        {
            get
            {
                // Lazy lookup: the directory proxy is searched for only while the field is null,
                // so a failed search is repeated on the next access.
                if (m_directoryService == null)
                {
                    FindDirectoryService();
                }
                return m_directoryService;
            }
        }

        /// <summary>
        /// Locates a Directory Manager.
        /// </summary>
        private void FindDirectoryService()
        {
            try
            {
                // Resolved by the fixed name "DirectoryService". A null result is only logged as a
                // warning.
                m_directoryService = (IDirectoryService)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                if (m_directoryService != null)
                {
                    m_logger.Info(String.Format("Found '{0}' service for user {1} running {2} on computer {3}", "DirectoryService", NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
                }
                else
                {
                    m_logger.Warn(String.Format("Can't find '{0}' service for user {1} running {2} on computer {3}", "DirectoryService", NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DiscoveryOfDirectoryServiceFailed);
            }
        }

        #endregion -----------------------------------------------------------

        #region ---- Virtual Matrix Service -----------------------------------------------

        /// <summary>
        /// Returns the Virtual Matrix Interface.
        /// </summary>
        private IVirtualMatrix VirtualMatrixService
        {
            get
            {
                // Same lazy pattern. ApplyChanges reaches the serial-port check through this
                // property.
                if (m_virtualMatrix == null)
                {
                    FindVirtualMatrixService();
                }
                return m_virtualMatrix;
            }
        }

        /// <summary>
        /// Locates a Virtual Matrix Manager.
        /// </summary>
        private void FindVirtualMatrixService()
        {
            try
            {
                // Queries the directory for profiles that expose IVirtualMatrix and uses the first
                // result.
                string query = String.Format(ProfileQuery.QueryAgentInterface, typeof(IVirtualMatrix).Name);

                LinkedList searchResult = DirectoryService.Query(query);
                Profile matrixProfile = (Profile)searchResult[0];

                // Any exception during the query or the lookup is published and leaves the field
                // null, so the next access tries again.
                m_virtualMatrix = (IVirtualMatrix)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrix), matrixProfile, Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                if (m_virtualMatrix != null)
                {
                    m_logger.Info(String.Format("Found '{0}' service for user {1} running {2} on computer {3}", matrixProfile.FriendlyName, NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
                }
                else
                {
                    m_logger.Warn(String.Format("Can't find '{0}' service for user {1} running {2} on computer {3}", "VirtualMatrix", NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DiscoveryOfVirtualMatrixServiceFailed_61);
            }
        }

        private IPtzTranslatorFactory PtzTranslatorFactoryService
		{
			get
			{
				// Lazily resolved translator factory, used by both protocol getters.
				if (m_ptzTranslatorService == null)
				{
					FindPtzTranslatorService();
				}
				return m_ptzTranslatorService;
			}
		}

		/// <summary>
		/// Locates a PTZ Translator Manager.
		/// </summary>
		private void FindPtzTranslatorService()
		{
			try
			{
				// Same first-profile lookup as the matrix service, keyed by the
				// IPtzTranslatorFactory interface name.
				string query = String.Format(ProfileQuery.QueryAgentInterface, typeof(IPtzTranslatorFactory).Name);

				LinkedList searchResult = DirectoryService.Query(query);
				Profile translatorProfile = (Profile) searchResult[0];

                m_ptzTranslatorService = (IPtzTranslatorFactory)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IPtzTranslatorFactory), translatorProfile, Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

				if (m_ptzTranslatorService != null)
				{
					m_logger.Info(String.Format("Found '{0}' service for user {1} running {2} on computer {3}", translatorProfile.FriendlyName, NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
				}
				else
				{
					m_logger.Warn(String.Format("Can't find '{0}' service for user {1} running {2} on computer {3}", "DirectoryService", NextivaSDKConnector.NextivaSite.Identity.Name, NextivaSDKConnector.NextivaSite.Identity.ApplicationName, NextivaSDKConnector.NextivaSite.Identity.FriendlyHostName));
				}
			}
			catch (Exception ex)
			{
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DiscoveryOfPtzTranslatorServiceFailed);
			}
		}

        #endregion // -- Virtual Matrix Service ------------------------------------------

        /// <summary>
        /// Appends an indented text tree of a bag for the debug logs. Keys are sorted through a
        /// SortedList. level sets the indentation at four spaces per step, and indexStr, when
        /// given, replaces the name with "[index]". A null bag appends nothing; an empty one
        /// appends a single EMPTY line.
        /// </summary>
        private void DumpVMConfiguration(System.Text.StringBuilder strBuilder, PropertyBag bag, String bagKeyName, int level, String indexStr)
        {
            if (bag != null)
            {
                String indentStr = new String(' ', (level * 4));

                if (bag.Keys.Count > 0)
                {
                    // Children are indented one step deeper. At level 0 the name has no indent and
                    // plain values get four spaces. A nested bag is passed this same level, so its
                    // name sits at four spaces and its values at eight.
                    level++;

                    String indentStr2 = new String(' ', (level * 4));
                    
                    String currentBagName = (indexStr == null ? bagKeyName : ("[" + indexStr + "]"));
                    
                    strBuilder.Append(indentStr + currentBagName + Environment.NewLine);
                    SortedList sortedList = new SortedList();

                    foreach (String key in bag.Keys)
                    {
                        sortedList.Add(key, bag[key]);
                    }

                    foreach (String key in sortedList.Keys)
                    {
                        object obj = sortedList[key];

                        PropertyBag subBag = obj as PropertyBag;
                        ArrayList arrList = obj as ArrayList;

                        if (subBag != null)
                        {
                            // Fewer distinct keys than entries means some key holds several
                            // values, as built by repeated Add calls. Each indexed value that is a
                            // bag is dumped as "[i]", one step deeper than this header line.
                            if (subBag.Keys.Count < subBag.Count)
                            {
                                strBuilder.Append(indentStr2 + key + " (Multiple Index Bag <Count = " + subBag.Count + ">) = " + Environment.NewLine);

                                foreach (String subKey in subBag.Keys)
                                {
                                    // i runs up to the bag's total count for every key, and only
                                    // indexed values that are bags are printed.
                                    for(int i=0; i < subBag.Count; i++)
                                    {
                                        PropertyBag pb = subBag[subKey, i] as PropertyBag;
                                        if (pb != null)
                                        {
                                            DumpVMConfiguration(strBuilder, pb, subKey, (level+1), (i).ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DumpVMConfiguration(strBuilder, subBag, key, level, null);
                            }
                        }
                        else if (arrList != null)
                        {
                            // ArrayList values are listed one per line, and null items are printed
                            // as NULL.
                            strBuilder.Append(indentStr2 + key + " (ArrayList) = " + Environment.NewLine);
                            for (int i = 0; i < arrList.Count; i++)
                            {
                                String arrayObjectValue = (arrList[i] == null ? "NULL" : arrList[i].ToString());
                                strBuilder.Append("  " + indentStr2 + "[" + i + "] = " + arrayObjectValue + Environment.NewLine);
                            }
                        }
                        else
                        {
                            if (obj != null)
                            {
                                strBuilder.Append(indentStr2 + key + " = " + obj.ToString() + Environment.NewLine);
                            }
                            else
                            {
                                strBuilder.Append(indentStr2 + key + " = NULL" + Environment.NewLine);
                            }
                        }
                    }
                }
                else
                {
                    strBuilder.Append(indentStr + bagKeyName + " is EMPTY " + Environment.NewLine);
                }
            }
        }

        public List<VMAlarmMonitorGroup> GetAlarmMonitorGroups()
        {
            // Returns the cached groups, asking the monitor service only while the cache is null;
            // LoadVMConfiguration and UpdateAlarmMonitorGroups also fill it. A failed lookup is
            // published and null is returned.
            if (m_alarmMonitorGroups == null)
            {
                try
                {
                    IMonitor monitorService = (IMonitor)Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IService), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite);

                    if (monitorService != null)
                    {
                        m_alarmMonitorGroups = monitorService.GetAlarmMonitorGroups();
                    }
                    else
                    {
                        m_logger.Error("Failed to save the monitor groups.");
                    }
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                }
            }
            return m_alarmMonitorGroups;
        }
    }
}
