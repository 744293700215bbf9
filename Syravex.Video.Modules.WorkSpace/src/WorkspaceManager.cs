/*
 * Keeps a serializable list of per-view layout entries and finds them by view name with a linear
 * scan on every call. Only the first entry matching a name is read or changed. GetLastLayout
 * returns the matching layout or a default. SetLastLayout updates the match and turns it on, or
 * adds a new entry. SetMonitorState changes the flag only on an entry that already exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.WorkSpace
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class WorkSpaceManager
    {
        #region Members
        private List<LastLayout> m_LastLayouts = new List<LastLayout>();
        #endregion

        #region Properties - Publics

        public List<LastLayout> LastLayouts
        {
            get { return m_LastLayouts; }
            // The setter replaces the whole list, so entries given here, for example by
            // deserialization, may repeat a view name, and only the first of those counts.
            set { m_LastLayouts = value; }
        }

        #endregion

        public string GetLastLayout(string viewName)
        {
            foreach (LastLayout layout in m_LastLayouts)
            {
                if (layout.ViewName == viewName)
                {
                    return layout.Layout;
                }
            }
            // With no matching entry, including when the list is empty, the default layout "2x2"
            // is returned.
            return "2x2";
        }

        public void SetMonitorState(string viewName, bool state)
        {
            foreach (LastLayout layout in m_LastLayouts)
            {
                if (layout.ViewName == viewName)
                {
                    layout.On = state;
                    // An unknown view name is ignored and no entry is created.
                    return;
                }
            }
        }

        public void SetLastLayout(string viewName, string layoutName)
        {
            foreach (LastLayout layout in m_LastLayouts)
            {
                if (layout.ViewName == viewName)
                {
                    layout.Layout = layoutName;
                    layout.On = true;
                    return;
                }
            }

            // New views are added with the flag on, so later calls for this name find this entry.
            m_LastLayouts.Add(new LastLayout(layoutName, viewName, true));
        }

    }
}
