/*
 * Defines a class with a default constructor and a private static lock object.
 */
using System;
using Syravex.Diagnostics;

using Syravex.Logging;

namespace Syravex.MediaPlayer.Utils
{
    class SimpleLogger
    {
        public SimpleLogger()
        {
        }

        private static readonly Object s_locker = new Object();

    }
}
