using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.VirtualMatrix.Services.Common
{
    /// <summary>A screen of the matrix: the video output that shows it and its layouts.</summary>
    [Serializable]
    public class Screen
    {
        /// <summary>The video output service showing the screen.</summary>
        public string VideoOutputServiceGUID;
        /// <summary>The layout shown at start.</summary>
        public LayoutType DefaultLayout;
        /// <summary>The layouts the screen can show.</summary>
        public List<SupportedLayout> SupportedLayouts = new List<SupportedLayout>();
        /// <summary>Whether it changed since it was saved.</summary>
        public bool Dirty;
    }
}
