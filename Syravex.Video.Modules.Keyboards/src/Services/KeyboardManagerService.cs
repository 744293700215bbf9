/*
 * Collects keystrokes delivered through the event broker into a buffer and, on Return, turns a
 * valid buffer into a parameter string for the first registered keyboard command that accepts it.
 * The constructor reads four prefix characters from configuration, or falls back to defaults, and
 * then builds the set of keys allowed in a sequence: those prefixes plus digits and a few
 * punctuation keys. Some Ctrl combinations bypass the buffer and switch the application mode
 * through the action catalog. Command dispatch, mode changes and the prefix properties rely on the
 * WorkItem that the dependency-injection container supplies through the ServiceDependency setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Keyboards.Services
{
    public class KeyboardManagerService : IKeyboardManagerService
    {
        /// <summary>
        /// Commands in registration order; dispatch stops at the first one whose CanExecute accepts
        /// the parameters, so earlier registrations take priority.
        /// </summary>
        private List<IKeyboardCommand> m_Commands;
        /// <summary>
        /// Keys typed since the last Return, mode change or error, in the order they arrived.
        /// </summary>
        private List<Keys> m_KeysBuffer;
        /// <summary>
        /// Every key allowed in a sequence. It is built once in the constructor from the prefixes
        /// current at that time, so a later call to FillConfigurablePrefixes changes the prefix
        /// properties but not this list.
        /// </summary>
        private List<Keys> m_ValidKeysBuffer;
        /// <summary>
        /// Holds each key that ConvertStringToKey can return for a configured character, except
        /// Keys.Decimal.
        /// </summary>
        private List<Keys> m_ValidPrefixBuffer;

        private WorkItem m_WorkItem;

        string m_SitePrefix;
        string m_CameraPrefix;
        string m_ReceiverPrefix;
        string m_MonitorPrefix;

        /// <summary>
        /// The order of these calls matters: FillValidKeysBuffer converts the prefix fields, so the
        /// prefixes must be loaded first.
        /// </summary>
        public KeyboardManagerService()
        {
            m_Commands = new List<IKeyboardCommand>();
            m_KeysBuffer = new List<Keys>();
            FillValidPrefixBuffer();
            FillConfigurablePrefixes();
            FillValidKeysBuffer();
        }


        /// <summary>
        /// Read Prefixes From Configuration File
        /// </summary>
        public void FillConfigurablePrefixes()
        {
            ArrayList prefixes;

            // The section is read as a flat list in which a setting name is followed by its value,
            // e.g. ["CameraPrefix", "c", "SitePrefix", "-"] sets the camera prefix to "c" and the
            // site prefix to "-".
            prefixes = ReviewHelper.Instance.Settings.GetSyravexAppConfigSection("configuration/system.data/keyboard");

            // A name in the last position makes i + 1 run past the end. A null list fails on
            // Count. Either way the catch replaces all four prefixes with defaults, including any
            // already read. A name that never appears, or has an empty value, keeps its default.
            LoadDefaultValues();
            try
            {
                // Every index is tested as a name, including value positions, so only entries
                // equal to one of the four names below are acted on; other entries fall through
                // all branches.
                for (int i=0; i < prefixes.Count; i++)
                {
                    if (i + 1 < prefixes.Count && prefixes[i + 1].ToString().Length == 0)
                        continue;
                    if (prefixes[i].ToString() == "SitePrefix")
                    {
                        m_SitePrefix = prefixes[i + 1].ToString();
                    }
                    else if (prefixes[i].ToString() == "CameraPrefix")
                    {
                        m_CameraPrefix = prefixes[i + 1].ToString();
                    }
                    else if (prefixes[i].ToString() == "MonitorPrefix")
                    {
                        m_MonitorPrefix = prefixes[i + 1].ToString();
                    }
                    else if (prefixes[i].ToString() == "ReceiverPrefix")
                    {
                        m_ReceiverPrefix = prefixes[i + 1].ToString();
                    }
                }
            }
            catch (Exception)
            {
                LoadDefaultValues();
            }
        }

        /// <summary>
        /// Load Default Keyboard Settings in case we can't read configuration file
        /// </summary>
        private void LoadDefaultValues()
        {
 	        // Monitor and receiver share "*", so both convert to Keys.Multiply, and the valid-keys
 	        // list holds that key twice.
 	        m_SitePrefix = "-";
            m_CameraPrefix = "/";
            m_MonitorPrefix = "*";
            m_ReceiverPrefix = "*";
        }

        /// <summary>
        /// Convert keys configuration to keys
        /// </summary>
        private Keys ConvertStringToKey(string key)
        {
            // Only single characters are recognised; a multi-character or unknown prefix yields
            // Keys.None, which is then stored in the valid-keys list in place of a real key.
            switch (key)
            {
                case "a":
                case "A":
                    return Keys.A;
                case "b":
                case "B":
                    return Keys.B;
                case "c":
                case "C":
                    return Keys.C;
                case "d":
                case "D":
                    return Keys.D;
                case "e":
                case "E":
                    return Keys.E;
                case "f":
                case "F":
                    return Keys.F;
                case "g":
                case "G":
                    return Keys.G;
                case "h":
                case "H":
                    return Keys.H;
                case "i":
                case "I":
                    return Keys.I;
                case "j":
                case "J":
                    return Keys.J;
                case "k":
                case "K":
                    return Keys.K;
                case "l":
                case "L":
                    return Keys.L;
                case "m":
                case "M":
                    return Keys.M;
                case "n":
                case "N":
                    return Keys.N;
                case "o":
                case "O":
                    return Keys.O;
                case "p":
                case "P":
                    return Keys.P;
                case "q":
                case "Q":
                    return Keys.Q;
                case "r":
                case "R":
                    return Keys.R;
                case "s":
                case "S":
                    return Keys.S;
                case "t":
                case "T":
                    return Keys.T;
                case "u":
                case "U":
                    return Keys.U;
                case "v":
                case "V":
                    return Keys.V;
                case "w":
                case "W":
                    return Keys.W;
                case "x":
                case "X":
                    return Keys.X;
                case "y":
                case "Y":
                    return Keys.Y;
                case "z":
                case "Z":
                    return Keys.Z;
                case "*":
                    return Keys.Multiply;
                case "-":
                    return Keys.Subtract;
                case "=":
                    return Keys.Oemplus;
                case "/":
                    return Keys.Divide;
                case "[":
                    return Keys.OemOpenBrackets;
                case "]":
                    return Keys.OemCloseBrackets;
                case "\\":
                    return Keys.OemPipe;
                case "+":
                    return Keys.Add;
                case ".":
                    return Keys.Decimal;
                default:
                    return Keys.None;
            }
        }

        /// <summary>
        /// Contains uses the command's equality, so registering the same instance twice only logs
        /// an error and leaves the list unchanged.
        /// </summary>
        public void RegisterKeyboardCommand(IKeyboardCommand command)
        {
            if (!m_Commands.Contains(command))
            {
                m_Commands.Add(command);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error registering keyboards");
            }
        }

        public IReviewPCKeyboard GetPCKeyboard()
        {
            return null;
        }

        public IReviewUsbKeyboard GetUsbKeyboard()
        {
            throw new NotImplementedException();
        }

        public IReviewSerialKeyboard GetSerialKeyboard()
        {
            throw new NotImplementedException();
        }
        
        

        public void Connect(IReviewKeyboard keyboard)
        {
        }

        public void Disconnect(IReviewKeyboard keyboard)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// With no matching command the parameters are dropped without any log entry. When several
        /// commands accept, only the earliest registered one runs.
        /// </summary>
        private void ExecuteCommand(string parameters)
        {
            foreach (var command in m_Commands)
            {
                if (command.CanExecute(parameters))
                {
                    command.Execute(parameters);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true only when a mode change ran, which tells OnKeyRequested not to buffer the
        /// key. Each mode has two case labels, one of them Control combined with NumPad1, NumPad2
        /// or NumPad3. The two labels that only break leave executed false, so those key values are
        /// added to the buffer like ordinary keys.
        /// </summary>
        private bool HandleChangeApplicationMode(Keys keyData)
        {
            bool executed = false;
            switch (keyData)
            {
                case Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                case Keys.NumPad1 | Keys.Control:
                    executed = true;
                    ExecuteChangeApplicationMode(ApplicationMode.Live);
                    break;
                case Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                case Keys.NumPad2 | Keys.Control:
                    executed = true;
                    ExecuteChangeApplicationMode(ApplicationMode.Recorded);
                    break;
                case Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                case Keys.NumPad3 | Keys.Control:
                    executed = true;
                    ExecuteChangeApplicationMode(ApplicationMode.ExportedMedia);
                    break;
                case Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                    break;
                case Keys.LButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Control:
                    break;
                default:
                    break;
            }
            return executed;
        }

        private void ExecuteChangeApplicationMode(ApplicationMode mode)
        {
            // Sends the mode as the action target to the "ChangeApplicationMode" action in the
            // catalog of the injected WorkItem. The buffer is cleared afterwards so keys typed
            // before the mode switch cannot leak into the next sequence.
            ActionCatalog.Execute("ChangeApplicationMode", m_WorkItem, this, mode);
            m_KeysBuffer.Clear();
        }

        #region Events

        /// <summary>
        /// The event broker delivers this on the user interface thread, so the buffer is only
        /// touched from that thread.
        /// </summary>
        [EventSubscription("KeyRequestedEvent", ThreadOption.UserInterface)]
        public void OnKeyRequested(object sender, EventArgs<Keys> e)
        {
            Keys key = e.Data;
            try
            {
                // Mode handling runs before the Return check for every key. Return matches no mode
                // case, so it always reaches the sequence branch.
                bool ifHandleChangeAppModeNeeded = HandleChangeApplicationMode(key);
                if (key == Keys.Return)
                {
                    // An empty buffer counts as valid, so Return alone dispatches an empty string
                    // to the commands. With the default prefixes, typing "/", "1", "2" and Return
                    // buffers [Divide, D1, D2], all of which are valid, and "/12" is offered to
                    // the commands.
                    if (IsValidKeySequence())
                    {
                        string parameters = GetParameters();
                        ExecuteCommand(parameters);
                    }
                    // The buffer is cleared after every Return whether or not the sequence was
                    // valid, so one bad key discards the whole sequence.
                    m_KeysBuffer.Clear();
                }
                else if (!ifHandleChangeAppModeNeeded)
                {
                    // Any key is buffered, including keys outside the valid set, so validity is
                    // checked only when Return arrives.
                    m_KeysBuffer.Add(key);
                }
            }
            catch (Exception ex)
            {
                // An exception from a command or from the action catalog is logged, and the buffer
                // is reset so the next sequence starts empty.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                m_KeysBuffer.Clear();
            }
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Check if Buffer of keys contains valid keys
        /// </summary>
        private bool IsValidKeySequence()
        {
            // The match is exact on the Keys value, so a key that arrives carrying a modifier flag
            // is not in the list and fails the whole sequence.
            for (int i = 0; i < m_KeysBuffer.Count; i++)
            {
                if (m_ValidKeysBuffer.Contains(m_KeysBuffer[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fill buffer of valid Prefixes (Letters which we cannot use in configration file)
        /// </summary>
        private void FillValidPrefixBuffer()
        {
            // Contains A–Z and the same symbol keys that ConvertStringToKey maps, except
            // Keys.Decimal.
            m_ValidPrefixBuffer = new List<Keys>();

            m_ValidPrefixBuffer.Add(Keys.A);
            m_ValidPrefixBuffer.Add(Keys.B);
            m_ValidPrefixBuffer.Add(Keys.C);
            m_ValidPrefixBuffer.Add(Keys.D);
            m_ValidPrefixBuffer.Add(Keys.E);
            m_ValidPrefixBuffer.Add(Keys.F);
            m_ValidPrefixBuffer.Add(Keys.G);
            m_ValidPrefixBuffer.Add(Keys.H);
            m_ValidPrefixBuffer.Add(Keys.I);
            m_ValidPrefixBuffer.Add(Keys.J);
            m_ValidPrefixBuffer.Add(Keys.K);
            m_ValidPrefixBuffer.Add(Keys.L);
            m_ValidPrefixBuffer.Add(Keys.M);
            m_ValidPrefixBuffer.Add(Keys.N);
            m_ValidPrefixBuffer.Add(Keys.O);
            m_ValidPrefixBuffer.Add(Keys.P);
            m_ValidPrefixBuffer.Add(Keys.Q);
            m_ValidPrefixBuffer.Add(Keys.R);
            m_ValidPrefixBuffer.Add(Keys.S);
            m_ValidPrefixBuffer.Add(Keys.T);
            m_ValidPrefixBuffer.Add(Keys.U);
            m_ValidPrefixBuffer.Add(Keys.V);
            m_ValidPrefixBuffer.Add(Keys.W);
            m_ValidPrefixBuffer.Add(Keys.X);
            m_ValidPrefixBuffer.Add(Keys.Y);
            m_ValidPrefixBuffer.Add(Keys.Z);
            m_ValidPrefixBuffer.Add(Keys.Multiply);
            m_ValidPrefixBuffer.Add(Keys.Subtract);
            m_ValidPrefixBuffer.Add(Keys.Oemplus);
            m_ValidPrefixBuffer.Add(Keys.Divide);
            m_ValidPrefixBuffer.Add(Keys.OemOpenBrackets);
            m_ValidPrefixBuffer.Add(Keys.OemCloseBrackets);
            m_ValidPrefixBuffer.Add(Keys.OemPipe);
            m_ValidPrefixBuffer.Add(Keys.Add);            
        }

        private void FillValidKeysBuffer()
        {
            m_ValidKeysBuffer = new List<Keys>();
            // The configured prefixes come first, followed by both digit rows and the period,
            // question and decimal keys, which are always allowed whatever the configuration says.
            m_ValidKeysBuffer.Add(ConvertStringToKey(m_CameraPrefix));
            m_ValidKeysBuffer.Add(ConvertStringToKey(m_MonitorPrefix));
            m_ValidKeysBuffer.Add(ConvertStringToKey(m_ReceiverPrefix));
            m_ValidKeysBuffer.Add(ConvertStringToKey(m_SitePrefix));
            m_ValidKeysBuffer.Add(Keys.D0);
            m_ValidKeysBuffer.Add(Keys.NumPad0);
            m_ValidKeysBuffer.Add(Keys.D1);
            m_ValidKeysBuffer.Add(Keys.NumPad1);
            m_ValidKeysBuffer.Add(Keys.D2);
            m_ValidKeysBuffer.Add(Keys.NumPad2);
            m_ValidKeysBuffer.Add(Keys.D3);
            m_ValidKeysBuffer.Add(Keys.NumPad3);
            m_ValidKeysBuffer.Add(Keys.D4);
            m_ValidKeysBuffer.Add(Keys.NumPad4);
            m_ValidKeysBuffer.Add(Keys.D5);
            m_ValidKeysBuffer.Add(Keys.NumPad5);
            m_ValidKeysBuffer.Add(Keys.D6);
            m_ValidKeysBuffer.Add(Keys.NumPad6);
            m_ValidKeysBuffer.Add(Keys.D7);
            m_ValidKeysBuffer.Add(Keys.NumPad7);
            m_ValidKeysBuffer.Add(Keys.D8);
            m_ValidKeysBuffer.Add(Keys.NumPad8);
            m_ValidKeysBuffer.Add(Keys.D9);
            m_ValidKeysBuffer.Add(Keys.NumPad9);
            m_ValidKeysBuffer.Add(Keys.OemQuestion);
            m_ValidKeysBuffer.Add(Keys.OemPeriod);
            m_ValidKeysBuffer.Add(Keys.Decimal);
        }

        /// <summary>
        /// Extracts string representation of parameters from m_keysBuffer
        /// </summary>
        private string GetParameters()
        {
            // Concatenates the text of each buffered key in typing order. Keys that
            // ConvertKeyToString does not know add nothing.
            string parameters = string.Empty;
            m_KeysBuffer.ForEach(key => parameters += (ConvertKeyToString(key)));
            return parameters;
        }


        /// <summary>
        /// converts a single key to string
        /// </summary>
        private static string ConvertKeyToString(Keys key)
        {
            // Digits from the main row and the numeric keypad give the same text, as do Divide and
            // OemQuestion ("/") and Decimal and OemPeriod ("."). Letters always come out lower
            // case. Any other key gives an empty string.
            switch (key)
            {
                case Keys.Decimal:
                case Keys.OemPeriod:
                    return ".";
                case Keys.Divide:
                case Keys.OemQuestion:
                    return "/";
                case Keys.Multiply:
                    return "*";
                case Keys.Subtract:
                    return "-";
                case Keys.Add:
                    return "+";
                case Keys.Oemplus:
                    return "=";
                case Keys.OemOpenBrackets:
                    return "[";
                case Keys.OemCloseBrackets:
                    return "]";
                case Keys.OemPipe:
                    return "\\";
                case Keys.A:
                    return "a";
                case Keys.B:
                    return "b";
                case Keys.C:
                    return "c";
                case Keys.D:
                    return "d";
                case Keys.E:
                    return "e";
                case Keys.F:
                    return "f";
                case Keys.G:
                    return "g";
                case Keys.H:
                    return "h";
                case Keys.I:
                    return "i";
                case Keys.J:
                    return "j";
                case Keys.K:
                    return "k";
                case Keys.L:
                    return "l";
                case Keys.M:
                    return "m";
                case Keys.N:
                    return "n";
                case Keys.O:
                    return "o";
                case Keys.P:
                    return "p";
                case Keys.Q:
                    return "q";
                case Keys.R:
                    return "r";
                case Keys.S:
                    return "s";
                case Keys.T:
                    return "t";
                case Keys.U:
                    return "u";
                case Keys.V:
                    return "v";
                case Keys.W:
                    return "w";
                case Keys.X:
                    return "x";
                case Keys.Y:
                    return "y";
                case Keys.Z:
                    return "z";
                case Keys.D0:
                case Keys.NumPad0:
                    return "0";
                case Keys.D1:
                case Keys.NumPad1:
                    return "1";
                case Keys.D2:
                case Keys.NumPad2:
                    return "2";
                case Keys.D3:
                case Keys.NumPad3:
                    return "3";
                case Keys.D4:
                case Keys.NumPad4:
                    return "4";
                case Keys.D5:
                case Keys.NumPad5:
                    return "5";
                case Keys.D6:
                case Keys.NumPad6:
                    return "6";
                case Keys.D7:
                case Keys.NumPad7:
                    return "7";
                case Keys.D8:
                case Keys.NumPad8:
                    return "8";
                case Keys.D9:
                case Keys.NumPad9:
                    return "9";
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Properties

        public string SitePrefix
        {
            get 
            {
                // Char.IsLetter at index 0 needs a non-empty prefix; the loader never stores an
                // empty value and the defaults are single characters.
                if (Char.IsLetter(m_SitePrefix, 0))
                {
                    return m_SitePrefix;
                }
                else
                {
                    // A prefix that is not a letter is returned with a backslash in front, e.g.
                    // the default "-" comes back as "\-", while a letter such as "c" is returned
                    // unchanged.
                    return @"\" + m_SitePrefix;
                }
            }
        }

        /// <summary>
        /// Follows the same letter test and backslash rule as SitePrefix, here for the camera
        /// prefix (default "/", returned as "\/").
        /// </summary>
        public string CameraPrefix
        {
            get
            {
                if (Char.IsLetter(m_CameraPrefix, 0))
                {
                    return m_CameraPrefix;
                }
                else
                {
                    return @"\" + m_CameraPrefix;
                }
            }
        }

        /// <summary>
        /// Follows the same rule for the receiver prefix; its default "*" is returned as "\*".
        /// </summary>
        public string ReceiverPrefix
        {
            get
            {
                if (Char.IsLetter(m_ReceiverPrefix, 0))
                {
                    return m_ReceiverPrefix;
                }
                else
                {
                    return @"\" + m_ReceiverPrefix;
                }
            }
        }

        /// <summary>
        /// Follows the same rule for the monitor prefix, which shares the default "*" with the
        /// receiver.
        /// </summary>
        public string MonitorPrefix
        {
            get
            {
                if (Char.IsLetter(m_MonitorPrefix, 0))
                {
                    return m_MonitorPrefix;
                }
                else
                {
                    return @"\" + m_MonitorPrefix;
                }
            }
        }

        public IPropertyService PropertyService
        {
            get
            {
                // Reads through the WorkItem property, so it needs the injected WorkItem just as
                // ActionCatalog does.
                return WorkItem.Services.Get<IPropertyService>();
            }
        }

        public IActionCatalogService ActionCatalog
        {
            get
            {
                // Uses the field directly; before the container sets WorkItem this dereferences
                // null, so mode changes fail until injection has happened.
                return m_WorkItem.Services.Get<IActionCatalogService>();
            }
        }

        /// <summary>
        /// The container sets this after construction, which is why the constructor cannot use the
        /// action catalog or the property service.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
            }
        }

        #endregion

        




    }
}
