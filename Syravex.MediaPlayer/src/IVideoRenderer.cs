using System;
using System.Windows.Forms;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.Logging;
using Syravex.DirectShow;
using Syravex.MediaPlayer;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// A common video renderer interface
    /// </summary>
    public interface IVideoRenderer : IVideoPresenter, IDisposable
    {
		/// <summary>
		/// Gets the Direct Show filter of the video renderer.
		/// </summary>
		IBaseFilter Filter
		{
			// Exposes the DirectShow filter so the renderer can be joined to a filter graph.
			get;
		}
    }
}
