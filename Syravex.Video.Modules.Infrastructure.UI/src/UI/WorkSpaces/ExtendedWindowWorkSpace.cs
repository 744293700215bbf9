/*
 * Hosts each smart part control in its own top-level, skinned window, working as a Composite UI
 * workspace. GetOrCreateForm builds one WindowForm per control and records the pair in
 * windowDictionary. The workspace overrides look that form up to configure, show, hide or close
 * it, and ShowForm applies the window settings and picks modal or modeless display. WindowForm
 * paints a skin gradient, recolors its hosted controls when the skin changes, and reports
 * activation, closing and closed back through three events. The workspace turns these into smart
 * part activation, closing and removal, and the auto-dispose subclass also disposes each smart
 * part when its window is done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.ComponentModel;

namespace Syravex.Video.Modules.Infrastructure.UI.WorkSpaces
{
    public class ExtendedWindowWorkSpace : Workspace<Control, WindowSmartPartInfo> 
    {
        /// <summary>
        /// Top-level window that hosts exactly one smart part as Controls[0]; every handler that
        /// touches the hosted part first checks Controls.Count.
        /// </summary>
        private class WindowForm : Form
        {
            #region Fields

            /// <summary>
            /// Gradient sized to the client rectangle at creation time, so Init rebuilds it after
            /// every size change.
            /// </summary>
            private System.Drawing.Drawing2D.LinearGradientBrush m_BackGroundBrush;
            /// <summary>
            /// Color blend read from the skin; UpdateGraphicControls copies it onto the current
            /// brush.
            /// </summary>
            private System.Drawing.Drawing2D.ColorBlend m_Bland;

            private Color m_InnerBackGroundColor = Color.Empty;
            private Color m_ForeColor = Color.Empty;
            private Color m_ButtonForeColor = Color.Empty;
            #endregion Fields

            #region Events

            public event EventHandler<WorkspaceCancelEventArgs> WindowFormClosing;

            public event EventHandler<WorkspaceEventArgs> WindowFormClosed;

            public event EventHandler<WorkspaceEventArgs> WindowFormActivated;

            #endregion Events

            #region Constructors

            public WindowForm()
            {
                // User painting with double buffering and ResizeRedraw makes the gradient repaint
                // cleanly on every resize instead of being stretched.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);

                // The handler is removed in OnClosing; otherwise the singleton skin manager would
                // keep this form referenced and keep re-skinning it after it closes.
                SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

                // Init must run before InitSkin, because InitSkin calls UpdateGraphicControls,
                // which assigns the blend to m_BackGroundBrush.
                Init();
                // Loads the current skin colors so the form is painted correctly before any skin
                // change.
                InitSkin();

                this.SizeChanged += new EventHandler(WindowForm_SizeChanged);
                // Gives each control added later the skin's inner background color.
                this.ControlAdded += new ControlEventHandler(WindowForm_ControlAdded);
            }

            #endregion Constructors

            #region Properties

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;

                    return cp;

                }
            }

            #endregion Properties

            #region Methods

            #region Public Methods

            /// <summary>
            /// Shows the form without taking focus
            /// </summary>
            public void ShowInactive()
            {
                // Shows the window without activating it, then makes it topmost at its current
                // Left/Top with a 1000 by 1000 size, again without activation.
                ShowWindow(this.Handle, SW_SHOWNOACTIVATE);
                SetWindowPos(this.Handle.ToInt32(), HWND_TOPMOST, this.Left, this.Top, 1000, 1000, SWP_NOACTIVATE);

            }

            #endregion Public Methods

            #region Protected Methods

            protected override void OnActivated(EventArgs e)
            {
                // Reports the hosted smart part, not the form, so the workspace can match it
                // against its SmartParts.
                if (this.Controls.Count > 0)
                    WindowFormActivated(this, new WorkspaceEventArgs(this.Controls[0]));
                base.OnActivated(e);
            }

            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
                if (this.Controls.Count > 0)
                {
                    // Lets workspace listeners cancel the close; their Cancel value is copied back
                    // into the form's close arguments.
                    WorkspaceCancelEventArgs args = FireWindowFormClosing(this.Controls[0]);
                    e.Cancel = args.Cancel;
                    if (!args.Cancel)
                    {
                        // Stops listening to skin changes only when the close goes ahead; a
                        // cancelled close keeps the form reacting to later skin changes.
                        SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                        if (this.Controls.Count > 0)
                            this.Controls[0].Hide();
                    }
                }
                else
                {
                    // With no hosted part there is nobody to ask, so the close always proceeds and
                    // the skin subscription is dropped.
                    SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                }
                base.OnClosing(e);
            }

            protected override void OnClosed(EventArgs e)
            {
                // Only raised when a part is still hosted; OnClose removes the part before
                // closing, so a close started by the workspace does not report back here.
                if (WindowFormClosed != null && this.Controls.Count > 0)
                    WindowFormClosed(this, new WorkspaceEventArgs(this.Controls[0]));
                base.OnClosed(e);
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
                if (this.ClientRectangle.Width > 0)
                {
                    // Paints the gradient first, then a one-pixel black frame just outside the
                    // hosted control. A control at (15,15) sized 400x300 gets a frame rectangle of
                    // (14,14,402,302).
                    e.Graphics.FillRectangle(m_BackGroundBrush, this.ClientRectangle);
                    if (this.Controls.Count == 0) return;
                    System.Drawing.Rectangle r = Controls[0].Bounds;
                    ControlPaint.DrawBorder(e.Graphics, new System.Drawing.Rectangle(r.X - 1, r.Y - 1, r.Width + 2, r.Height + 2), Color.Black, ButtonBorderStyle.Solid);
                }

            }

            #endregion Protected Methods

            #region Private Methods



            private void Instance_SkinChanged(object sender, EventArgs e)
            {
                InitSkin();
            }

            private void WindowForm_ControlAdded(object sender, ControlEventArgs e)
            {
                // Controls added after construction would otherwise keep their own background
                // until the next skin change.
                e.Control.BackColor = m_InnerBackGroundColor;
            }

            private void WindowForm_SizeChanged(object sender, EventArgs e)
            {
                if (this.Width > 0)
                {
                    // Recreates the brush for the new client size, then reapplies the blend and
                    // colors to it.
                    Init();
                    UpdateGraphicControls();
                }
            }


            private void Init()
            {
                System.Drawing.Rectangle r = this.ClientRectangle;
                // A LinearGradientBrush cannot be built on an empty rectangle, so a zero-width or
                // zero-height client area keeps the previous brush.
                if (r.Width > 0)
                {
                    if (this.ClientRectangle.Height > 0)
                    {
                        // Both end colors are placeholders; the visible colors come from the
                        // InterpolationColors blend set in UpdateGraphicControls.
                        m_BackGroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle,
                        Color.Empty, Color.Empty, 45);
                    }
                }
            }

            private void InitSkin()
            {
                // All four values are read from the skin section shared by every window of this
                // workspace.
                m_Bland = SkinManager.Instance.GetColorBlend("ExtendedWindowWorkSpace", "BackgroundColor");
                m_InnerBackGroundColor = SkinManager.Instance.GetColor("ExtendedWindowWorkSpace", "InnerBackgroundColor");
                m_ForeColor = SkinManager.Instance.GetColor("ExtendedWindowWorkSpace", "FontColor");
                m_ButtonForeColor = SkinManager.Instance.GetColor("ExtendedWindowWorkSpace", "ButtonFontColor");

                UpdateGraphicControls();
                // Forces a repaint so the new gradient appears at once.
                this.Invalidate();
            }

            private void UpdateGraphicControls()
            {
                // Assigning the blend replaces the brush's two end colors with the skin's
                // multi-color gradient.
                m_BackGroundBrush.InterpolationColors = m_Bland;
                if (this.Controls.Count > 0)
                {
                    this.Controls[0].BackColor = m_InnerBackGroundColor;
                    // Walks the whole tree from the form down; the hosted control's ForeColor is
                    // set afterwards, and children without their own ForeColor inherit it.
                    UpdateGraphicControls(this);
                    this.Controls[0].ForeColor = m_ForeColor;

                }
            }

            private void UpdateGraphicControls(Control control)
            {

                // Only leaf buttons get the button text color; a button that contains child
                // controls is left as it is.
                if (control.Controls.Count == 0)
                {
                    if (control is Button)
                    {
                        control.ForeColor = m_ButtonForeColor;
                        return;
                    }
                }
                else
                {
                    // Recurses depth first, so a GroupBox's children are recolored before the
                    // GroupBox's own ForeColor is set.
                    foreach (Control c in control.Controls)
                    {
                        UpdateGraphicControls(c);
                        if (c is GroupBox)
                        {
                            c.ForeColor = m_ForeColor;
                        }

                    }
                }


            }

            /// <summary>
            /// Builds the cancel arguments even when nobody listens, so the caller always gets a
            /// non-null result with Cancel false by default.
            /// </summary>
            private WorkspaceCancelEventArgs FireWindowFormClosing(object smartPart)
            {
                WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
                if (WindowFormClosing != null)
                    WindowFormClosing(this, args);
                return args;
            }

            #endregion Private Methods

            #endregion Methods
        }

        #region Fields

        /// <summary>
        /// Maps each hosted smart part to its window, one form per control. Entries are added in
        /// GetOrCreateForm and removed on close, dispose, Clear or when the window closes.
        /// </summary>
        Dictionary<Control, Form> windowDictionary = new Dictionary<Control, Form>();

        /// <summary>
        /// Owner used when showing windows; it may be null, in which case ShowForm falls back to
        /// the part's ParentForm or to no owner.
        /// </summary>
        IWin32Window ownerForm;
        /// <summary>
        /// Result of the last ShowForm call: the dialog result for modal display, DialogResult.None
        /// for modeless.
        /// </summary>
        private DialogResult m_DialogResult;
        /// <summary>
        /// Set only while ShowHidden runs, so ShowForm configures a modeless window without calling
        /// Show.
        /// </summary>
        private bool m_DisableShow;

        private const int SW_SHOWNOACTIVATE = 4;
        private const int HWND_TOPMOST = -1;
        private const uint SWP_NOACTIVATE = 0x0010;

        private const int SW_MAXIMIZE = 3;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr window, int index, int value);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr window, int index);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        const int GWL_EXSTYLE = -20;
        const int WS_EX_TOOLWINDOW = 0x80;

        /// <summary>
        /// Cleared during OnActivate so that the form's Activated event does not call
        /// RaiseSmartPartActivated and SetActiveSmartPart while the workspace is itself activating
        /// the part.
        /// </summary>
        private bool fireActivatedFromForm = true;

        #endregion Fields

        #region Constructors

        public ExtendedWindowWorkSpace() : this(null)
        {
        }

        public ExtendedWindowWorkSpace(IWin32Window ownerForm)
            : base()
        {

            this.ownerForm = ownerForm;

        }

        #endregion Constructors

        #region Properties

        [Browsable(false)]
        public Microsoft.Practices.CompositeUI.Utility.ReadOnlyDictionary<Control, Form> Windows
        {
            // Wraps the live dictionary in a fresh read-only view on each call, so callers see
            // later changes but cannot modify it.
            get { return new Microsoft.Practices.CompositeUI.Utility.ReadOnlyDictionary<Control, Form>(windowDictionary); }
        }



        #endregion Properties

        #region Methods

        #region Public Methods

        public DialogResult ShowDialog(object smartPart, ISmartPartInfo smartPartInfo)
        {
            // Show ends in ShowForm, which blocks for a modal part and stores its dialog result. A
            // modeless part always yields DialogResult.None.
            this.Show(smartPart, smartPartInfo);
            return this.m_DialogResult;
        }

        public void HidFromAltTAb(Form form)
        {
            int initialStyle = GetWindowLong(form.Handle, GWL_EXSTYLE);
            // ORs the tool-window flag into the extended style, keeping the other bits; Windows
            // leaves tool windows out of the Alt+Tab list.
            SetWindowLong(form.Handle, GWL_EXSTYLE, initialStyle | WS_EX_TOOLWINDOW);
        }

        public void SetFormSize(Control ctrl, Size size)
        {
        }

        public void SetFormSize(Control ctrl, Control target)
        {
            // Parts that have no window are ignored. The target must have a Parent, whose Location
            // is added to the target's size.
            if (windowDictionary.ContainsKey(ctrl))
            {
                Form form = windowDictionary[ctrl];
                CalculateSize(target, form, target.Parent.Location);

            }

        }

        public void ShowHidden(object smartPart, ISmartPartInfo smartPartInfo)
        {

            try
            {
                // The flag suppresses only the modeless Show call; a modal part still opens its
                // dialog.
                m_DisableShow = true;
                this.Show(smartPart, smartPartInfo);
            }
            catch (Exception ex)
            {
                // Exceptions from showing are logged and not rethrown, and the finally block
                // resets the flag in every case.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
            finally
            {
                m_DisableShow = false;
            }



        }
        #endregion Public Methods

        #region Protected Methods

        protected Form GetOrCreateForm(Control control)
        {
            // At most one window per control: a part shown again reuses its existing form.
            if (windowDictionary.ContainsKey(control))
            {
                return windowDictionary[control];
            }

            WindowForm form = new WindowForm();
            // KeyPreview lets the form see keys before the focused control, so global hotkeys work
            // anywhere inside the window.
            form.KeyPreview = true;
            form.KeyDown += new KeyEventHandler(form_KeyDown);
            form.SizeChanged += new EventHandler(form_SizeChanged);
            // The 15-pixel padding on each side is the 30 extra pixels added in CalculateSize and
            // ShowForm.
            form.Padding = new Padding(15, 15, 15, 15);

            control.SizeChanged += new EventHandler(control_SizeChanged);

            windowDictionary.Add(control, form);
            // The size is computed before the control is added, from the control's own size plus
            // the form's current border and the padding.
            CalculateSize(control, form);
            // Adding the control raises ControlAdded, which gives it the skin's inner background
            // color.
            form.Controls.Add(control);
            control.Disposed += new EventHandler(ControlDisposed);
            WireUpForm(form);

            return form;
        }

        void form_KeyDown(object sender, KeyEventArgs e)
        {
            // The form marks the key handled only when the helper reports it used it as a hotkey.
            e.Handled = ReviewHelper.Instance.HandleHotKey(e);

        }

        void form_SizeChanged(object sender, EventArgs e)
        {
        }

        void control_SizeChanged(object sender, EventArgs e)
        {
        }

        protected void SetWindowProperties(Form form, WindowSmartPartInfo info)
        {
            form.Text = info.Title;
            form.ControlBox = info.ControlBox;
            form.MaximizeBox = info.MaximizeBox;
            form.MinimizeBox = info.MinimizeBox;
            form.Icon = info.Icon;

            // Point.Empty, (0,0), means no location was given, so a window can never be placed
            // explicitly at the origin this way.
            if (info.Location != Point.Empty)
            {
                form.Location = info.Location;
            }
        }

        protected void SetWindowLocation(Form form, WindowSmartPartInfo info)
        {

            if (info.Location != Point.Empty)
            {
                form.Location = info.Location;
            }
        }

        #endregion Protected Methods

        #region Private Methods

        void ControlDisposed(object sender, EventArgs e)
        {
            Control ctrl = (sender as Control);
            // Reacts only to parts this workspace still manages; OnClose unsubscribes first, so
            // parts closed through the workspace do not come back here.
            if (ctrl != null && this.SmartParts.Contains(sender))
            {
                CloseInternal(ctrl);
                // CloseInternal may already have removed the entry, so the lookup is guarded.
                if (windowDictionary.ContainsKey(ctrl))
                {
                    windowDictionary[ctrl].Close();
                    windowDictionary.Remove(ctrl);
                }
            }
        }

        public void Clear(Control control)
        {
            // Forgets the part in both collections without closing its window or removing the
            // Disposed handler.
            windowDictionary.Remove(control);
            InnerSmartParts.Remove(control);
        }

        void WireUpForm(WindowForm form)
        {
            // Each handler is a workspace method with the same name as the form event it handles.
            form.WindowFormClosing += new EventHandler<WorkspaceCancelEventArgs>(WindowFormClosing);
            form.WindowFormClosed += new EventHandler<WorkspaceEventArgs>(WindowFormClosed);
            form.WindowFormActivated += new EventHandler<WorkspaceEventArgs>(WindowFormActivated);
        }

        void WindowFormActivated(object sender, WorkspaceEventArgs e)
        {
            // Fire smart part activations up to container workspace, set active workspace
            if (fireActivatedFromForm)
            {
                RaiseSmartPartActivated(e.SmartPart);
                SetActiveSmartPart(e.SmartPart);
            }
        }

        void WindowFormClosed(object sender, WorkspaceEventArgs e)
        {
            // A window closed by the user removes its part from the dictionary and from the
            // workspace's smart parts.
            RemoveEntry((Control)e.SmartPart);
            InnerSmartParts.Remove((Control)e.SmartPart);

        }

        void WindowFormClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // Pass closing events from container window on to container workspaces
            RaiseSmartPartClosing(e);

        }

        private void CalculateSize(Control smartPart, Form form)
        {
            // Border size is the form's outer size minus its client size. A 400x300 part in a form
            // of 416x339 with a 400x300 client area gives 400+30+16 by 300+16+30, which is
            // 446x369.
            form.Size = new Size(
                smartPart.Size.Width + 30 + (form.Size.Width - form.ClientRectangle.Width), smartPart.Size.Height + (form.Size.Height - form.ClientRectangle.Height) + 30);
        }

        private void CalculateSize(Control smartPart, Form form, Point startpoint)
        {
            // Adds the start point to the part's size, so a 200x100 target whose parent sits at
            // (10,20) yields 210x120 before border and padding are added.
            int width = startpoint.X + smartPart.Width;
            int height = startpoint.Y + smartPart.Height;
            form.Size = new Size(
                width + 30 + (form.Size.Width - form.ClientRectangle.Width), height + (form.Size.Height - form.ClientRectangle.Height) + 30);
        }

        void RemoveEntry(Control spcontrol)
        {
            windowDictionary.Remove(spcontrol);
        }

        void ShowForm(Form form, WindowSmartPartInfo smartPartInfo)
        {
            // Base settings first; the extended settings below may override the border style and
            // location.
            SetWindowProperties(form, smartPartInfo);

            ExtendedWindowSmartPartInfo info = smartPartInfo as ExtendedWindowSmartPartInfo;
            if (info != null)
            {
                // The border style is set before the sizes below are computed, so the border
                // difference matches the final border.
                form.FormBorderStyle = info.FormBorderStyle;
                form.WindowState = info.FormWindowState;
                form.TopMost = info.TopMost;
                form.StartPosition = info.FormStartPosition;
                form.Name = info.AccessibiltyName;
                form.AccessibleName = info.AccessibiltyName;

                if (info.ShowInnerBorder)
                {
                    // Part size plus the 30 pixels of padding plus the current border.
                    int north = form.Controls[0].Width + 30 + (form.Size.Width - form.ClientRectangle.Width);
                    int south = form.Controls[0].Height + 30 + (form.Size.Height - form.ClientRectangle.Height);
                    form.Size = new Size(north, south);
                    // If the form did not take the requested size, the whole form is scaled by 1
                    // minus the relative shortfall. For example, north 446 and a resulting width
                    // of 430 give a horizontal factor of 1 - 16/430, about 0.963.
                    if (form.Size.Width != north || form.Size.Height != south)
                    {
                        SizeF _scale = new SizeF((1 - (float)(north - form.Width) / (float)form.Width), (1 - (float)(south - form.Height) / form.Height));
                        form.Scale(_scale);
                    }
                }
                else
                {
                    // Without the inner border the padding is removed, so the window's client area
                    // matches the control exactly.
                    form.Padding = new Padding(0);
                    int north1 = form.Controls[0].Width + (form.Size.Width - form.ClientRectangle.Width);
                    int south1 = form.Controls[0].Height + (form.Size.Height - form.ClientRectangle.Height);
                    form.Size = new Size(north1, south1);
                }

                // Dock is applied after sizing, so sizing uses the control's undocked size.
                form.Controls[0].Dock = info.DockStyle;
                form.MinimumSize = info.MinimumSize;
                form.AutoSize = info.AutoSize;
                form.AutoSizeMode = info.AutoSizeMode;
                form.ShowInTaskbar = info.ShowInTaskbar;
                form.MinimumSize = info.MinimumSize;
                form.Opacity = info.Opacity;

            }


            // Modal windows get their location before ShowDialog because ShowDialog blocks until
            // the dialog closes.
            if (smartPartInfo.Modal == true)
            {
                SetWindowLocation(form, smartPartInfo);
                m_DialogResult = form.ShowDialog(ownerForm);

            }
            else
            {


                // Owner order: the workspace's owner first, then the extended info's ParentForm,
                // otherwise no owner.
                if (ownerForm != null)
                {
                    if (!m_DisableShow)
                        form.Show(ownerForm);
                }

                else if (info != null && info.ParentForm != null)
                {
                    if (!m_DisableShow)
                        form.Show(info.ParentForm);
                }
                else
                {
                    if (!m_DisableShow)
                        form.Show();
                }


                // Only a manual start position uses the location from the info; with the other
                // positions Windows places the window.
                if (form.StartPosition == FormStartPosition.Manual)
                {
                    SetWindowLocation(form, smartPartInfo);
                }

                // Runs even when m_DisableShow suppressed the Show call.
                form.BringToFront();
                form.Activate();
                this.m_DialogResult = DialogResult.None;

            }

        }

        protected override void OnActivate(Control smartPart)
        {
            try
            {
                fireActivatedFromForm = false;
                // The indexer throws KeyNotFoundException for a part that was never shown in this
                // workspace.
                Form form = windowDictionary[smartPart];
                form.BringToFront();
                form.Show();
            }
            finally
            {
                // Restored in finally so that a failed lookup does not leave form activations
                // ignored.
                fireActivatedFromForm = true;
            }

        }

        protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            // Updates only the title, boxes, icon, location and border style of a live window;
            // size, modality and owner are applied only by ShowForm.
            Form form = windowDictionary[smartPart];
            SetWindowProperties(form, smartPartInfo);
            SetWindowLocation(form, smartPartInfo);

            ExtendedWindowSmartPartInfo info = smartPartInfo as ExtendedWindowSmartPartInfo;
            // The border style applies to the part's own window.
            if (info != null)
            {

                form.FormBorderStyle = info.FormBorderStyle;

            }
        }

        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {

            // The part is made visible before its window is shown, so the form lays out a visible
            // control.
            Form form = GetOrCreateForm(smartPart);
            smartPart.Show();

            ShowForm(form, smartPartInfo);
            if (smartPartInfo is ExtendedWindowSmartPartInfo)
            {
                // The border style is applied once more after the window is shown.
                form.FormBorderStyle = ((ExtendedWindowSmartPartInfo)smartPartInfo).FormBorderStyle;
            }

        }

        protected override void OnHide(Control smartPart)
        {

            // Hides the window but keeps the form and its dictionary entry, so a later Show or
            // Activate reuses it.
            Form form = windowDictionary[smartPart];
            form.Hide();

        }

        protected override void OnClose(Control smartPart)
        {
            if (windowDictionary.ContainsKey(smartPart))
            {

                Form form = windowDictionary[smartPart];

                // Unhooked first so that later disposal of the part does not close it a second
                // time through ControlDisposed.
                smartPart.Disposed -= new System.EventHandler(this.ControlDisposed);
                // The part is taken out before Close, because closing a modeless form disposes it
                // with its child controls and the part must survive.
                form.Controls.Remove(smartPart);
                form.Close();
                windowDictionary.Remove(smartPart);

            }
        }
        #endregion Private Methods

        #endregion Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
    }

    public class ExtendedWindowWorkSpaceAutoDispose : ExtendedWindowWorkSpace
    {
        #region Constructors

        public ExtendedWindowWorkSpaceAutoDispose()
            : base()
        {


        }

        public ExtendedWindowWorkSpaceAutoDispose(IWin32Window ownerForm)
            : base(ownerForm)
        {


        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Shows the smart part in its window and disposes it when the window closes (a closed
        /// modal window is only hidden), which also takes it out of its WorkItem. A modal window's
        /// smart part is disposed once its dialog returned: under Mono a button's DialogResult
        /// closes the window before the button's own click handlers run.
        /// </summary>
        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            // The base OnShow blocks in ShowDialog for a modal part, so disposal happens only
            // after the dialog has returned.
            if (smartPartInfo.Modal)
            {
                base.OnShow(smartPart, smartPartInfo);
                smartPart.Dispose();
                return;
            }
            // The handler is attached before the base shows the window. GetOrCreateForm registers
            // the form, so the base OnShow then finds and reuses this same form.
            GetOrCreateForm(smartPart).FormClosed += delegate { smartPart.Dispose(); };
            base.OnShow(smartPart, smartPartInfo);
        }

        #endregion Protected Methods
    }
}
