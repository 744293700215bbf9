/*
 * Contract for a view that raises separate events for left and right clicks.
 */
using System;

namespace Syravex.Video.Modules.Recorded
{
    public interface IRecordedModeSelectorView
    {
        event EventHandler LeftClicked;
        event EventHandler RightClicked;
    }
}
