using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>
    /// The control center's user control: it carries the help topic of what it shows.
    /// </summary>
    public class ControlCenterUserControl : UserControl
    {
        private Workspace m_parentWorkspace;

        /// <summary>The help topic of the control (F1).</summary>
        [DefaultValue(null)]
        public string HelpID { get; set; }

        /// <summary>The workspace the control is in (found among its parents unless set).</summary>
        public Workspace ParentWorkspace
        {
            get
            {
                if (m_parentWorkspace != null)
                {
                    return m_parentWorkspace;
                }
                for (Control current = Parent; current != null; current = current.Parent)
                {
                    Workspace workspace = current as Workspace;
                    if (workspace != null)
                    {
                        return workspace;
                    }
                }
                return null;
            }
            set { m_parentWorkspace = value; }
        }
    }

    /// <summary>A panel of the control center's views.</summary>
    public class ControlCenterPanel : ControlCenterUserControl
    {
    }

    /// <summary>The control center's dialog window: it carries the help topic of what it shows.</summary>
    public class ControlCenterForm : Form
    {
        /// <summary>A dialog centred on its owner, without taskbar button.</summary>
        public ControlCenterForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        /// <summary>The help topic of the dialog (F1).</summary>
        [DefaultValue(null)]
        public string HelpID { get; set; }
    }

    /// <summary>
    /// Thrown by a page or an editor to stop a save without an error message (the user chose not
    /// to go on, or the page has already said why).
    /// </summary>
    public class CancelEditorPageException : Exception
    {
        /// <summary>A stop with its reason (logged).</summary>
        public CancelEditorPageException(string message) : base(message) { }
    }

    /// <summary>
    /// A page of an editor: it shows the edited data (<see cref="UpdateData"/>), checks it
    /// (<see cref="ValidateData"/>), writes the user's changes back (<see cref="SaveData"/>) or
    /// drops them (<see cref="CancelData"/>). A change the user makes is reported by
    /// <see cref="Page_Changed"/> to the editor, which then offers to apply or cancel; changes made
    /// while the page is being filled (<see cref="SetPageUpdating()"/>) are not reported.
    /// </summary>
    public class ControlCenterEditorPage : ControlCenterUserControl
    {
        private bool m_pageDirty;
        private bool m_pageUpdating;

        /// <summary>Handles a change of the page's values.</summary>
        public delegate void PageValueChangedEventHandler(object sender, EventArgs e);

        /// <summary>Raised when the user changes a value of the page.</summary>
        public event PageValueChangedEventHandler PageValueChangedEvent;

        /// <summary>The model the page shows; pages that follow one override this.</summary>
        public virtual ISubject Subject
        {
            set { }
        }

        /// <summary>
        /// Ends the construction of a page: its labels and help topics are set and, when
        /// <paramref name="registerChangedEvents"/>, its controls report their changes.
        /// </summary>
        protected void FinalizeInitialization(bool registerChangedEvents)
        {
            InitializeLabels();
            BindHelpID();
            if (registerChangedEvents)
            {
                RegisterToChangedEvents();
            }
        }

        /// <summary>Sets the texts of the page (the page's own texts; none by default).</summary>
        protected virtual void InitializeLabels()
        {
        }

        /// <summary>Gives the page's help topic to the controls on it that have none.</summary>
        protected virtual void BindHelpID()
        {
            foreach (Control child in Controls)
            {
                ControlCenterUserControl control = child as ControlCenterUserControl;
                if (control != null && control.HelpID == null)
                {
                    control.HelpID = HelpID;
                }
            }
        }

        /// <summary>Hooks the page's controls to <see cref="Page_Changed"/>.</summary>
        public virtual void RegisterToChangedEvents()
        {
        }

        /// <summary>Shows <paramref name="data"/> on the page: by default, on the pages it holds.</summary>
        public virtual void UpdateData(object data)
        {
            foreach (Control child in Controls)
            {
                ControlCenterEditorPage page = child as ControlCenterEditorPage;
                if (page != null && !(page is ControlCenterEditor))
                {
                    page.UpdateData(data);
                }
            }
        }

        /// <summary>Shows <paramref name="data"/> again when the page comes to the front.</summary>
        public virtual void SyncData(object data)
        {
            UpdateData(data);
        }

        /// <summary>Checks the page's values; an error sets <see cref="CancelEventArgs.Cancel"/>.</summary>
        public virtual void ValidateData(object sender, CancelEventArgs e)
        {
        }

        /// <summary>Writes the page's values back.</summary>
        public virtual void SaveData(object sender, CancelEventArgs e)
        {
            m_pageDirty = false;
        }

        /// <summary>Drops the user's changes.</summary>
        public virtual void CancelData(object sender, EventArgs e)
        {
            m_pageDirty = false;
        }

        /// <summary>
        /// A control of the page changed: unless the page is being filled, the page is changed and
        /// its editor hears of it.
        /// </summary>
        protected void Page_Changed(object sender, EventArgs e)
        {
            if (m_pageUpdating || IsEditorUpdating())
            {
                return;
            }
            m_pageDirty = true;
            OnPageValueChanged(sender, e);
        }

        private bool IsEditorUpdating()
        {
            ControlCenterEditor editor = GetEditor();
            return editor != null && editor != this && editor.EditorUpdating;
        }

        /// <summary>Raises <see cref="PageValueChangedEvent"/>.</summary>
        protected void OnPageValueChanged(object sender, EventArgs e)
        {
            PageValueChangedEventHandler handler = PageValueChangedEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>True when the user changed the page since it was filled or saved.</summary>
        public bool IsPageDirty()
        {
            return m_pageDirty;
        }

        /// <summary>Marks the page changed (or not); a change makes its editor dirty, as a changed value does.</summary>
        public void SetPageDirty(bool dirty)
        {
            m_pageDirty = dirty;
            if (dirty && !m_pageUpdating && GetEditor() != null)
            {
                GetEditor().EditorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Starts filling the page: its changes are not reported until the token is handed back.</summary>
        public UpdateToken SetPageUpdating()
        {
            UpdateToken token = new UpdateToken(GetEditor(), m_pageUpdating);
            m_pageUpdating = true;
            token.IsUpdating(true);
            return token;
        }

        /// <summary>Ends filling the page started by <see cref="SetPageUpdating()"/>.</summary>
        public void SetPageUpdating(UpdateToken token)
        {
            token.IsUpdating(false);
            m_pageUpdating = token.PageWasUpdating;
        }

        /// <summary>The editor of the page (the page itself when it is an editor); null when it is in none.</summary>
        public ControlCenterEditor GetEditor()
        {
            return GetEditor(this);
        }

        /// <summary>The editor <paramref name="control"/> is in (itself when it is an editor); null when none.</summary>
        public static ControlCenterEditor GetEditor(Control control)
        {
            for (Control current = control; current != null; current = current.Parent)
            {
                ControlCenterEditor editor = current as ControlCenterEditor;
                if (editor != null)
                {
                    return editor;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Holds an editor in "updating" while a page or panel fills it, so that the values set are not
    /// taken for the user's changes, and gives back its changed state afterwards.
    /// </summary>
    public class UpdateToken
    {
        private readonly ControlCenterEditor m_editor;
        private readonly bool m_editorWasUpdating;

        /// <summary>A token for <paramref name="editor"/> (which may be null).</summary>
        public UpdateToken(ControlCenterEditor editor) : this(editor, false)
        {
        }

        internal UpdateToken(ControlCenterEditor editor, bool pageWasUpdating)
        {
            m_editor = editor;
            m_editorWasUpdating = editor != null && editor.EditorUpdating;
            PageWasUpdating = pageWasUpdating;
        }

        /// <summary>The editor held.</summary>
        public ControlCenterEditor Editor
        {
            get { return m_editor; }
        }

        internal bool PageWasUpdating { get; private set; }

        /// <summary>Whether the editor holds changes not applied (false without editor).</summary>
        public bool EditorDirty
        {
            get { return m_editor != null && m_editor.EditorDirty; }
            set
            {
                if (m_editor != null)
                {
                    m_editor.EditorDirty = value;
                }
            }
        }

        /// <summary>Starts (true) or ends (false) the editor's updating; ending gives back the state it had.</summary>
        public void IsUpdating(bool updating)
        {
            if (m_editor != null)
            {
                m_editor.EditorUpdating = updating || m_editorWasUpdating;
            }
        }
    }

    /// <summary>
    /// An editor: a title, the Apply command (and, when shown, Cancel) and the pages it holds. A change on one of
    /// its pages (see <see cref="RegisterToChangedEvents(TabPageAdvCollection)"/>) makes it dirty
    /// and enables the commands; Apply checks every page and the editor
    /// (<see cref="ValidateData"/>), then writes them (<see cref="SaveData"/>); Cancel drops the
    /// changes (<see cref="CancelData"/>).
    /// </summary>
    public class ControlCenterEditor : ControlCenterEditorPage
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

        /// <summary>The editor's title bar.</summary>
        protected ControlCenterGradientTitlePanel gradientLabel1;
        /// <summary>The bar of the Apply and Cancel commands.</summary>
        protected Panel panelTop;

        private readonly Button m_applyButton;
        private readonly Button m_cancelButton;
        private readonly List<ControlCenterEditorPage> m_pages = new List<ControlCenterEditorPage>();
        private bool m_dirty;
        private bool m_updating;
        private object m_data;
        private bool m_updatingData;

        /// <summary>Handles a save or a cancel of the editor.</summary>
        public delegate void EditSavedEventHandler(object o, EventArgs e);
        /// <summary>Handles a cancel of the editor.</summary>
        public delegate void EditCancelledEventHandler(object o, EventArgs e);

        /// <summary>Raised after the editor saved its data.</summary>
        public event EditSavedEventHandler EditSavedEvent;
        /// <summary>Raised after the editor dropped the user's changes.</summary>
        public event EditCancelledEventHandler EditCancelledEvent;

        /// <summary>An editor with its title and command bar.</summary>
        public ControlCenterEditor()
        {
            gradientLabel1 = new ControlCenterGradientTitlePanel();
            gradientLabel1.Name = "gradientLabel1";
            gradientLabel1.OnlyTitle = true;

            panelTop = new Panel();
            panelTop.Name = "panelTop";
            panelTop.Height = 32;
            panelTop.BackColor = Color.FromArgb(223, 226, 243);

            m_cancelButton = new Button { Name = "m_cancelButton", Text = AssemblyStrings.UserInterface.Cancel, Width = 80, Enabled = false, Visible = false, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            m_applyButton = new Button { Name = "m_applyButton", Text = AssemblyStrings.UserInterface.Apply, Width = 80, Enabled = false, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            m_cancelButton.Click += delegate { Cancel(this); };
            m_applyButton.Click += delegate { Apply(this); };
            panelTop.Controls.Add(m_applyButton);
            panelTop.Controls.Add(m_cancelButton);
            panelTop.Resize += delegate { PlaceButtons(); };
            PlaceButtons();

            Controls.Add(panelTop);
            Controls.Add(gradientLabel1);
        }

        /// <summary>The area of the editor's pages: below its title and command bar.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                int header = gradientLabel1 == null ? 0 : gradientLabel1.Height + panelTop.Height;
                return new Rectangle(area.X, area.Y + header, area.Width, Math.Max(0, area.Height - header));
            }
        }

        /// <summary>Places the title and the command bar at the top, the pages below them.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (gradientLabel1 != null)
            {
                gradientLabel1.SetBounds(0, 0, ClientSize.Width, gradientLabel1.Height);
                panelTop.SetBounds(0, gradientLabel1.Height, ClientSize.Width, panelTop.Height);
            }
            base.OnLayout(e);
        }

        private void PlaceButtons()
        {
            int right = panelTop.ClientSize.Width - 6;
            foreach (Button button in new[] { m_cancelButton, m_applyButton })
            {
                if (button.Visible)
                {
                    button.Location = new Point(right - button.Width, 4);
                    right -= button.Width + 6;
                }
            }
        }

        /// <summary>Whether the Apply command is shown.</summary>
        public bool CmdApplyVisible
        {
            get { return m_applyButton.Visible; }
            set { m_applyButton.Visible = value; PlaceButtons(); }
        }

        /// <summary>Whether the Cancel command is shown.</summary>
        public bool CmdCancelVisible
        {
            get { return m_cancelButton.Visible; }
            set { m_cancelButton.Visible = value; PlaceButtons(); }
        }

        /// <summary>The data the editor edits (set by <see cref="InitializeData(object)"/>).</summary>
        public object Data
        {
            get { return m_data; }
        }

        /// <summary>Whether the editor holds changes not applied; the commands are enabled while it does.</summary>
        public bool EditorDirty
        {
            get { return m_dirty; }
            set
            {
                m_dirty = value;
                m_applyButton.Enabled = value;
                m_cancelButton.Enabled = value;
            }
        }

        /// <summary>True while the editor is being filled: changes are not the user's.</summary>
        public bool EditorUpdating
        {
            get { return m_updating; }
            set { m_updating = value; }
        }

        /// <summary>True while the editor saves.</summary>
        public bool EditorSaving { get; set; }

        /// <summary>True when the data shown went stale while the editor was hidden.</summary>
        public bool DataObsolete { get; set; }

        /// <summary>Sets the title.</summary>
        public void SetPanelTitle(string title)
        {
            gradientLabel1.PanelTitle = title ?? string.Empty;
        }

        /// <summary>Sets the subtitle.</summary>
        public void SetPanelSubTitle(string subTitle)
        {
            gradientLabel1.OnlyTitle = string.IsNullOrEmpty(subTitle);
            gradientLabel1.PanelSubTitle = subTitle ?? string.Empty;
        }

        /// <summary>Sets the title (the editor's own text unless one is set).</summary>
        protected override void InitializeLabels()
        {
            if (string.IsNullOrEmpty(gradientLabel1.PanelTitle))
            {
                SetPanelTitle(Text);
            }
        }

        /// <summary>A value of a page changed: unless the editor is being filled, it is dirty.</summary>
        public void EditorChanged(object sender, EventArgs e)
        {
            if (!m_updating)
            {
                EditorDirty = true;
            }
        }

        /// <summary>Shows the data again on the editor (after it went stale).</summary>
        public virtual void UpdateView()
        {
            InitializeData(m_data);
        }

        /// <summary>Writes the editor's own settings; false when they could not be written.</summary>
        protected virtual bool SetProperties()
        {
            return true;
        }

        /// <summary>The first tab control of the editor, or null.</summary>
        protected GradientTabControl GetTabControl()
        {
            return Find<GradientTabControl>(this);
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        #region Pages

        /// <summary>The editor's pages: the pages in it that no nested editor holds.</summary>
        private List<ControlCenterEditorPage> Pages
        {
            get { return FindAll<ControlCenterEditorPage>(this).FindAll(p => GetEditor(p.Parent) == this); }
        }

        /// <summary>Registers <paramref name="page"/>: its changes make the editor dirty.</summary>
        private void Register(ControlCenterEditorPage page)
        {
            if (page == this || m_pages.Contains(page))
            {
                return;
            }
            m_pages.Add(page);
            page.PageValueChangedEvent += EditorChanged;
        }

        /// <summary>Registers the pages on the tab pages.</summary>
        public void RegisterToChangedEvents(TabPageAdvCollection tabPages)
        {
            RegisterToChangedEvents(this, tabPages);
        }

        /// <summary>Registers the pages on the tab pages with <paramref name="editor"/>.</summary>
        public static void RegisterToChangedEvents(ControlCenterEditor editor, TabPageAdvCollection tabPages)
        {
            foreach (TabPage tabPage in tabPages)
            {
                editor.RegisterAllPagesToChangedEvents(tabPage);
            }
        }

        /// <summary>Registers every page in the editor.</summary>
        public void RegisterAllPagesToChangedEvents()
        {
            RegisterAllPagesToChangedEvents(this);
        }

        /// <summary>Registers every page in <paramref name="parent"/> (the pages of nested editors stay theirs).</summary>
        public void RegisterAllPagesToChangedEvents(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                ControlCenterEditorPage page = child as ControlCenterEditorPage;
                if (page != null)
                {
                    Register(page);
                    if (page is ControlCenterEditor)
                    {
                        continue;
                    }
                }
                RegisterAllPagesToChangedEvents(child);
            }
        }

        /// <summary>Writes the <see cref="IEditorPage"/>s on the tab pages; a page that cannot write cancels.</summary>
        protected void SavePagesData(TabPageAdvCollection tabPages, CancelEventArgs e)
        {
            foreach (TabPage tabPage in tabPages)
            {
                foreach (IEditorPage page in FindAll<IEditorPage>(tabPage))
                {
                    if (!page.Save())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private static List<T> FindAll<T>(Control parent) where T : class
        {
            List<T> found = new List<T>();
            foreach (Control child in parent.Controls)
            {
                T item = child as T;
                if (item != null)
                {
                    found.Add(item);
                }
                found.AddRange(FindAll<T>(child));
            }
            return found;
        }

        #endregion

        #region Data

        /// <summary>Shows <paramref name="data"/> on the editor and its pages; the editor is then clean.</summary>
        public void InitializeData(object data)
        {
            InitializeData(this, data);
        }

        /// <summary>Shows <paramref name="data"/> on the pages in <paramref name="sender"/> (a part of the editor; the editor itself: on it and all its pages); the editor is then clean.</summary>
        public void InitializeData(object sender, object data)
        {
            Fill(data, sender as Control ?? this);
            EditorDirty = false;
            DataObsolete = false;
        }

        /// <summary>Shows <paramref name="data"/> (new, not saved yet) on the editor and its pages; the editor is then dirty.</summary>
        public void InitializeDirtyData(object data)
        {
            Fill(data, this);
            EditorDirty = true;
        }

        private void Fill(object data, Control pagesRoot)
        {
            m_data = data;
            bool updating = m_updating;
            m_updating = true;
            try
            {
                List<ControlCenterEditorPage> pages = pagesRoot == this ? Pages : FindAll<ControlCenterEditorPage>(pagesRoot);
                if (pagesRoot == this)
                {
                    UpdateData(data);
                }
                else
                {
                    pages.ForEach(p => p.UpdateData(data));
                }
                foreach (ControlCenterEditorPage page in pages)
                {
                    page.SetPageDirty(false);
                }
            }
            finally
            {
                m_updating = updating;
            }
        }

        /// <summary>
        /// Shows <paramref name="data"/> on the editor, on the window's thread: an editor that
        /// shows data itself does so in its override (a call of this base from a subclass ends
        /// there too); the editor's pages are then given the data.
        /// </summary>
        public override void UpdateData(object data)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object>(UpdateData), data);
                return;
            }
            if (m_updatingData)
            {
                foreach (ControlCenterEditorPage page in Pages)
                {
                    page.UpdateData(data);
                }
                return;
            }
            m_updatingData = true;
            try
            {
                UpdateData(data);
            }
            finally
            {
                m_updatingData = false;
            }
        }

        /// <summary>
        /// Checks the pages in <paramref name="pagesRoot"/> then writes them back; with
        /// <paramref name="saveEditor"/> the editor itself is then checked and saved, and it is
        /// clean afterwards. A check that fails, or a save that fails (its message is shown), sets
        /// <see cref="CancelEventArgs.Cancel"/>.
        /// </summary>
        public void ValidateAndSave(Control pagesRoot, object sender, CancelEventArgs e, bool saveEditor)
        {
            List<ControlCenterEditorPage> pages = pagesRoot == this ? Pages : FindAll<ControlCenterEditorPage>(pagesRoot);
            if (pagesRoot != this && pagesRoot is ControlCenterEditorPage)
            {
                pages.Insert(0, (ControlCenterEditorPage)pagesRoot);
            }
            try
            {
                foreach (ControlCenterEditorPage page in pages)
                {
                    page.ValidateData(sender, e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                if (saveEditor)
                {
                    ValidateData(sender, e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                EditorSaving = true;
                foreach (ControlCenterEditorPage page in pages)
                {
                    page.SaveData(sender, e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                if (saveEditor)
                {
                    SaveData(sender, e);
                    if (!e.Cancel && !SetProperties())
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (CancelEditorPageException ex)
            {
                s_logger.Info("The save was stopped: " + ex.Message);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
                NonFocusMsgBox.Show(this, ex.Message, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            finally
            {
                EditorSaving = false;
            }
            if (saveEditor && !e.Cancel)
            {
                EditorDirty = false;
                EditSavedEventHandler handler = EditSavedEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Applies the user's changes (the Apply command); false when a check or the save failed.</summary>
        public bool Apply(object sender)
        {
            CancelEventArgs e = new CancelEventArgs();
            ValidateAndSave(this, sender, e, true);
            return !e.Cancel;
        }

        /// <summary>Drops the user's changes (the Cancel command).</summary>
        public void Cancel(object sender)
        {
            m_updating = true;
            try
            {
                foreach (ControlCenterEditorPage page in Pages)
                {
                    page.CancelData(sender, EventArgs.Empty);
                }
                CancelData(sender, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
                NonFocusMsgBox.Show(this, ex.Message, MessageBoxIcon.Warning);
            }
            finally
            {
                m_updating = false;
            }
            EditorDirty = false;
            EditCancelledEventHandler handler = EditCancelledEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Before the editor is left: when it holds changes the user is asked to apply them (Yes),
        /// drop them (No) or stay (Cancel, which sets <see cref="CancelEventArgs.Cancel"/>, as does
        /// an apply that fails).
        /// </summary>
        public void AskToSave(object sender, CancelEventArgs e)
        {
            if (!EditorDirty)
            {
                return;
            }
            DialogResult answer = NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.AskToSaveChanges, Application.ProductName,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                if (!Apply(sender))
                {
                    e.Cancel = true;
                }
            }
            else if (answer == DialogResult.No)
            {
                Cancel(sender);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>True when the editor may be left (asks about the changes it holds).</summary>
        public bool CanExit
        {
            get
            {
                CancelEventArgs e = new CancelEventArgs();
                AskToSave(this, e);
                return !e.Cancel;
            }
        }

        #endregion
    }

    /// <summary>Finds the editors and pages around or in a control, and reports the errors of the pages' checks.</summary>
    public static class EditorHelper
    {
        private static readonly ErrorProvider s_errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        /// <summary>The editor <paramref name="control"/> is in (itself when it is one); null when none.</summary>
        public static ControlCenterEditor FindParentEditor(Control control)
        {
            return ControlCenterEditorPage.GetEditor(control);
        }

        /// <summary>The first page of type <paramref name="pageType"/> in <paramref name="parent"/>, or null.</summary>
        public static ControlCenterEditorPage FindChildPageEditor(Control parent, Type pageType)
        {
            foreach (Control child in parent.Controls)
            {
                if (pageType.IsInstanceOfType(child))
                {
                    return child as ControlCenterEditorPage;
                }
                ControlCenterEditorPage found = FindChildPageEditor(child, pageType);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Gives <paramref name="subject"/> to every view (<see cref="IObserver"/>) in <paramref name="parent"/>, itself included.</summary>
        public static void SetSubject(Control parent, ISubject subject)
        {
            if (parent == null)
            {
                return;
            }
            IObserver observer = parent as IObserver;
            if (observer != null)
            {
                observer.Subject = subject;
            }
            else
            {
                ControlCenterEditorPage page = parent as ControlCenterEditorPage;
                if (page != null)
                {
                    page.Subject = subject;
                }
            }
            foreach (Control child in parent.Controls)
            {
                SetSubject(child, subject);
            }
        }

        /// <summary>
        /// A check of <paramref name="page"/> failed on <paramref name="control"/>: the page is
        /// brought to the front, the control is marked and focused, the message is shown and the
        /// save is cancelled.
        /// </summary>
        public static void DeclareError(Control page, Control control, string message, CancelEventArgs e)
        {
            e.Cancel = true;
            for (Control current = control; current != null; current = current.Parent)
            {
                TabPage tabPage = current as TabPage;
                TabControl tabs = tabPage == null ? null : tabPage.Parent as TabControl;
                if (tabs != null)
                {
                    tabs.SelectedTab = tabPage;
                }
            }
            s_errors.SetError(control, message);
            EventHandler clear = null;
            clear = delegate { s_errors.SetError(control, string.Empty); control.TextChanged -= clear; };
            control.TextChanged += clear;
            control.Focus();
            NonFocusMsgBox.Show(page, message, MessageBoxIcon.Warning);
        }
    }
}
