/*
 * Declares the callbacks an IMediaStream raises when it enters and leaves a gap.
 */
using System;
using System.Timers;

namespace Syravex.MediaPlayer
{
	public delegate void GapEnteredDelegate(IMediaStream sender, DateTime afterGapPos);
	public delegate void GapLeftDelegate(IMediaStream sender);
}
