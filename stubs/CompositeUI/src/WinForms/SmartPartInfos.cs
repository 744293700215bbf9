// Stand-in for the Composite UI Application Block's Windows Forms parts, written from the callers in the parts.
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>How a <see cref="WindowWorkspace"/> shows a smart part in its window.</summary>
    public class WindowSmartPartInfo : SmartPartInfo
    {
        private bool m_ControlBox = true;
        private bool m_MaximizeBox = true;
        private bool m_MinimizeBox = true;

        /// <summary>Whether the window has a control box.</summary>
        public bool ControlBox
        {
            get { return m_ControlBox; }
            set { m_ControlBox = value; }
        }

        /// <summary>Whether the window has a maximize box.</summary>
        public bool MaximizeBox
        {
            get { return m_MaximizeBox; }
            set { m_MaximizeBox = value; }
        }

        /// <summary>Whether the window has a minimize box.</summary>
        public bool MinimizeBox
        {
            get { return m_MinimizeBox; }
            set { m_MinimizeBox = value; }
        }

        /// <summary>Whether the window is shown as a dialog.</summary>
        public bool Modal { get; set; }

        /// <summary>The window icon.</summary>
        public Icon Icon { get; set; }

        /// <summary>The window location; Point.Empty leaves it to Windows Forms.</summary>
        public Point Location { get; set; }

        /// <summary>The window width; 0 sizes the window to the smart part.</summary>
        public int Width { get; set; }

        /// <summary>The window height; 0 sizes the window to the smart part.</summary>
        public int Height { get; set; }
    }

    /// <summary>Which zone of a <see cref="ZoneWorkspace"/> shows a smart part.</summary>
    public class ZoneSmartPartInfo : SmartPartInfo
    {
        /// <summary>Creates information for the default zone.</summary>
        public ZoneSmartPartInfo()
        {
        }

        /// <summary>Creates information for the named zone.</summary>
        public ZoneSmartPartInfo(string zoneName)
        {
            ZoneName = zoneName;
        }

        /// <summary>The zone name; null means the default zone.</summary>
        public string ZoneName { get; set; }
    }

    /// <summary>Where a <see cref="TabWorkspace"/> puts a new tab.</summary>
    public enum TabPosition
    {
        /// <summary>First.</summary>
        Beginning,
        /// <summary>Last.</summary>
        End
    }

    /// <summary>How a <see cref="TabWorkspace"/> shows a smart part in its tab.</summary>
    public class TabSmartPartInfo : SmartPartInfo
    {
        private bool m_ActivateTab = true;
        private TabPosition m_Position = TabPosition.End;

        /// <summary>Whether showing selects the tab.</summary>
        public bool ActivateTab
        {
            get { return m_ActivateTab; }
            set { m_ActivateTab = value; }
        }

        /// <summary>Where the new tab goes.</summary>
        public TabPosition Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }
    }
}
