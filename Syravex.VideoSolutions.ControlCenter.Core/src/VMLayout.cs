using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Presentation.WPF.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// This class represents the LayoutType used to configure the supported layouts.
    /// Width is always greater or equal than height
    /// ASSUMPTION: All layouts are symmetrical - all width = 1 X height = 1
    /// </summary>
    public class VMLayout
    {
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private LayoutType m_layoutType;
        private int m_width;
        private int m_height;
        //    List of ranks that occupies this layout - MonitorNum as calculated in VsNodeView.GetMonitorRank
        private ArrayList m_containedRanks = new ArrayList();

        /// <summary>
        /// Default constructor for the VMLayout class
        /// </summary>
        public VMLayout(LayoutType layoutType)
        {
            Initialize(layoutType);
        }

        /// <summary>
        /// Another constructor for the VMLayout class that tells the object to expose the monitor positions
        /// </summary>
        public VMLayout(LayoutType layoutType, int[,] ranks)
        {
            Initialize(layoutType);
            SetRank(ranks);
        }

        /// <summary>
        /// The string name of this layout
        /// </summary>
        public string LayoutName
        {
            // Used as the configured-layout dictionary key, so layouts with equal dimensions
            // collide; a 3 by 2 layout is named "3 x 2".
            get { return m_width + " x " + m_height; }
        }

        /// <summary>
        /// The native LayoutType object
        /// </summary>
        public LayoutType LayoutType
        {
            get { return m_layoutType; }
        }

        /// <summary>
        /// Number of tiles in the width of the layout
        /// </summary>
        public int Width
        {
            get { return m_width; }
        }

        /// <summary>
        /// Number of tiles in the height of the layout
        /// </summary>
        public int Height
        {
            get { return m_height; }
        }

        /// <summary>
        /// Total number of tiles in the layout
        /// </summary>
        public int NumberOfTiles
        {
            get { return m_width * m_height; }
        }

        /// <summary>
        /// Returns true if the layout holds the given rank (monitorNum as calculated in VsNodeView.GetMonitorRank)
        /// </summary>
        public bool HasRank(int rank)
        {
            return m_containedRanks.Contains(rank);
        }

        /// <summary>
        /// Internal method to obtain the rank information and store it
        /// </summary>
        public void SetRank(int[,] ranks)
        {
            // Ranks are appended without clearing, so calling SetRank twice stores each rank
            // twice; HasRank is unaffected.
            for (int y = 0; y < m_height; ++y)
            {
                for (int x = 0; x < m_width; ++x)
                {
                    // The ranks grid must be at least Width by Height, indexed [x, y], or this
                    // throws IndexOutOfRangeException.
                    m_containedRanks.Add(ranks[x, y]);
                }
            }
        }

        #region utility methods

        /// <summary>
        /// Internal method to initialize the layout based on a LayoutType object passed in
        /// </summary>
        private void Initialize(LayoutType layoutType)
        {
            m_layoutType = layoutType;
            TransformFromLayoutType();
        }

        /// <summary>
        /// Internal method to gather the number of tiles in width and height
        /// from the underlying LayoutType object
        /// </summary>
        private void TransformFromLayoutType()
        {
            string layoutString = m_layoutType.ToString();
            // The enum name is split on "By", so "FourByThree" gives width 4 and height 3.
            string[] tokens = layoutString.Split(new string[] {"By"}, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length != 2)
            {
                m_logger.Error("Problem tokenizing a LayoutType from the Virtual Matrix.  Token given: " + layoutString);
            }
            // A bad token count is only logged; with fewer than two tokens the indexing here then
            // throws.
            m_width = GetNumberFromWord(tokens[0]);
            m_height = GetNumberFromWord(tokens[1]);
        }

        ///<summary>
        /// Internal method to return the number represented by a given word.
        ///</summary>
        private int GetNumberFromWord(string word)
        {
            switch (word)
            {
                case "One":
                    return 1;
                case "Two":
                    return 2;
                case "Three":
                    return 3;
                case "Four":
                    return 4;
                case "Five":
                    return 5;
                case "Six":
                    return 6;
                case "Seven":
                    return 7;
                case "Eight":
                    return 8;
                case "Nine":
                    return 9;
                case "Ten":
                    return 10;
                case "Eleven":
                    return 11;
                case "Twelve":
                    return 12;
                case "Thirteen":
                    return 13;
                case "Fourteen":
                    return 14;
                case "Fifteen":
                    return 15;
                case "Sixteen":
                    return 16;
                default:
                    m_logger.Error("Problem tokenizing a LayoutType from the Virtual Matrix.  Word given: " + word);
                    // Unknown words give -1, so a negative width or height flows on into tile
                    // counts and rank loops.
                    return -1;
            }
        }
        
        #endregion
    }
}
