/*
 * Builds a process-wide, name-keyed table of keyboard shortcuts once, in the static constructor,
 * and answers lookups against it. Six fixed function-key shortcuts are always registered first.
 * Ctrl+letter shortcuts are then read from the "hotkeys" section of the application configuration,
 * but only for names in a fixed allow-list. Each shortcut read from configuration also gets a
 * tooltip suffix. The remaining methods test which kind of control a window handle belongs to, so
 * callers can tell whether focus is in an editing control, and map key presses or names to the
 * registered shortcuts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public static class ShortCutHelper
    {
        /// <summary>
        /// Maps a hotkey name to its shortcut; holds both the defaults and the entries loaded from
        /// configuration.
        /// </summary>
        static SortedDictionary<string, Shortcut> arrHotKeys = new SortedDictionary<string, Shortcut>();
        /// <summary>
        /// Holds tooltip suffixes only for the configured Ctrl+letter entries, so the default
        /// function-key names have no tooltip.
        /// </summary>
        static SortedDictionary<string, string> arrHotKeysToolTips = new SortedDictionary<string, string>();
        /// <summary>
        /// Flat list from the config section, read as name/letter pairs: even index holds the name,
        /// the following odd index holds the letter.
        /// </summary>
        static ArrayList arrHotKeysSection = new ArrayList();
        /// <summary>
        /// Allow-list of names that configuration may bind; the default names are not in it, so
        /// configuration cannot rebind them.
        /// </summary>
        static ArrayList arrConstHotkeyNames = new ArrayList();
        static ShortCutHelper()
        {
            Shortcut temp = Shortcut.None;
            try
            {
                FillArrConstHotkeyNames();
                // The allow-list must be filled before the loop validates names. The defaults are
                // added first, so the duplicate-value check below also covers them.
                FillDefaultShortcurts();
                         
                // A null section means no configured hotkeys; the early return leaves just the
                // defaults registered.
                arrHotKeysSection = ReviewHelper.Instance.Settings.GetSyravexAppConfigSection("configuration/system.data/hotkeys");
                if (arrHotKeysSection == null)
                {
                    return;
                }
                // Starts at 1 and steps by 2 so that i is the letter and i-1 its name; with an odd
                // count, the last unpaired name is skipped.
                for (int i = 1; i < arrHotKeysSection.Count; i += 2)
                {
                    // An invalid letter or a name outside the allow-list is logged, and only that
                    // pair is skipped.
                    if (!CheckValidityOfLetter(arrHotKeysSection[i].ToString()) || !CheckValidityofHotKeyName(arrHotKeysSection[i-1].ToString()))
                    {
                        string strError = string.Format("Erorr in configuration file , hotkey : {0} <=> {1}", arrHotKeysSection[i - 1].ToString(), arrHotKeysSection[i].ToString());
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, strError);
                        continue;
                    }
                    try
                    {
                        // Example: name "Bookmarks" with letter "B" parses "CtrlB" into
                        // Shortcut.CtrlB. Enum.Parse here is case-sensitive, so the letter's case
                        // must match the enum member's name, or the parse throws and the inner
                        // catch logs it.
                        temp = (Shortcut)Enum.Parse(typeof(Shortcut), "Ctrl" + arrHotKeysSection[i]);
                        // One shortcut may be bound to only one name. A repeated name makes the
                        // dictionary Add throw, which the inner catch also logs.
                        if (!arrHotKeys.ContainsValue(temp))
                        {
                            arrHotKeys.Add(arrHotKeysSection[i - 1].ToString(), temp);
                            arrHotKeysToolTips.Add(arrHotKeysSection[i - 1].ToString(), " (Ctrl+" + arrHotKeysSection[i] + ")");
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Shortcut added: {0} <=> {1}", arrHotKeysSection[i - 1].ToString(), temp.ToString());
                        }
                        else
                        {
                            // Thrown only to route a duplicate shortcut into the catch below,
                            // which logs it and moves on to the next pair.
                            throw new Exception("Error in hotkey assignment");
                        }
                    }
                    catch (Exception ex)
                    {
                        string strError = string.Format("Erorr in configuration file , hotkey : {0} <=> {1}. {2}", arrHotKeysSection[i - 1].ToString(), arrHotKeysSection[i].ToString(), ex.Message);
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, strError);
                    }
                }  
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-pair handling, such as reading the section.
                // Entries already added before the failure stay registered.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Erorr in configuration of hotkey file " + ex.Message);
            }
        }

        /// <summary>
        /// Registers the function-key shortcuts that exist regardless of configuration.
        /// </summary>
        static void FillDefaultShortcurts()
        {
            arrHotKeys.Add("FullScreen2", Shortcut.F11);
            arrHotKeys.Add("ToggleCameraList", Shortcut.F3);
            arrHotKeys.Add("ShowTileBar", Shortcut.F4);
            arrHotKeys.Add("GuardTours", Shortcut.F5);
            arrHotKeys.Add("Exit", Shortcut.F12);
            arrHotKeys.Add("CloseAllTiles", Shortcut.F7);
        }

        /// <summary>
        /// this method works only with registered and tesseract controls.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool TextBoxSelected(IntPtr handle)
        {
            try
            {               
                // Control.FromHandle matches only the control that owns this exact handle. The
                // other checks use FromChildHandle, which also accepts a handle belonging to a
                // child window of the control.
                return typeof(TextBox).IsInstanceOfType(Control.FromHandle(handle));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// this method works only with registered and tesseract controls.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool ComboBoxSelected(IntPtr handle)
        {
            try
            {
                // A handle that maps to no control gives null, and IsInstanceOfType(null) is
                // false.
                return typeof(ComboBox).IsInstanceOfType(Control.FromChildHandle(handle));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool TreeViewSelected(IntPtr handle)
        {
            try
            {
                return typeof(MultiColumnTreeView).IsInstanceOfType(Control.FromChildHandle(handle));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// this method works only with registered and tesseract controls.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool ImageListBoxSelected(IntPtr handle)
        {
            try
            {
                return typeof(ListBox).IsInstanceOfType(Control.FromChildHandle(handle));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// this methos works only with registered and tesseract controls.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool DateTimePickerBoxSelected(IntPtr handle)
        {
            try
            {
                Object comboBox = Control.FromChildHandle(handle);
                // If no control is found, comboBox is null and GetType throws; the catch turns
                // that into false.
                return typeof(DateTimePicker).IsInstanceOfType(comboBox) || typeof(DateTimePicker).IsAssignableFrom(comboBox.GetType());
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ContainsKey(string shortcutName)
        {
           return arrHotKeys.ContainsKey(shortcutName);
        }

        public static bool ContainsValue(Shortcut shortcut)
        {
            return arrHotKeys.ContainsValue(shortcut);
        }

        public static Shortcut GetShortcut(string shortcutName)
        {
            // Unknown names give Shortcut.None rather than throwing.
            if (arrHotKeys.ContainsKey(shortcutName))
            {
                return arrHotKeys[shortcutName];
            }
            return Shortcut.None;
        }

        /// <summary>
        /// A missing or null key makes the indexer throw, and the catch turns that into an empty
        /// string. The default function-key names always give an empty string here.
        /// </summary>
        public static string GetToolTip(string hotKey)
        {
            try
            {
                return arrHotKeysToolTips[hotKey];
            }
            catch
            {
                return string.Empty;
            }
        }

        static bool CheckValidityOfLetter(string hotkey)
        {
            // The regex only needs some letter in the text, and the length check then limits it to
            // exactly one character. Together they accept a single letter such as "B" and reject
            // "B1" or "1".
            Regex regex = new Regex("[a-zA-Z]");
            Match match = regex.Match(hotkey);
            if ((!match.Success) || (hotkey.Length != 1))
            {
                return false;
            }
            return true;
        }

        static bool CheckValidityofHotKeyName(string hotKeyName)
        {
           if (!arrConstHotkeyNames.Contains(hotKeyName))
           {
                return false;
           }
           return true;
        }

        static void FillArrConstHotkeyNames()
        {
            arrConstHotkeyNames.Add("Bookmarks");
            arrConstHotkeyNames.Add("QuickBookmark");
            arrConstHotkeyNames.Add("ImageToolkit");
            arrConstHotkeyNames.Add("LiveVideo");
            arrConstHotkeyNames.Add("PlayPause");
            arrConstHotkeyNames.Add("TearOff");
            arrConstHotkeyNames.Add("ToolMenu");
            arrConstHotkeyNames.Add("VideoExport");
            arrConstHotkeyNames.Add("QuickQuery");
            arrConstHotkeyNames.Add("Acknowledge");
            arrConstHotkeyNames.Add("Unacknowledge");
        }
       
        static public bool ContainsShortcut(Shortcut shortcut)
        {
            return arrHotKeys.ContainsValue(shortcut);
        }
       
        /// <summary>
        /// Reports whether a pressed key combination matches any registered shortcut. It returns
        /// the first match in name order.
        /// </summary>
        static public bool Contains(Keys key, out Shortcut shortcutPressed)
        {
            try
            {
                SortedDictionary<string, Shortcut>.Enumerator enumerator = arrHotKeys.GetEnumerator();
                shortcutPressed = Shortcut.None;
                while (enumerator.MoveNext())
                {
                    Shortcut sc = enumerator.Current.Value;
                    // Shortcut values are built from Keys values plus modifier flags, so the cast
                    // lets Ctrl+B as Keys equal Shortcut.CtrlB.
                    if ((Keys)sc == key)
                    {
                        shortcutPressed = sc;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                shortcutPressed = Shortcut.None;
                return false;
            }
        }

        public static Keys GetShortcutKeyForContextMenu(string shortcutName)
        {
            try
            {
                
                Shortcut hotkey= Syravex.Video.Modules.Infrastructure.Interface.Helpers.ShortCutHelper.GetShortcut(shortcutName);
                // An unknown name yields Shortcut.None, which converts to Keys.None (zero), so the
                // context menu shows no shortcut.
                return (Keys)( Convert.ToInt32(hotkey));
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, ex.Message);
                return Keys.None;
            }
        
          
        }

        
    }
}
