/*
 * Declares the locked-overlay contract, which exposes a Graphics surface and an alpha byte, plus
 * delegates for frame capture, overlay drawing and media source creation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer
{
	public interface ILockedOverlayInfo : IDisposable
	{
		Graphics Graphics
		{
			get;
		}
		
		byte Alpha
		{
			get;
			set;			
		}

	}

	internal delegate Bitmap GetCurrentFrameAsBitmapDeleagte();

	public delegate void DrawOverlayDelegate(Graphics g, Bitmap b, DateTime t);

	public delegate IMediaSource CreateMediaSourceDelgate(MediaSourceCreationData[] msCreationData, object obj);
}
