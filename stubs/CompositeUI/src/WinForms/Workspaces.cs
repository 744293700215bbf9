// Stand-in for the Composite UI Application Block's Windows Forms workspaces, written from the callers in the parts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Shows its smart parts stacked, each filling it; the active one is on top.</summary>
    public class DeckWorkspace : ScrollableControl, IComposableWorkspace<Control, SmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, SmartPartInfo> m_Composer;

        /// <summary>Creates the workspace.</summary>
        public DeckWorkspace()
        {
            // Designers set BackColor = Transparent on it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_Composer = new WorkspaceComposer<Control, SmartPartInfo>(this);
        }

        /// <summary>The WorkItem the workspace is built into.</summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_Composer.WorkItem = value; }
        }

        /// <summary>Puts the smart part on top.</summary>
        protected virtual void OnActivate(Control smartPart)
        {
            smartPart.BringToFront();
            smartPart.Show();
        }

        /// <summary>Nothing to apply for a deck.</summary>
        protected virtual void OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo)
        {
        }

        /// <summary>Adds the smart part, filling the deck.</summary>
        protected virtual void OnShow(Control smartPart, SmartPartInfo smartPartInfo)
        {
            smartPart.Dock = DockStyle.Fill;
            Controls.Add(smartPart);
            smartPart.Disposed += SmartPartDisposed;
        }

        /// <summary>Hides the smart part and activates the next one on top.</summary>
        protected virtual void OnHide(Control smartPart)
        {
            smartPart.Hide();
            ActivateTopmost(smartPart);
        }

        /// <summary>Removes the smart part and activates the next one on top.</summary>
        protected virtual void OnClose(Control smartPart)
        {
            smartPart.Disposed -= SmartPartDisposed;
            Controls.Remove(smartPart);
            ActivateTopmost(smartPart);
        }

        private void ActivateTopmost(Control leaving)
        {
            foreach (Control c in Controls)
                if (c != leaving && c.Visible && m_Composer.SmartParts.Contains(c))
                {
                    m_Composer.Activate(c);
                    return;
                }
        }

        private void SmartPartDisposed(object sender, EventArgs e)
        {
            m_Composer.ForceClose((Control)sender);
        }

        /// <summary>Raises SmartPartActivated.</summary>
        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null)
                SmartPartActivated(this, e);
        }

        /// <summary>Raises SmartPartClosing.</summary>
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
                SmartPartClosing(this, e);
        }

        void IComposableWorkspace<Control, SmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnApplySmartPartInfo(Control smartPart, SmartPartInfo info) { OnApplySmartPartInfo(smartPart, info); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnShow(Control smartPart, SmartPartInfo info) { OnShow(smartPart, info); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
        void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
        SmartPartInfo IComposableWorkspace<Control, SmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return SmartPartInfo.ConvertTo<SmartPartInfo>(source); }

        /// <inheritdoc/>
        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        /// <inheritdoc/>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        /// <inheritdoc/>
        [Browsable(false)]
        public ReadOnlyCollection<object> SmartParts { get { return m_Composer.SmartParts; } }
        /// <inheritdoc/>
        [Browsable(false)]
        public object ActiveSmartPart { get { return m_Composer.ActiveSmartPart; } }
        /// <inheritdoc/>
        public void Show(object smartPart) { m_Composer.Show(smartPart); }
        /// <inheritdoc/>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.Show(smartPart, smartPartInfo); }
        /// <inheritdoc/>
        public void Hide(object smartPart) { m_Composer.Hide(smartPart); }
        /// <inheritdoc/>
        public void Close(object smartPart) { m_Composer.Close(smartPart); }
        /// <inheritdoc/>
        public void Activate(object smartPart) { m_Composer.Activate(smartPart); }
        /// <inheritdoc/>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
    }

    /// <summary>
    /// Shows each smart part in a named zone (a child control named with <see cref="SetZoneName"/>);
    /// a smart part without a zone name goes to the first zone.
    /// </summary>
    public class ZoneWorkspace : Panel, IComposableWorkspace<Control, ZoneSmartPartInfo>, ISupportInitialize
    {
        private readonly WorkspaceComposer<Control, ZoneSmartPartInfo> m_Composer;
        private readonly List<KeyValuePair<string, Control>> m_Zones = new List<KeyValuePair<string, Control>>();

        /// <summary>Creates the workspace.</summary>
        public ZoneWorkspace()
        {
            m_Composer = new WorkspaceComposer<Control, ZoneSmartPartInfo>(this);
        }

        /// <summary>The WorkItem the workspace is built into.</summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_Composer.WorkItem = value; }
        }

        /// <summary>Names a control of the workspace as a zone.</summary>
        public void SetZoneName(Control zone, string zoneName)
        {
            m_Zones.RemoveAll(z => z.Key == zoneName || z.Value == zone);
            m_Zones.Add(new KeyValuePair<string, Control>(zoneName, zone));
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private Control Zone(string zoneName)
        {
            if (zoneName == null)
                return m_Zones.Count > 0 ? m_Zones[0].Value : this;
            foreach (KeyValuePair<string, Control> z in m_Zones)
                if (z.Key == zoneName)
                    return z.Value;
            throw new ArgumentException("The workspace has no zone " + zoneName + ".", "zoneName");
        }

        /// <summary>Brings the smart part to the front of its zone.</summary>
        protected virtual void OnActivate(Control smartPart)
        {
            smartPart.BringToFront();
            smartPart.Show();
        }

        /// <summary>Moves the smart part to the zone the information names; the smart part keeps its own size and dock.</summary>
        protected virtual void OnApplySmartPartInfo(Control smartPart, ZoneSmartPartInfo smartPartInfo)
        {
            Control zone = Zone(smartPartInfo.ZoneName);
            if (smartPart.Parent != zone)
                zone.Controls.Add(smartPart);
        }

        /// <summary>Adds the smart part to its zone.</summary>
        protected virtual void OnShow(Control smartPart, ZoneSmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo(smartPart, smartPartInfo);
            smartPart.Disposed += SmartPartDisposed;
        }

        /// <summary>Hides the smart part.</summary>
        protected virtual void OnHide(Control smartPart)
        {
            smartPart.Hide();
        }

        /// <summary>Removes the smart part from its zone.</summary>
        protected virtual void OnClose(Control smartPart)
        {
            smartPart.Disposed -= SmartPartDisposed;
            if (smartPart.Parent != null)
                smartPart.Parent.Controls.Remove(smartPart);
        }

        private void SmartPartDisposed(object sender, EventArgs e)
        {
            m_Composer.ForceClose((Control)sender);
        }

        /// <summary>Raises SmartPartActivated.</summary>
        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null)
                SmartPartActivated(this, e);
        }

        /// <summary>Raises SmartPartClosing.</summary>
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
                SmartPartClosing(this, e);
        }

        void IComposableWorkspace<Control, ZoneSmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, ZoneSmartPartInfo info) { OnApplySmartPartInfo(smartPart, info); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.OnShow(Control smartPart, ZoneSmartPartInfo info) { OnShow(smartPart, info); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
        void IComposableWorkspace<Control, ZoneSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
        ZoneSmartPartInfo IComposableWorkspace<Control, ZoneSmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return SmartPartInfo.ConvertTo<ZoneSmartPartInfo>(source); }

        /// <inheritdoc/>
        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        /// <inheritdoc/>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        /// <inheritdoc/>
        [Browsable(false)]
        public ReadOnlyCollection<object> SmartParts { get { return m_Composer.SmartParts; } }
        /// <inheritdoc/>
        [Browsable(false)]
        public object ActiveSmartPart { get { return m_Composer.ActiveSmartPart; } }
        /// <inheritdoc/>
        public void Show(object smartPart) { m_Composer.Show(smartPart); }
        /// <inheritdoc/>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.Show(smartPart, smartPartInfo); }
        /// <inheritdoc/>
        public void Hide(object smartPart) { m_Composer.Hide(smartPart); }
        /// <inheritdoc/>
        public void Close(object smartPart) { m_Composer.Close(smartPart); }
        /// <inheritdoc/>
        public void Activate(object smartPart) { m_Composer.Activate(smartPart); }
        /// <inheritdoc/>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
    }

    /// <summary>Shows each smart part on its own tab; selecting a tab activates its smart part.</summary>
    public class TabWorkspace : TabControl, IComposableWorkspace<Control, TabSmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, TabSmartPartInfo> m_Composer;
        private readonly Dictionary<Control, TabPage> m_Pages = new Dictionary<Control, TabPage>();
        private bool m_Selecting;

        /// <summary>Creates the workspace.</summary>
        public TabWorkspace()
        {
            m_Composer = new WorkspaceComposer<Control, TabSmartPartInfo>(this);
        }

        /// <summary>The WorkItem the workspace is built into.</summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_Composer.WorkItem = value; }
        }

        /// <summary>Selects the smart part's tab.</summary>
        protected virtual void OnActivate(Control smartPart)
        {
            TabPage page = m_Pages[smartPart];
            m_Selecting = true;
            try
            {
                if (!TabPages.Contains(page))
                    TabPages.Add(page);
                SelectedTab = page;
                smartPart.Show();
            }
            finally
            {
                m_Selecting = false;
            }
        }

        /// <summary>Sets the tab text.</summary>
        protected virtual void OnApplySmartPartInfo(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            m_Pages[smartPart].Text = smartPartInfo.Title;
        }

        /// <summary>Adds a tab holding the smart part.</summary>
        protected virtual void OnShow(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            TabPage page = new TabPage(smartPartInfo.Title ?? String.Empty);
            smartPart.Dock = DockStyle.Fill;
            page.Controls.Add(smartPart);
            m_Pages[smartPart] = page;
            m_Selecting = true;
            try
            {
                if (smartPartInfo.Position == TabPosition.Beginning)
                    TabPages.Insert(0, page);
                else
                    TabPages.Add(page);
            }
            finally
            {
                m_Selecting = false;
            }
            smartPart.Disposed += SmartPartDisposed;
        }

        /// <summary>Takes the smart part's tab away.</summary>
        protected virtual void OnHide(Control smartPart)
        {
            m_Selecting = true;
            try
            {
                TabPages.Remove(m_Pages[smartPart]);
            }
            finally
            {
                m_Selecting = false;
            }
        }

        /// <summary>Removes the smart part's tab.</summary>
        protected virtual void OnClose(Control smartPart)
        {
            smartPart.Disposed -= SmartPartDisposed;
            TabPage page = m_Pages[smartPart];
            m_Pages.Remove(smartPart);
            page.Controls.Remove(smartPart);
            m_Selecting = true;
            try
            {
                TabPages.Remove(page);
            }
            finally
            {
                m_Selecting = false;
            }
            page.Dispose();
        }

        /// <summary>Activates the smart part of the tab the user selects.</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (m_Selecting || SelectedTab == null)
                return;
            foreach (KeyValuePair<Control, TabPage> pair in m_Pages)
                if (pair.Value == SelectedTab)
                {
                    m_Composer.Activate(pair.Key);
                    return;
                }
        }

        private void SmartPartDisposed(object sender, EventArgs e)
        {
            m_Composer.ForceClose((Control)sender);
        }

        /// <summary>Raises SmartPartActivated.</summary>
        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null)
                SmartPartActivated(this, e);
        }

        /// <summary>Raises SmartPartClosing.</summary>
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
                SmartPartClosing(this, e);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, TabSmartPartInfo info) { OnApplySmartPartInfo(smartPart, info); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.OnShow(Control smartPart, TabSmartPartInfo info) { OnShow(smartPart, info); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
        void IComposableWorkspace<Control, TabSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
        TabSmartPartInfo IComposableWorkspace<Control, TabSmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return SmartPartInfo.ConvertTo<TabSmartPartInfo>(source); }

        /// <inheritdoc/>
        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        /// <inheritdoc/>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        /// <inheritdoc/>
        [Browsable(false)]
        public ReadOnlyCollection<object> SmartParts { get { return m_Composer.SmartParts; } }
        /// <inheritdoc/>
        [Browsable(false)]
        public object ActiveSmartPart { get { return m_Composer.ActiveSmartPart; } }
        /// <inheritdoc/>
        public void Show(object smartPart) { m_Composer.Show(smartPart); }
        /// <inheritdoc/>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.Show(smartPart, smartPartInfo); }
        /// <inheritdoc/>
        public void Hide(object smartPart) { m_Composer.Hide(smartPart); }
        /// <inheritdoc/>
        public void Close(object smartPart) { m_Composer.Close(smartPart); }
        /// <inheritdoc/>
        public void Activate(object smartPart) { m_Composer.Activate(smartPart); }
        /// <inheritdoc/>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { m_Composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
    }

    /// <summary>
    /// Shows each smart part in its own window (a dialog when the information says Modal); closing
    /// the window asks the SmartPartClosing handlers first.
    /// </summary>
    public class WindowWorkspace : Workspace<Control, WindowSmartPartInfo>
    {
        private readonly Dictionary<Control, Form> m_Windows = new Dictionary<Control, Form>();
        private readonly IWin32Window m_Owner;

        /// <summary>Creates the workspace with unowned windows.</summary>
        public WindowWorkspace()
            : this(null)
        {
        }

        /// <summary>Creates the workspace with windows owned by the owner.</summary>
        public WindowWorkspace(IWin32Window owner)
        {
            m_Owner = owner;
        }

        /// <summary>Activates the smart part's window.</summary>
        protected override void OnActivate(Control smartPart)
        {
            Form form = m_Windows[smartPart];
            form.Show();
            form.Activate();
        }

        /// <summary>Applies the window settings.</summary>
        protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Apply(m_Windows[smartPart], smartPartInfo);
        }

        /// <summary>Creates the smart part's window and shows it (as a dialog when modal).</summary>
        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Form form = new Form();
            form.ClientSize = smartPart.Size;
            smartPart.Dock = DockStyle.Fill;
            form.Controls.Add(smartPart);
            Apply(form, smartPartInfo);
            m_Windows[smartPart] = form;
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (!m_Windows.ContainsKey(smartPart))
                    return;
                WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
                RaiseSmartPartClosing(args);
                e.Cancel = args.Cancel;
            };
            form.FormClosed += delegate
            {
                if (!m_Windows.Remove(smartPart))
                    return;
                form.Controls.Remove(smartPart);
                CloseInternal(smartPart);
            };
            form.Activated += delegate
            {
                SetActiveSmartPart(smartPart);
                RaiseSmartPartActivated(smartPart);
            };
            if (smartPartInfo.Modal)
                form.ShowDialog(m_Owner);
            else
                form.Show(m_Owner);
        }

        /// <summary>Hides the smart part's window.</summary>
        protected override void OnHide(Control smartPart)
        {
            m_Windows[smartPart].Hide();
        }

        /// <summary>Closes the smart part's window, keeping the smart part undisposed.</summary>
        protected override void OnClose(Control smartPart)
        {
            Form form;
            if (!m_Windows.TryGetValue(smartPart, out form))
                return;
            m_Windows.Remove(smartPart);
            form.Controls.Remove(smartPart);
            form.Close();
        }

        private static void Apply(Form form, WindowSmartPartInfo info)
        {
            form.Text = info.Title ?? String.Empty;
            form.ControlBox = info.ControlBox;
            form.MaximizeBox = info.MaximizeBox;
            form.MinimizeBox = info.MinimizeBox;
            if (info.Icon != null)
                form.Icon = info.Icon;
            if (info.Width > 0 && info.Height > 0)
                form.Size = new System.Drawing.Size(info.Width, info.Height);
            if (info.Location != System.Drawing.Point.Empty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = info.Location;
            }
        }
    }
}
