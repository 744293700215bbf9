/*
 * Tab view contract: click events, pressed or unpressed state, and click cancellation.
 */
using System;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Live
{
	public interface ILiveTabView
	{
		event EventHandler Click;
		event MouseEventHandler MouseUp;
		void Press();
		void UnPress();
		void CancelClick();
	}
}
