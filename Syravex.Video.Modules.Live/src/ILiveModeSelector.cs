/*
 * Contract for a control that raises separate left-click and right-click events.
 */
using System;

namespace Syravex.Video.Modules.Live
{
	public interface ILiveModeSelector
	{
		event EventHandler LeftClicked;
		event EventHandler RightClicked;
	}
}
