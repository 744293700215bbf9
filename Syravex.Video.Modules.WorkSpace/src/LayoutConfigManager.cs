/*
 * Holds the list of workspace layouts for XML serialization through a pre-generated serializer
 * assembly, and finds a layout by its name.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.WorkSpace
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class LayoutConfigManager
    {
        List<WorkSpaceConfig> m_Layouts;

        public List<WorkSpaceConfig> Layouts
        {
            get 
            {
                return m_Layouts; 
            }
            set 
            { 
                m_Layouts = value; 
            }
        }
        /// <summary>
        /// Matches names ignoring case and surrounding whitespace, and returns the first match or
        /// null; for example " Grid " matches "grid". A null list, null argument or null stored
        /// name throws.
        /// </summary>
        public WorkSpaceConfig GetLayoutByName(string layoutName)
        {
            foreach (WorkSpaceConfig layout in m_Layouts)
            {
                if (layout.LayoutName.ToLower().Trim() == layoutName.ToLower().Trim())
                {
                    return layout;
                }
            }

            return null;
        }
    }
}
