using System;

namespace Syravex.VideoSolutions
{
    /// <summary>Checks of method arguments.</summary>
    public static class ArgCheck
    {
        /// <summary>Throws <see cref="ArgumentNullException"/> when the argument is null.</summary>
        public static void CheckNull(object argument, string name)
        {
            if (argument == null) throw new ArgumentNullException(name);
        }
    }
}
