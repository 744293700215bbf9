#region Imports

using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.WinForms;
using System.Drawing;

#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.WorkSpaces
{
	/// <summary>
	/// Window smart part info with additional form display settings.
	/// </summary>
    public class ExtendedWindowSmartPartInfo : WindowSmartPartInfo
    {
        /// <summary>
        /// The defaults give a sizable, fully opaque window with its inner border shown and no
        /// minimum size. This class only stores the settings and checks none of them.
        /// </summary>
        FormBorderStyle m_FormBorderStyle = FormBorderStyle.Sizable;
        bool m_ShowInnerBorder = true;
        /// <summary>
        /// Stored as a float. Form.Opacity is a double from 0.0 (transparent) to 1.0 (opaque), so
        /// 1.0f means no transparency. Values outside that range are not rejected here.
        /// </summary>
        float m_Opacity = 1.0f;
        /// <summary>
        /// Size.Empty is 0 x 0, which Windows Forms treats as no minimum size.
        /// </summary>
        Size m_MinimumSize = Size.Empty;
        /// <summary>
        /// Takes effect only when AutoSize is true. GrowOnly lets the window grow to fit its
        /// content but never shrink below its set size.
        /// </summary>
        AutoSizeMode m_AutoSizeMode = AutoSizeMode.GrowOnly;
        bool m_AutoSize = false;

        /// <summary>
        /// Gets or sets the accessibilty name.
        /// </summary>
        /// <value>The accessibilty name.</value>
        public string AccessibiltyName
        {
            get { return m_AccessibiltyName; }
            set { m_AccessibiltyName = value; }
        }

        /// <summary>
        /// Gets or sets the dock style.
        /// </summary>
        /// <value>The dock style.</value>
        public DockStyle DockStyle
        {
            get { return m_DockStyle; }
            set { m_DockStyle = value; }
        }

        /// <summary>
        /// Gets or sets the form start position.
        /// </summary>
        /// <value>The state of the form start position.</value>
        public FormStartPosition FormStartPosition
        {
            get { return m_FormStartPosition; }
            set { m_FormStartPosition = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [inactive form].
        /// </summary>
        /// <value><c>true</c> if [inactive form]; otherwise, <c>false</c>.</value>
        public bool InactiveForm
        {
            get { return m_InactiveForm; }
            set { m_InactiveForm = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show in taskbar].
        /// </summary>
        /// <value><c>true</c> if [show in taskbar]; otherwise, <c>false</c>.</value>
        public bool ShowInTaskbar
        {
            get { return m_ShowInTaskbar; }
            set { m_ShowInTaskbar = value; }
        }

        /// <summary>
        /// Gets or sets the parent form.
        /// </summary>
        /// <value>The parent form.</value>
        public Form ParentForm
        {
            get { return m_ParentForm; }
            set { m_ParentForm = value; }
        }

        /// <summary>
        /// Gets or sets the borderstyle of the window created by this SmartPartInfo.
        /// </summary>
        /// <value>The style of the form border.</value>
        public FormBorderStyle FormBorderStyle
        {
            get { return m_FormBorderStyle; }
            set { m_FormBorderStyle = value; }
        }

        /// <summary>
        /// Gets or sets the state of the form window.
        /// </summary>
        /// <value>The state of the form window.</value>
        public FormWindowState FormWindowState
        {
            get { return m_FormWindowState; }
            set { m_FormWindowState = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show inner border].
        /// </summary>
        /// <value><c>true</c> if [show inner border]; otherwise, <c>false</c>.</value>
        public bool ShowInnerBorder
        {
            get { return m_ShowInnerBorder; }
            set { m_ShowInnerBorder = value; }
        }

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        public float Opacity
        {
            get { return m_Opacity; }
            set { m_Opacity = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [top most].
        /// </summary>
        /// <value><c>true</c> if [top most]; otherwise, <c>false</c>.</value>
        public bool TopMost
        {
            get { return m_TopMost; }
            set { m_TopMost = value; }
        }

        /// <summary>
        /// Gets or sets the minimum size.
        /// </summary>
        /// <value>The minimum size.</value>
        public Size MinimumSize
        {
            get { return m_MinimumSize; }
            set { m_MinimumSize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto size].
        /// </summary>
        /// <value><c>true</c> if [auto size]; otherwise, <c>false</c>.</value>
        public bool AutoSize
        {
            get { return m_AutoSize; }
            set { m_AutoSize = value; }
        }

        /// <summary>
        /// Gets or sets the size of the auto size mode.
        /// </summary>
        /// <value>The size of the auto size mode.</value>
        public AutoSizeMode AutoSizeMode
        {
            get { return m_AutoSizeMode; }
            set { m_AutoSizeMode = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [hide from alt tab].
        /// </summary>
        /// <value><c>true</c> if [hide from alt tab]; otherwise, <c>false</c>.</value>
        public bool HideFromAltTab
        {
            get { return m_HideFromAltTab; }
            set { m_HideFromAltTab = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show inactive].
        /// </summary>
        /// <value><c>true</c> if [show inactive]; otherwise, <c>false</c>.</value>
        public bool ShowInactive
        {
            get { return m_ShowInactive; }
            set { m_ShowInactive = value; }
        }

        /// <summary>
        /// Fields without initialisers take their type defaults: FormStartPosition.Manual,
        /// DockStyle.None, FormWindowState.Normal, false for each flag, and null for the name and
        /// ParentForm.
        /// </summary>
        FormStartPosition m_FormStartPosition;
        string m_AccessibiltyName;
        DockStyle m_DockStyle;
        bool m_InactiveForm;
        bool m_ShowInTaskbar;
        Form m_ParentForm;
        FormWindowState m_FormWindowState;
        bool m_TopMost;
        bool m_HideFromAltTab;
        bool m_ShowInactive;
    }
}
