/*
 * Connects a USB HID keyboard handler to the application's event broker. At application start it
 * builds the handler from a configuration folder, subscribes to its key-state, connection and
 * consumer events, and starts data acquisition on the UI control's handle. It republishes
 * connection status and pan/tilt/zoom speeds as global event topics. Key presses pile up in a
 * shared buffer until a key that is neither a digit nor Tag arrives; the buffered keys are then
 * turned into one parameter string for the registered commands. The connection indicator field is
 * the shared state that the init path, the consumer check and the event handlers all write, and
 * each of those paths ends by publishing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using HID_USB_Keyboard;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Keyboards.Translators;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Keyboards.Services
{
    /// <summary>
    /// Usb Keyboard Manager service
    /// </summary>
    internal class UsbKeyboardManagerService : IUsbKeyboardManagerService
    {
        //Private members
        string m_PathToConfigFile = string.Empty;
        /// <summary>
        /// Replaced on every InitUsbKeyboardHandler call, and the event handlers are attached to
        /// whichever instance is current, so the old instance must be unsubscribed before a new one
        /// is created.
        /// </summary>
        private USBKeyboardHandler m_UsbKeyboard;
        /// <summary>
        /// The value that FireConnectionStatusChangedEvent publishes; until the first init it holds
        /// the enum's default value.
        /// </summary>
        private ReviewUsbDeviceConnectionModes m_UsbConnectionIndicator;
        private WorkItem m_WorkItem;
        IEntityTranslatorService m_Translator;
        /// <summary>
        /// Commands run in registration order; ExecuteCommand walks this list for every executing
        /// key.
        /// </summary>
        List<IUsbKeyboardCommand> m_Commands;
        /// <summary>
        /// Keys collected across separate state-change events; only a fully successful
        /// ExecuteCommand empties it.
        /// </summary>
        List<ReviewUsbKey> m_PressedKeysBuffer;
        /// <summary>
        /// Guards InitAfterReviewWasLoaded. Init sets it to true and resets it to false when the
        /// keyboard is not connected and configured, so a later Connect event can retry init.
        /// Example: the app starts with the keyboard unplugged, so the flag is false; the keyboard
        /// is plugged in and Connect arrives unconfigured while the indicator is NotConnected; the
        /// flag becomes true and init runs again, resetting it to false if the keyboard is still
        /// not configured.
        /// </summary>
        bool m_IsInitializedForTheFirstTime = false;

        /// <summary>
        /// Assigning this property does not publish anything; each code path calls
        /// FireConnectionStatusChangedEvent itself after changing it.
        /// </summary>
        public ReviewUsbDeviceConnectionModes UsbConnectionIndicator
        {
            get { return m_UsbConnectionIndicator; }
            set { m_UsbConnectionIndicator = value; }
        }
        
        [ServiceDependency]
        public IEntityTranslatorService Translator
        {
            // Read in OnUSBKeyboardStateChange_Review, so it must be injected before the keyboard
            // handler raises state events.
            set { m_Translator = value; }
            get { return m_Translator; }
        }
        
        /// <summary>
        /// The constructor also assigns this property, so RegisterTranslators can reach
        /// WorkItem.Services while the object is still being built.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_WorkItem = value; }
            get { return m_WorkItem; }
        }

        /// <summary>
        /// By default the configuration folder is the folder of the running executable. The
        /// keyboard translator is registered here so later Translate calls for keyboard states can
        /// succeed.
        /// </summary>
        [InjectionConstructor]
        public UsbKeyboardManagerService([ServiceDependency] WorkItem workItem)
        {
            m_PathToConfigFile = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            m_Commands = new List<IUsbKeyboardCommand>();
            m_PressedKeysBuffer = new List<ReviewUsbKey>();
            WorkItem = workItem;
            RegisterTranslators();
        }

        /// <summary>
        /// A path that does not exist is ignored and the previous folder is kept. The folder is
        /// read only when the handler is constructed, so this call has to come before
        /// InitUsbKeyboardHandler to take effect.
        /// </summary>
        public void SetPathToConfigFile(string pathToConfigFile)
        {
            try
            {
                if (Directory.Exists(pathToConfigFile))
                {
                     // The existing folder path is stored as given, with or without a trailing
                     // separator.
                     m_PathToConfigFile = pathToConfigFile;
                }
            }
            catch (Exception ex)
            {
               ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Builds a new handler, subscribes and starts acquisition, works out the indicator
        /// (Connected, ConnectedToAnotherConsumer or NotConnected), then publishes it once.
        /// </summary>
        public void InitUsbKeyboardHandler()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "InitUsbKeyboardHandler from folder : " + m_PathToConfigFile);
                // Set before the handler is built, so a Connect event raised during construction
                // or subscription does not re-enter init through InitAfterReviewWasLoaded.
                m_IsInitializedForTheFirstTime = true;
                m_UsbKeyboard = new USBKeyboardHandler(m_PathToConfigFile);
                // Subscription also starts data acquisition; without it none of this service's
                // event handlers would ever run.
                RegisterToEvents();
                if (!m_UsbKeyboard.USBKeyboardConnectedAndConfigured)
                {
                    //Init to: only after Review was loaded, except in First connection
                    m_IsInitializedForTheFirstTime = false;
                }
                // The flag is read again here rather than reused from the check above; the
                // consumer check then tells Connected apart from ConnectedToAnotherConsumer.
                if (m_UsbKeyboard.USBKeyboardConnectedAndConfigured)
                {
                    CheckConnectionConsumer();
                }
                else
                {
                    UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.NotConnected;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard isn't connected");
                }

                FireConnectionStatusChangedEvent();
            }
            catch (Exception ex)
            {
                // On failure the indicator is forced to NotConnected and still published, so
                // listeners always see a status after start-up.
                UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.NotConnected;
                FireConnectionStatusChangedEvent();
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A newly created delegate with the same target and method compares equal to the one
        /// added, so these removals detach the handlers that RegisterToEvents attached.
        /// </summary>
        void UnRegisterToEvents()
        {
            try
            {
                if (m_UsbKeyboard != null)
                {
                    m_UsbKeyboard.OnUSBKeyboardStateChange_Review -= new EventHandler<USBKeyboardStateChanged>(OnUSBKeyboardStateChange_Review);
                    m_UsbKeyboard.OnUSBKeyboardConnectionStateChange -= new EventHandler<USBKeyboardConnectionStateChanged>(OnUSBKeyboardConnectionStateChange);
                    m_UsbKeyboard.OnClientReceivingDataChange -= new EventHandler<ClientReceivingDataChanged>(OnClientReceivingDataChange);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

        }

        void RegisterToEvents()
        {
            // Control.Invoke runs this same method synchronously on the thread that owns the UI
            // control, so subscription and AcquireUSBKeyboardData both run on the thread that
            // created the handle being passed.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler del = new GenericEventHandler(RegisterToEvents);
                ReviewHelper.Instance.UISyncContextControl.Invoke(del);
                return;
            }

            try
            {
                if (m_UsbKeyboard != null)
                {
                    m_UsbKeyboard.OnUSBKeyboardStateChange_Review += new EventHandler<USBKeyboardStateChanged>(OnUSBKeyboardStateChange_Review);
                    m_UsbKeyboard.OnUSBKeyboardConnectionStateChange += new EventHandler<USBKeyboardConnectionStateChanged>(OnUSBKeyboardConnectionStateChange);
                    m_UsbKeyboard.OnClientReceivingDataChange += new EventHandler<ClientReceivingDataChanged>(OnClientReceivingDataChange);
                    // The handle of the UI sync control is what the handler acquires keyboard data
                    // on.
                    m_UsbKeyboard.AcquireUSBKeyboardData(ReviewHelper.Instance.UISyncContextControl.Handle);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        void RegisterTranslators()
        {
            try
            {
                // Looked up from WorkItem.Services rather than through the Translator property. If
                // this fails the error is only logged, and later Translate calls for keyboard
                // states have no registered translator.
                IEntityTranslatorService translatorService = WorkItem.Services.Get<IEntityTranslatorService>();
                translatorService.RegisterEntityTranslator(new UsbKeyboardTranslator());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Duplicates are detected with Contains, that is by Equals, and are logged and ignored, so
        /// a command is never executed twice for one key.
        /// </summary>
        public void RegisterKeyboardCommand(IUsbKeyboardCommand command)
        {
            if (!m_Commands.Contains(command))
            {
                m_Commands.Add(command);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error registering UsbKeyboard commads");
            }
        }


        /// <summary>
        /// Runs on the UI thread and is the normal entry point that starts the keyboard handler.
        /// </summary>
        [EventSubscription("ApplicationStart", ThreadOption.UserInterface)]
        public void OnApplicationStart(object sender, EventArgs e)
        {
            try
            {
                InitUsbKeyboardHandler();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A state with all three absolute axes above -1 is a live reading; any of them at -1 or
        /// below is treated as a disconnection and only logged. Pressed keys take precedence: an
        /// event that carries both keys and axis values publishes only the keys. Example: X=10,
        /// Y=5, Z=0 with no keys goes to AxisValueChangedEvent.
        /// </summary>
        void OnUSBKeyboardStateChange_Review(object sender, USBKeyboardStateChanged state)
        {
            try
            {
                IReviewUsbKeyboardState usbKeyboardState = Translator.Translate<IReviewUsbKeyboardState>(state.KeyboardState);
                if (usbKeyboardState.XAbsolute > -1 && usbKeyboardState.YAbsolute > -1 && usbKeyboardState.ZAbsolute > -1)
                {
                    if (usbKeyboardState.PressedKeys.Count > 0)
                    {
                        PressedKeysEvent(usbKeyboardState.PressedKeys);
                    }
                    else
                    {
                        AxisValueChangedEvent(usbKeyboardState);
                    }
                }
                else
                {
                    //USB Keyboard Physical Disconnection
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Usb keyboard Disconnection : XAbsolute:{0}, YAbsolute:{1}, ZAbsolute:{2}",
                        usbKeyboardState.XAbsolute, usbKeyboardState.YAbsolute, usbKeyboardState.ZAbsolute));
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Publishes pan, tilt and zoom as a three-element list in that order, each truncated to an
        /// int and clamped to -100..100. If any value is NaN or infinite the list is short and
        /// nothing is fired. Example: X=150.7, Y=-20.9, Z=3.2 gives [100, -20, 3]; with Z=NaN
        /// nothing is published.
        /// </summary>
        void AxisValueChangedEvent(IReviewUsbKeyboardState usbKeyboardState)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("When Event is raised: panSpeed:{0},tiltSpeed:{1}, zoomSpeed:{2}",
                    usbKeyboardState.XPercent.ToString(), usbKeyboardState.YPercent.ToString(), usbKeyboardState.ZPercent.ToString()));

                EventArgs<List<int>> eventArgs;
                List<int> speedList = new List<int>();
                int panSpeed = 0;
                int tiltSpeed = 0;
                int zoomSpeed = 0;

                if (IsValid(usbKeyboardState.XPercent))
                {
                    panSpeed = (int)usbKeyboardState.XPercent;
                    speedList.Add(NormalizeSpeedValues(panSpeed));
                }

                if (IsValid(usbKeyboardState.YPercent))
                {
                    tiltSpeed = (int)usbKeyboardState.YPercent;
                    speedList.Add(NormalizeSpeedValues(tiltSpeed));
                }

                if (IsValid(usbKeyboardState.ZPercent))
                {
                    zoomSpeed = (int)usbKeyboardState.ZPercent;
                    speedList.Add(NormalizeSpeedValues(zoomSpeed));
                }

                // Only a full list is fired, so subscribers can rely on index 0 being pan, 1 tilt
                // and 2 zoom.
                if (speedList.Count == 3)
                {
                    eventArgs = new EventArgs<List<int>>(speedList);
                    WorkItem.EventTopics["UsbAxisValueChanged"].Fire(this, eventArgs, WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        void PressedKeysEvent(IList<ReviewUsbKey> pressedKeysList)
        {
            try
            {
                foreach(ReviewUsbKey key in pressedKeysList)
                {
                    // Every key, including Enter and Tag, is buffered before the switch. The
                    // buffer is cleared only when ExecuteCommand succeeds, so digits keep building
                    // up across separate state-change events until then.
                    m_PressedKeysBuffer.Add(key);
                    switch (key)
                    {
                        // Digits only build up in the buffer; they never trigger commands on their
                        // own.
                        case ReviewUsbKey.One:
                        case ReviewUsbKey.Two:
                        case ReviewUsbKey.Three:
                        case ReviewUsbKey.Four:
                        case ReviewUsbKey.Five:
                        case ReviewUsbKey.Six:
                        case ReviewUsbKey.Seven:
                        case ReviewUsbKey.Eight:
                        case ReviewUsbKey.Nine:
                        case ReviewUsbKey.Zero:
                            {
                                break;
                            }
                        // Enter shares its block with default, so any key other than a digit or
                        // Tag also runs the commands. The key is already in the buffer at that
                        // point, so its name is appended to the parameter string by GetParameters.
                        case ReviewUsbKey.Enter:
                        default:
                            {
                                ExecuteCommand();
                                break;
                            }
                        // Tag stays in the buffer without running commands, so its enum name
                        // becomes part of the next parameter string. For example Tag, Three, Enter
                        // gives "Tag3" followed by the Enter key name.
                        case ReviewUsbKey.Tag:
                            {
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Same mapping as CheckConnectionConsumer but driven by the event argument: ClientType.Any
        /// means another consumer is receiving the data. The status is published every time, even
        /// if it has not changed.
        /// </summary>
        void OnClientReceivingDataChange(object sender, ClientReceivingDataChanged e)
        {
            try
            {
                if (e.Client == ClientType.Any)
                {
                    UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.ConnectedToAnotherConsumer;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard is connected and configured to another consumer");

                }
                else
                {
                    UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.Connected;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard is connected");

                }
                FireConnectionStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Connect with a configured keyboard runs the consumer check. Every other state sets
        /// Disconnected, not NotConnected, so a later Connect that is still unconfigured leaves
        /// Disconnected in place and does not retry init.
        /// </summary>
        void OnUSBKeyboardConnectionStateChange(object sender, USBKeyboardConnectionStateChanged e)
        {
            try
            {
                if (e.State == HID_USB_Keyboard.ConnectionState.Connect)
                {
                    // Reads the current handler's flag at the moment the event arrives, not a
                    // value cached during init.
                    if (m_UsbKeyboard.USBKeyboardConnectedAndConfigured)
                    {
                        CheckConnectionConsumer();
                    }
                    else
                    {
                        // Only the NotConnected state allows a reconfiguration attempt on
                        // Connect; other states leave the indicator as it is before the status
                        // event fires.
                        if(UsbConnectionIndicator == ReviewUsbDeviceConnectionModes.NotConnected)
                        {
                            //With the first connection, tryTo configure only after Review was loaded
                            InitAfterReviewWasLoaded();
                        }
                    }
                }
                else
                {
                    //define a temporary state if in the middle of a connection , pressing on the buttons
                    //for event 2-3 : Connected but not configured to this consumer
                    UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.Disconnected;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard is disconnected");

                }
                // Published on every connection event, whether or not the indicator changed.
                FireConnectionStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Only after Review was loaded
        /// </summary>
        void InitAfterReviewWasLoaded()
        {
            // When init runs from here, listeners receive the status twice: once from
            // InitUsbKeyboardHandler and once from the connection handler that called this method.
            if (!m_IsInitializedForTheFirstTime)
            {
                m_IsInitializedForTheFirstTime = true;
                //Because it is an explicit attempt to reconfigure 
                UnRegisterToEvents();
                // Replaces m_UsbKeyboard while the old instance is still raising its event;
                // because its handlers were just removed, it no longer reaches this service.
                InitUsbKeyboardHandler();
            }
        }

        /// <summary>
        /// Unsubscribes before disposing so no event can arrive during disposal. If no handler was
        /// ever created, the Dispose call throws and the catch logs it.
        /// </summary>
        [EventSubscription("ApplicationExit", ThreadOption.UserInterface)]
        public void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                UnRegisterToEvents();
                m_UsbKeyboard.Dispose();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Publishes the current indicator value globally on the UsbConnectionStatusChanged topic;
        /// a failure to fire is only logged.
        /// </summary>
        void FireConnectionStatusChangedEvent()
        {
            try
            {
                EventArgs<ReviewUsbDeviceConnectionModes> eventArgs = new EventArgs<ReviewUsbDeviceConnectionModes>(m_UsbConnectionIndicator);
                WorkItem.EventTopics["UsbConnectionStatusChanged"].Fire(this, eventArgs, WorkItem, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Does not publish; every caller fires the status event afterwards. It needs m_UsbKeyboard
        /// to be non-null.
        /// </summary>
        void CheckConnectionConsumer()
        {
            if (m_UsbKeyboard.ClientReceivingData == ClientType.Any)
            {
                UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.ConnectedToAnotherConsumer;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard is connected and configured to another consumer");
            }
            else
            {
                UsbConnectionIndicator = ReviewUsbDeviceConnectionModes.Connected;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Usbkeyboard is connected and configured");
            }
        }

        /// <summary>
        /// Every command whose CanExecute accepts the string is run with the same string. The first
        /// Execute that returns false stops the loop and keeps the buffer, so later keys are
        /// appended to it. Example: with One, Two, Enter buffered and a command that fails,
        /// pressing Five then Enter gives "12Enter" followed by "5Enter". With no commands
        /// registered the buffer is simply cleared.
        /// </summary>
        void ExecuteCommand()
        {
            bool exec = true;
            string parameters = GetParameters();
            foreach (IUsbKeyboardCommand command in m_Commands)
            {
                if (command.CanExecute(parameters) == true)
                {
                    if (command.Execute(parameters) == false)
                    {
                        exec = false;
                        break;
                    }
                }
            }
            if (exec)
            {
                m_PressedKeysBuffer.Clear();
            }
        }

        string GetParameters()
        {
            string parameters = string.Empty;
            // Concatenates every buffered key in press order. For One, Two then Enter the
            // result is "12" followed by the text of the Enter key name.
            m_PressedKeysBuffer.ForEach(key => parameters += ConvertUsbKeyToString(key));
            return parameters;
        }

        /// <summary>
        /// Returns the digit character for digit keys and the enum name for other keys; on any
        /// exception it logs and returns an empty string, so that key adds nothing to the
        /// parameters.
        /// </summary>
        string ConvertUsbKeyToString(ReviewUsbKey key)
        {
            string stringKey;
            try
            {
                switch (key)
                {
                    // Each digit key yields its digit ("Zero" yields "0"). The digit string
                    // passed to commands depends on this exact mapping, so changing it changes
                    // every parameter the commands receive.
                    case ReviewUsbKey.Zero:
                        {
                            stringKey = "0";
                            break;
                        }
                    case ReviewUsbKey.One:
                        {
                            stringKey = "1";
                            break;
                        }

                    case ReviewUsbKey.Two:
                        {
                            stringKey = "2";
                            break;
                        }
                    case ReviewUsbKey.Three:
                        {
                            stringKey = "3";
                            break;
                        }
                    case ReviewUsbKey.Four:
                        {
                            stringKey = "4";
                            break;
                        }
                    case ReviewUsbKey.Five:
                        {
                            stringKey = "5";
                            break;
                        }
                    case ReviewUsbKey.Six:
                        {
                            stringKey = "6";
                            break;
                        }
                    case ReviewUsbKey.Seven:
                        {
                            stringKey = "7";
                            break;
                        }
                    case ReviewUsbKey.Eight:
                        {
                            stringKey = "8";
                            break;
                        }
                    case ReviewUsbKey.Nine:
                        {
                            stringKey = "9";
                            break;
                        }
                    // A defined enum value gives its name, such as "Enter" or "Tag"; an undefined
                    // value gives its number as text.
                    default:
                        {
                            stringKey = key.ToString();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                stringKey = "";
            }
            return stringKey;
        }

        /// <summary>
        /// Rejects NaN and positive or negative infinity; any finite value, including a negative
        /// one, passes.
        /// </summary>
        private bool IsValid(double p)
        {
            return !double.IsNaN(p) && !double.IsInfinity(p);
        }

        /// <summary>
        /// Clamps the speed to the -100..100 range. Example: 150 becomes 100, -130 becomes -100,
        /// and 42 stays 42.
        /// </summary>
        private int NormalizeSpeedValues(int speed)
        {
            if (speed < -100)
            {
                speed = -100;
            }
            if (speed > 100)
            {
                speed = 100;
            }
            return speed;
        }
    }
}
