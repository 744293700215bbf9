// Stand-in for the Syncfusion control library's shared WinForms types (Syncfusion.Windows.Forms,
// .Grid, Syncfusion.Collections, .Tools.TreeView namespaces), written from the callers.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Colour scheme of a control.</summary>
    public enum VisualStyle
    {
        Default = 0,
        OfficeXP = 1,
        Office2003 = 2,
        Office2007 = 3,
        Metro = 4
    }

    /// <summary>Look of a ButtonAdv.</summary>
    public enum ButtonAppearance
    {
        Default = 0,
        Classic = 1,
        OfficeXP = 2,
        Office2003 = 3,
        Office2007 = 4,
        Metro = 5,
        Standard = 6
    }

    /// <summary>A Button with an Appearance: Classic and Standard draw the system button, the others flat.</summary>
    public class ButtonAdv : Button
    {
        private ButtonAppearance m_Appearance;

        /// <summary>Back colour of a combo edit part (kept).</summary>
        public Color ComboEditBackColor { get; set; }
        /// <summary>Draw with the system theme (kept).</summary>
        public bool UseVisualStyle { get; set; }
        /// <summary>Toggle button: a click keeps it pressed until the next click.</summary>
        public bool PushButton { get; set; }
        /// <summary>True while the button is pressed down.</summary>
        public bool IsMouseDown { get; set; }
        /// <summary>Pressed state of a push button.</summary>
        public bool IsPushed { get; private set; }

        /// <summary>Tracks the pressed state.</summary>
        protected override void OnMouseDown(MouseEventArgs e) { IsMouseDown = true; base.OnMouseDown(e); }
        /// <summary>Tracks the pressed state.</summary>
        protected override void OnMouseUp(MouseEventArgs e) { IsMouseDown = false; base.OnMouseUp(e); }

        /// <summary>Toggles a push button, then raises Click.</summary>
        protected override void OnClick(System.EventArgs e)
        {
            if (PushButton)
            {
                IsPushed = !IsPushed;
                FlatStyle = IsPushed ? FlatStyle.Flat : FlatStyle.Standard;
            }
            base.OnClick(e);
        }

        /// <summary>Look of the button.</summary>
        public ButtonAppearance Appearance
        {
            get { return m_Appearance; }
            set
            {
                m_Appearance = value;
                bool system = value == ButtonAppearance.Classic || value == ButtonAppearance.Standard || value == ButtonAppearance.Default;
                FlatStyle = system ? FlatStyle.Standard : FlatStyle.Flat;
                if (!system) FlatAppearance.BorderColor = SystemColors.ControlDark;
            }
        }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>Line style of grid lines.</summary>
    public enum GridBorderStyle
    {
        None = 0,
        Solid = 1,
        Dotted = 2,
        Dashed = 3
    }
}

namespace Syncfusion.Collections
{
    // The parts import this namespace without using a type from it.
    internal static class NamespaceAnchor { }
}

namespace Syncfusion.Windows.Forms.Tools.TreeView
{
    // The parts import this namespace without using a type from it.
    internal static class NamespaceAnchor { }
}
