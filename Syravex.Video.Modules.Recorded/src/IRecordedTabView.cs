/*
 * Contract for a tab-like view that can be pressed, unpressed or have a click cancelled, and that
 * raises click and mouse-up events.
 */
using System;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Recorded
{
    public interface IRecordedTabView
    {
        void Press();
        void UnPress();
        void CancelClick();
        event EventHandler Click;
        event MouseEventHandler MouseUp;
    }
}
