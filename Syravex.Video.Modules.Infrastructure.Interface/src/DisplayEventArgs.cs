/*
 * Event data carrying a dictionary from displayable items to their extra display data.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class DisplayEventArgs : EventArgs
    {
        private Dictionary<IDisplayable, DisplaybleExtendedData> m_List;

        public Dictionary<IDisplayable, DisplaybleExtendedData> List
        {
            get { return m_List; }
            set { m_List = value; }
        }
        
        /// <summary>
        /// Keeps the caller's dictionary reference, so later changes the caller makes to it show
        /// through List.
        /// </summary>
        public DisplayEventArgs(Dictionary<IDisplayable, DisplaybleExtendedData> list)
        {
            m_List = list;
        }
    }
}
