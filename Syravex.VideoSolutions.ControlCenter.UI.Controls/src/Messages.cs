using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>
    /// Message boxes of the control center: owned by the window of the control that shows them, so
    /// that they stay over it and give the focus back to it when closed.
    /// </summary>
    public static class NonFocusMsgBox
    {
        /// <summary>Shows <paramref name="text"/> with an OK button.</summary>
        public static DialogResult Show(Control owner, string text)
        {
            return Show(owner, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>Shows <paramref name="text"/> with <paramref name="icon"/> and an OK button.</summary>
        public static DialogResult Show(Control owner, string text, MessageBoxIcon icon)
        {
            return Show(owner, text, Application.ProductName, MessageBoxButtons.OK, icon);
        }

        /// <summary>Shows <paramref name="text"/> with <paramref name="icon"/> and <paramref name="buttons"/>.</summary>
        public static DialogResult Show(Control owner, string text, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return Show(owner, text, Application.ProductName, buttons, icon);
        }

        /// <summary>Shows <paramref name="text"/> under <paramref name="caption"/>; the button pressed.</summary>
        public static DialogResult Show(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Form form = owner == null ? null : owner.FindForm();
            return form != null && form.Visible
                ? MessageBox.Show(form, text, caption, buttons, icon)
                : MessageBox.Show(text, caption, buttons, icon);
        }
    }

    /// <summary>
    /// A message box that can be skipped: while <see cref="Skip"/> is set (unattended runs) it is
    /// not shown and answers with its first button; otherwise it is a <see cref="NonFocusMsgBox"/>.
    /// </summary>
    public static class SkippableMessageBox
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

        /// <summary>When true, messages are logged instead of shown.</summary>
        public static bool Skip { get; set; }

        /// <summary>Shows <paramref name="text"/> under <paramref name="caption"/>; the button pressed.</summary>
        public static DialogResult Show(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (Skip)
            {
                s_logger.Info(string.Format("Message skipped ({0}): {1}", caption, text));
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return DialogResult.OK;
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.YesNoCancel: return DialogResult.Yes;
                    case MessageBoxButtons.RetryCancel: return DialogResult.Retry;
                    case MessageBoxButtons.AbortRetryIgnore: return DialogResult.Abort;
                    default: return DialogResult.OK;
                }
            }
            return NonFocusMsgBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>Shows the wait cursor until disposed (optionally saying what is waited for, in the log).</summary>
    public sealed class HourGlassCursor : IDisposable
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private readonly Cursor m_previous;

        /// <summary>Shows the wait cursor.</summary>
        public HourGlassCursor() : this(null)
        {
        }

        /// <summary>Shows the wait cursor while <paramref name="what"/> is done.</summary>
        public HourGlassCursor(string what)
        {
            m_previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (!string.IsNullOrEmpty(what))
            {
                s_logger.Debug("Waiting: " + what);
            }
        }

        /// <summary>Gives the cursor back.</summary>
        public void Dispose()
        {
            Cursor.Current = m_previous ?? Cursors.Default;
        }
    }

    /// <summary>What a progress notice says: who shows it, whether it starts, its text.</summary>
    public class ProgressBarEventArgs : EventArgs
    {
        /// <summary>A notice from <paramref name="sender"/>.</summary>
        public ProgressBarEventArgs(object sender, bool start, string text)
        {
            Sender = sender;
            Start = start;
            Text = text;
        }

        /// <summary>Who shows the progress.</summary>
        public object Sender { get; private set; }
        /// <summary>True when the progress starts, false when it ends.</summary>
        public bool Start { get; private set; }
        /// <summary>What is waited for.</summary>
        public string Text { get; private set; }
    }

    /// <summary>The progress shown by the main window (its status bar listens to <see cref="ProgressBarEvent"/>).</summary>
    public static class ProgressBarStatus
    {
        /// <summary>Raised when a progress starts or ends.</summary>
        public static event EventHandler<ProgressBarEventArgs> ProgressBarEvent;

        /// <summary>Reports a progress.</summary>
        public static void OnProgressBarEvent(ProgressBarEventArgs e)
        {
            EventHandler<ProgressBarEventArgs> handler = ProgressBarEvent;
            if (handler != null)
            {
                handler(e.Sender, e);
            }
        }

        /// <summary>Ends the progress shown.</summary>
        public static void Stop()
        {
            OnProgressBarEvent(new ProgressBarEventArgs(null, false, string.Empty));
        }
    }

    /// <summary>How many of the views asked carried out a command.</summary>
    public enum ExecutedResults
    {
        /// <summary>None (or none was asked).</summary>
        None = 0,
        /// <summary>Some of them.</summary>
        Some = 1,
        /// <summary>All of them.</summary>
        All = 2,
    }

    /// <summary>Hands a command to the views (<see cref="ICommandExecuter"/>) around the control it comes from.</summary>
    public static class CommandExecuter
    {
        /// <summary>Offers <paramref name="command"/> to every executer among <paramref name="source"/> and its parents.</summary>
        public static ExecutedResults ExecuteCommand(Control source, string command)
        {
            return ExecuteCommand(source, command, null);
        }

        /// <summary>Offers <paramref name="command"/> with <paramref name="parameters"/> to every executer among <paramref name="source"/> and its parents.</summary>
        public static ExecutedResults ExecuteCommand(Control source, string command, object parameters)
        {
            int asked = 0, done = 0;
            for (Control current = source; current != null; current = current.Parent)
            {
                ICommandExecuter executer = current as ICommandExecuter;
                if (executer != null)
                {
                    asked++;
                    if (executer.Execute(command, parameters))
                    {
                        done++;
                    }
                }
            }
            return done == 0 ? ExecutedResults.None : done == asked ? ExecutedResults.All : ExecutedResults.Some;
        }
    }

    /// <summary>Whether a key is held down.</summary>
    public struct KeyStateInfo
    {
        /// <summary>The state of <paramref name="key"/>.</summary>
        public KeyStateInfo(Keys key, bool isPressed)
        {
            Key = key;
            IsPressed = isPressed;
        }

        /// <summary>The key.</summary>
        public Keys Key { get; private set; }
        /// <summary>True while it is held down.</summary>
        public bool IsPressed { get; private set; }
    }

    /// <summary>The state of the keyboard's modifier keys.</summary>
    public static class KeyboardInfo
    {
        /// <summary>Whether <paramref name="key"/> (Control, Shift or Alt, either side) is held down.</summary>
        public static KeyStateInfo GetKeyState(Keys key)
        {
            Keys modifier;
            switch (key)
            {
                case Keys.ControlKey: case Keys.LControlKey: case Keys.RControlKey: case Keys.Control: modifier = Keys.Control; break;
                case Keys.ShiftKey: case Keys.LShiftKey: case Keys.RShiftKey: case Keys.Shift: modifier = Keys.Shift; break;
                case Keys.Menu: case Keys.LMenu: case Keys.RMenu: case Keys.Alt: modifier = Keys.Alt; break;
                default: throw new ArgumentException("Only the state of the modifier keys is known.", "key");
            }
            return new KeyStateInfo(key, (Control.ModifierKeys & modifier) == modifier);
        }
    }
}
