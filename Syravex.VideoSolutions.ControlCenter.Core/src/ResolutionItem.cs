/*
 * Pairs a resolution id with a description; ToString returns the description, so anything that
 * shows the item as text shows that.
 */
using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class ResolutionItem
    {
        private string resolutionDesc;
        private int resolutionID;

        /// <summary>
        /// Default state: id -1 and an empty description.
        /// </summary>
        public ResolutionItem()
        {
            resolutionDesc = "";
            resolutionID = -1;
        }

        public ResolutionItem(int id, String sDesc)
        {
            ResolutionID = id;
            ResolutionDesc = sDesc;
        }

        public string ResolutionDesc
        {
            set { resolutionDesc = value; }
            get { return resolutionDesc; }
        }

        public int ResolutionID
        {
            set { resolutionID = value; }
            get { return resolutionID; }
        }

        public override string ToString()
        {
            return ResolutionDesc;
        }
    }       
}
