// Part of the SharpLibrary stand-in (see WinControls/ImageListEx.cs), written from 019's
// ExtendedToolBarStrip, which keeps one PopupMenu in the oXPBlue style and hands it out from
// Add(). A PopupMenu is a WinForms context menu whose Style picks its colours.
using System.Drawing;
using System.Windows.Forms;

namespace SharpLibrary.Menus
{
    /// <summary>
    /// Colour schemes of a <see cref="PopupMenu"/>.
    /// </summary>
    public enum PopupMenuStyle
    {
        /// <summary>The blue Windows XP scheme.</summary>
        oXPBlue,
    }

    /// <summary>
    /// A context menu drawn in one of the <see cref="PopupMenuStyle"/> schemes.
    /// </summary>
    public class PopupMenu : ContextMenuStrip
    {
        private PopupMenuStyle m_Style;

        /// <summary>
        /// Gets or sets the colour scheme.
        /// </summary>
        public PopupMenuStyle Style
        {
            get { return m_Style; }
            set
            {
                m_Style = value;
                Renderer = new ToolStripProfessionalRenderer(new XPBlueColors());
            }
        }

        /// <summary>
        /// The colours of <see cref="PopupMenuStyle.oXPBlue"/>.
        /// </summary>
        private sealed class XPBlueColors : ProfessionalColorTable
        {
            private static readonly Color s_Light = Color.FromArgb(227, 239, 255);
            private static readonly Color s_Dark = Color.FromArgb(123, 164, 224);
            private static readonly Color s_Border = Color.FromArgb(0, 45, 150);
            private static readonly Color s_Selected = Color.FromArgb(255, 238, 194);

            public override Color ToolStripDropDownBackground { get { return Color.FromArgb(246, 246, 246); } }
            public override Color ImageMarginGradientBegin { get { return s_Light; } }
            public override Color ImageMarginGradientMiddle { get { return Color.FromArgb(196, 218, 250); } }
            public override Color ImageMarginGradientEnd { get { return s_Dark; } }
            public override Color MenuBorder { get { return s_Border; } }
            public override Color MenuItemBorder { get { return s_Border; } }
            public override Color MenuItemSelected { get { return s_Selected; } }
            public override Color SeparatorDark { get { return s_Dark; } }
        }
    }
}
