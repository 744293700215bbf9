/*
 * Minimal MediaStream that passes its name and source to the base class and always reports a
 * buffer fullness of zero.
 */
using System;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer
{
    class BasicMediaStream : MediaStream
    {
        public BasicMediaStream(String name, MediaSource mediaSource)
            : base(name, mediaSource)
        { }

        internal override double CalcBufferFullness()
        {
            return 0;
        }
    }
}
