#region Imports

using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using SharpLibrary.WinControls;
using System.Drawing;
using Microsoft.Practices.CompositeUI.WinForms;

#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.WorkSpaces
{
    /// <summary>
    /// Container for tabbed child forms for the Smart Client shell
    /// </summary>
    [DesignerCategory("Code"), ToolboxBitmap(typeof(TabWorkspace), "TabWorkspace")]
    public class ExtendedTabWorkSpace : SharpLibrary.WinControls.TabControlEx, IComposableWorkspace<Control, TabSmartPartInfo>
    {
        #region Private variables

        /// <summary>
        /// Every public IWorkspace call is passed to this composer. The composer tracks the smart
        /// parts and calls back into OnShow, OnActivate, OnHide, OnClose and OnApplySmartPartInfo
        /// below.
        /// </summary>
        private WorkspaceComposer<Control, TabSmartPartInfo> composer;

        /// <summary>
        /// Maps each smart part to the single tab page that hosts it. PopulatePages compares its
        /// count with TabPages.Count to spot pages that were added without going through Show.
        /// </summary>
        Dictionary<Control, TabPageEx> pages = new Dictionary<Control, TabPageEx>();
        /// <summary>
        /// Cleared while tabs are added, reordered, selected or reset from code, so
        /// OnSelectedTabChanged does not call back into the composer during that work. Every place
        /// that clears it restores it in a finally block.
        /// </summary>
        bool callComposerActivateOnIndexChange = true;
        /// <summary>
        /// Set while PopulatePages registers a page through Show. OnShow calls PopulatePages again,
        /// and the flag stops that nested call from rescanning.
        /// </summary>
        bool populatingPages;

        SharpLibrary.WinControls.ImageListEx tabImageList;

        bool m_UseActivePageColors = false;

        /// <summary>
        /// All four gradient colours default to SystemColors.Control, so turning on
        /// UseActivePageColors without setting them paints active and inactive tabs alike.
        /// </summary>
        Color m_ActiveTabPageGradientStartColor = System.Drawing.SystemColors.Control;
        Color m_ActiveTabPageGradientEndColor = System.Drawing.SystemColors.Control;
        Color m_InactiveTabPageGradientStartColor = System.Drawing.SystemColors.Control;
        Color m_InactiveTabPageGradientEndColor = System.Drawing.SystemColors.Control;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedTabWorkSpace"/> class.
        /// </summary>
        public ExtendedTabWorkSpace()
        {
            try
            {
                composer = new WorkspaceComposer<Control, TabSmartPartInfo>(this);
                this.ShowClose = false;
                this.ShowFixedWidthTooltip = true;

                this.tabImageList = new SharpLibrary.WinControls.ImageListEx();
                this.tabImageList.ImageSize = new Size(19, 19);

                // Assigning the shared list lets SetTabProperties place a tab's icon by setting
                // only the page's ImageIndex.
                this.ImageList = this.tabImageList;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region Attributes
        /// <summary>
        /// Gets or sets the work item.
        /// </summary>
        /// <value>The work item.</value>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            // Setter only: the work item is supplied through dependency injection and handed
            // straight to the composer.
            set { composer.WorkItem = value; }
        }
        /// <summary>
        /// Gets the pages.
        /// </summary>
        /// <value>The pages.</value>
        public Microsoft.Practices.CompositeUI.Utility.ReadOnlyDictionary<Control, TabPageEx> Pages
        {
            get { return new Microsoft.Practices.CompositeUI.Utility.ReadOnlyDictionary<Control, TabPageEx>(pages); }
        }
        #endregion

        #region Private Methods

        void SetTabProperties(TabPageEx page, TabSmartPartInfo smartPartInfo)
        {
            // A null or empty title keeps the page's current text as its title, so reapplying info
            // without a title does not blank the tab.
            page.Title = string.IsNullOrEmpty(smartPartInfo.Title) ? page.Text : smartPartInfo.Title;
            page.Text = page.Title;

            try
            {
                TabPageEx selectedPage = SelectedTab;

                // Clearing and re-adding pages can change the selection. With the flag off, those
                // changes are not reported to the composer as activations.
                callComposerActivateOnIndexChange = false;

                if (smartPartInfo.Position == TabPosition.Beginning)
                {
                    // The snapshot is taken before Clear because Clear empties TabPages. Re-adding
                    // it after the new page makes that page the first tab, e.g. tabs A, B plus new
                    // C become C, A, B.
                    TabPageEx[] existing = GetTabPages();
                    TabPages.Clear();

                    TabPages.Add(page);
                    TabPages.AddRange(existing);
                }
                else
                {
                    // The page may already be in TabPages when info is reapplied to a shown smart
                    // part. This check stops it being added a second time.
                    if (!TabPages.Contains(page))
                    {
                        TabPages.Add(page);
                    }
                }

                ExtendedTabSmartPartInfo absTabInfo = smartPartInfo as ExtendedTabSmartPartInfo;
                if (absTabInfo != null && absTabInfo.Image != null)
                {
                    // Images.Add returns the index of the added image, which is the value the
                    // page's ImageIndex refers to.
                    page.ImageIndex = this.tabImageList.Images.Add(absTabInfo.Image);
                }
            }
            finally
            {
                // Restored in finally so an exception above never leaves later tab changes
                // unreported to the composer.
                callComposerActivateOnIndexChange = true;
            }
        }

        /// <summary>
        /// Copies TabPages into an array that survives TabPages.Clear.
        /// </summary>
        private TabPageEx[] GetTabPages()
        {
            TabPageEx[] retVal = new TabPageEx[TabPages.Count];
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = TabPages[i];
            }
            return retVal;
        }

        void ShowExistingTab(Control smartPart)
        {
            string pageKey = pages[smartPart].Name;
            this.TabPages[pageKey].Show();
        }

        /// <summary>
        /// Returns the tab page that hosts the smart part and makes sure it is recorded in pages.
        /// </summary>
        TabPageEx GetOrCreateTabPage(Control smartPart)
        {
            TabPageEx retVal = null;
            Control control = smartPart;
            // Walks up the parent chain, so a control that already sits inside a TabPageEx at any
            // depth reuses that page instead of getting a new one. The walk stops at the first
            // TabPageEx or at a control with no parent.
            while (control != null && retVal == null)
            {
                control = control.Parent;
                retVal = control as TabPageEx;
            }

            if (retVal == null)
            {
                retVal = new TabPageEx();
                retVal.Controls.Add(smartPart);

                // Fill keeps the smart part sized to its page.
                smartPart.Dock = DockStyle.Fill;
                // OnShow, OnHide and OnApplySmartPartInfo look the page up with TabPages[name], so
                // the name must be unique among pages. A new GUID gives that.
                retVal.Name = Guid.NewGuid().ToString();

                pages.Add(smartPart, retVal);
            }
            else if (!pages.ContainsKey(smartPart))
            {
                // An existing enclosing page is recorded only once, because Dictionary.Add throws
                // on a duplicate key.
                pages.Add(smartPart, retVal);
            }


            return retVal;
        }

        /// <summary>
        /// Brings pages that were placed in TabPages directly, without Show, under the composer's
        /// control. Runs only when the map and the tab collection differ in size.
        /// </summary>
        void PopulatePages()
        {
            if (!populatingPages && pages.Count != TabPages.Count)
            {
                foreach (TabPageEx page in TabPages)
                {
                    if (!pages.ContainsValue(page))
                    {
                        // The page's first child is taken as its smart part. Empty pages and
                        // controls the composer already holds are left alone.
                        Control prevSmartPart = GetControlFromPage(page);

                        if (prevSmartPart != null && !SmartParts.Contains(prevSmartPart))
                        {
                            TabSmartPartInfo info = new TabSmartPartInfo();
                            // Registered without activation, so adopting existing pages does not
                            // change the selected tab.
                            info.ActivateTab = false;

                            populatingPages = true;
                            try
                            {
                                Show(prevSmartPart, info);
                            }
                            finally
                            {
                                populatingPages = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a smart part that is disposed without being closed through the workspace;
        /// ForceClose lets the composer drop it.
        /// </summary>
        void ControlDisposed(object sender, EventArgs e)
        {
            Control smartPart = sender as Control;

            // Controls no longer in pages, such as ones already closed, are ignored.
            if (smartPart != null && pages.ContainsKey(smartPart))
            {
                composer.ForceClose(smartPart);
            }
        }

        Control GetControlFromSelectedPage()
        {
            return GetControlFromPage(SelectedTab);
        }

        /// <summary>
        /// The first child control counts as the page's smart part. A page with no children gives
        /// null.
        /// </summary>
        Control GetControlFromPage(TabPageEx page)
        {
            Control retVal = null;

            if (page.Controls.Count > 0)
            {
                retVal = page.Controls[0];
            }

            return retVal;
        }

        #endregion

        #region Overriden Methods

        protected override void OnSelectedTabChanged(TabPageEx page)
        {
            base.OnSelectedTabChanged(page);

            // Skipped while disposing, while the selection is being changed from code, and when no
            // tabs are left.
            if (!this.Disposing && callComposerActivateOnIndexChange && this.TabPages.Count > 0)
            {
                // Finds the smart part whose page is now selected and activates it through the
                // composer, so a tab click by the user is reported as a smart part activation.
                foreach (KeyValuePair<Control, TabPageEx> pair in pages)
                {
                    if (pair.Value == SelectedTab)
                    {
                        ((IWorkspace)this).Activate(pair.Key);
                        return;
                    }
                }

                // The selected page belongs to no tracked smart part, so the composer is told
                // nothing is active.
                composer.SetActiveSmartPart(null);
            }
        }

        /// <summary>
        /// Create the control.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Pages placed in the control before it was created are registered once creation
            // completes.
            PopulatePages();
        }

        /// <summary>
        /// After a tab is hidden, selects the tab to its left, otherwise the one to its right. With
        /// no other tab, the composer is told nothing is active. For example, hiding tab 0 of 3
        /// selects tab 1.
        /// </summary>
        private void ActivateSiblingTab()
        {
            if (SelectedTabIndex > 0)
            {
                SelectedTabIndex = SelectedTabIndex - 1;
            }
            else if (SelectedTabIndex < TabPages.Count - 1)
            {
                SelectedTabIndex = SelectedTabIndex + 1;
            }
            else
            {
                composer.SetActiveSmartPart(null);
            }
        }

        /// <summary>
        /// Clears a stale selection index before the first new page is added, without the change
        /// reaching the composer.
        /// </summary>
        private void ResetSelectedIndexIfNoTabs()
        {
            if (TabPages.Count == 0)
            {
                try
                {
                    callComposerActivateOnIndexChange = false;
                    SelectedTabIndex = -1;
                }
                finally
                {
                    callComposerActivateOnIndexChange = true;
                }
            }
        }

        /// <summary>
        /// Called when activating a smart part.
        /// </summary>
        /// <remarks>
        /// This is an implementation of the corresponding <see cref="IComposableWorkspace{SmartPartType, SmartPartInfoType}"/> method.
        /// </remarks>
        /// <param name="smartPart">The smart part to activate.</param>
        protected virtual void OnActivate(Control smartPart)
        {
            // Pages added directly to TabPages must be in pages before pages[smartPart] is read;
            // otherwise the lookup throws KeyNotFoundException.
            PopulatePages();
            string pageKey = pages[smartPart].Name;

            try
            {
                // Selecting the page would otherwise raise OnSelectedTabChanged, which calls
                // Activate again for the same smart part.
                callComposerActivateOnIndexChange = false;

                pages[smartPart].Select();
                pages[smartPart].Show();

                UpdateActiveTabPageDisplay(pages[smartPart]);
            }
            finally
            {
                callComposerActivateOnIndexChange = true;
            }
        }

        /// <summary>
        /// Paints every tab with the active or inactive gradient. Does nothing unless
        /// UseActivePageColors is on.
        /// </summary>
        private void UpdateActiveTabPageDisplay(TabPageEx selectedTabPage)
        {
            if (m_UseActivePageColors)
            {
                foreach (TabPageEx tmpTabPage in this.TabPages)
                {
                    if (tmpTabPage == selectedTabPage)
                    {
                        tmpTabPage.GradientStartColor = m_ActiveTabPageGradientStartColor;
                        tmpTabPage.GradientEndColor = m_ActiveTabPageGradientEndColor;
                    }
                    else
                    {
                        tmpTabPage.GradientStartColor = m_InactiveTabPageGradientStartColor;
                        tmpTabPage.GradientEndColor = m_InactiveTabPageGradientEndColor;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="SmartPartInfo"/> changes for a smart part.
        /// </summary>
        /// <remarks>
        /// This is an implementation of the corresponding <see cref="IComposableWorkspace{SmartPartType, SmartPartInfoType}"/> method.
        /// </remarks>
        /// <param name="smartPart">The smart part.</param>
        /// <param name="smartPartInfo">The <see cref="SmartPartInfo"/> instance containing the information about the smart part to present. The workspace
        /// can modify this instance at any time.</param>
        protected virtual void OnApplySmartPartInfo(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            PopulatePages();
            string pageKey = pages[smartPart].Name;

            SetTabProperties(TabPages[pageKey], smartPartInfo);

            if (smartPartInfo.ActivateTab)
            {
                Activate(smartPart);
            }
        }

        /// <summary>
        /// Called when closing a smart part.
        /// </summary>
        /// <remarks>
        /// This is an implementation of the corresponding <see cref="IComposableWorkspace{SmartPartType, SmartPartInfoType}"/> method.
        /// </remarks>
        /// <param name="smartPart">The smart part to close.</param>
        protected virtual void OnClose(Control smartPart)
        {
            PopulatePages();

            // The page is removed from TabPages first because it is found through the pages entry
            // that the next line removes.
            this.TabPages.Remove(pages[smartPart]);
            pages.Remove(smartPart);

            // After closing, a later disposal of the control no longer reaches ControlDisposed.
            smartPart.Disposed -= new EventHandler(ControlDisposed);
        }

        /// <summary>
        /// Called when hiding a smart part.
        /// </summary>
        /// <remarks>
        /// This is an implementation of the corresponding <see cref="IComposableWorkspace{SmartPartType, SmartPartInfoType}"/> method.
        /// </remarks>
        /// <param name="smartPart">The smart part to hide.</param>
        protected virtual void OnHide(Control smartPart)
        {
            // A smart part that is already hidden is left as it is, so hiding it twice does not
            // move the selection again.
            if (smartPart.Visible)
            {
                PopulatePages();
                string pageKey = pages[smartPart].Name;

                this.TabPages[pageKey].Hide();
                ActivateSiblingTab();
            }
        }

        /// <summary>
        /// Called when showing a smart part.
        /// </summary>
        /// <remarks>
        /// This is an implementation of the corresponding <see cref="IComposableWorkspace{SmartPartType, SmartPartInfoType}"/> method.
        /// </remarks>
        /// <param name="smartPart">The smart part to show.</param>
        /// <param name="smartPartInfo">The <see cref="SmartPartInfo"/> instance containing the information about the smart part to present.</param>
        protected virtual void OnShow(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            PopulatePages();
            // Done before the new page is added, so an empty control starts from index -1.
            ResetSelectedIndexIfNoTabs();

            TabPageEx page = GetOrCreateTabPage(smartPart);
            SetTabProperties(page, smartPartInfo);

            if (smartPartInfo.ActivateTab)
            {
                Activate(smartPart);
            }

            // Subscribed last, once the page exists and pages holds the smart part, which
            // ControlDisposed checks.
            smartPart.Disposed += new EventHandler(ControlDisposed);
        }
        #endregion

        #region Events / Handlers

        /// <summary>
        /// Occurs when a smart part is about to be closed.
        /// </summary>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>
        /// Occurs when a smart part has been activated.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        /// <summary>
        /// Called when the smart part is activated.
        /// </summary>
        /// <remarks>
        /// Fires the <see cref="SmartPartActivated"/> event.
        /// </remarks>
        /// <param name="e">Event arguments required for a <see cref="WorkspaceEventArgs"/> event.</param>
        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
        {
            if (this.SmartPartActivated != null)
            {
                this.SmartPartActivated(this, e);
            }
        }

        /// <summary>
        /// Called before a smart part is closed.
        /// </summary>
        /// <remarks>
        /// Fires the <see cref="SmartPartClosing"/> event.
        /// </remarks>
        /// <param name="e">Event arguments required for a <see cref="WorkspaceCancelEventArgs"/> event.</param>
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
            {
                SmartPartClosing(this, e);
            }
        }

        /// <summary>
        /// Converts the base <see cref="SmartPartInfo"/> instance used to show a smart part to
        /// the the type required by this workspace.
        /// </summary>
        /// <param name="source">The base <see cref="SmartPartInfo"/> instance passed to <see cref="M:Microsoft.Practices.CompositeUI.SmartParts.IWorkspace.Show(System.Object,Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo)" /> method.</param>
        /// <returns>A <see cref="SmartPartInfo"/> instance of the type required by this workspace.</returns>
        protected virtual TabSmartPartInfo ConvertFrom(ISmartPartInfo source)
        {
            return SmartPartInfo.ConvertTo<TabSmartPartInfo>(source);
        }

        #region IComposableWorkspace<Control,TabSmartPartInfo> Members

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnActivate(Control smartPart)
        {
            OnActivate(smartPart);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnShow(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            OnShow(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnHide(Control smartPart)
        {
            OnHide(smartPart);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.OnClose(Control smartPart)
        {
            OnClose(smartPart);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e)
        {
            OnSmartPartActivated(e);
        }

        void IComposableWorkspace<Control, TabSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            OnSmartPartClosing(e);
        }

        TabSmartPartInfo IComposableWorkspace<Control, TabSmartPartInfo>.ConvertFrom(ISmartPartInfo source)
        {
            return SmartPartInfo.ConvertTo<TabSmartPartInfo>(source);
        }

        #endregion

        #endregion

        #region IWorkspace Members

        /// <summary>
        /// Gets the smart parts.
        /// </summary>
        /// <value>The smart parts.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Collections.ObjectModel.ReadOnlyCollection<object> SmartParts
        {
            get { return composer.SmartParts; }
        }

        /// <summary>
        /// Gets the active smart part.
        /// </summary>
        /// <value>The active smart part.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ActiveSmartPart
        {
            get { return composer.ActiveSmartPart; }
        }

        /// <summary>
        /// Shows the specified smart part.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        /// <param name="smartPartInfo">The smart part info.</param>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.Show(smartPart, smartPartInfo);
        }

        /// <summary>
        /// Shows the specified smart part.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        public void Show(object smartPart)
        {
            composer.Show(smartPart);
        }

        /// <summary>
        /// Hides the specified smart part.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        public void Hide(object smartPart)
        {
            composer.Hide(smartPart);
        }

        /// <summary>
        /// Closes the specified smart part.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        public void Close(object smartPart)
        {
            composer.Close(smartPart);
        }

        /// <summary>
        /// Activates the specified smart part.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        public void Activate(object smartPart)
        {
            composer.Activate(smartPart);
        }

        /// <summary>
        /// Applies the smart part info.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
        /// <param name="smartPartInfo">The smart part info.</param>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.ApplySmartPartInfo(smartPart, smartPartInfo);
        }

        #endregion

        /// <summary>
        /// Gets or sets the active tab page gradient start color.
        /// </summary>
        /// <value>The active tab page gradient start color.</value>
        public Color ActiveTabPageGradientStartColor
        {
            // Setting a colour only stores it. Tabs are repainted by UpdateActiveTabPageDisplay at
            // the next activation.
            set { m_ActiveTabPageGradientStartColor = value; }
            get { return m_ActiveTabPageGradientStartColor; }
        }

        /// <summary>
        /// Gets or sets the active tab page gradient end color.
        /// </summary>
        /// <value>The active tab page gradient end color.</value>
        public Color ActiveTabPageGradientEndColor
        {
            set { m_ActiveTabPageGradientEndColor = value; }
            get { return m_ActiveTabPageGradientEndColor; }
        }

        /// <summary>
        /// Gets or sets the inactive tab page gradient start color.
        /// </summary>
        /// <value>The inactive tab page gradient start color.</value>
        public Color InactiveTabPageGradientStartColor
        {
            set { m_InactiveTabPageGradientStartColor = value; }
            get { return m_InactiveTabPageGradientStartColor; }
        }

        /// <summary>
        /// Gets or sets the inactive tab page gradient end color.
        /// </summary>
        /// <value>The inactive tab page gradient end color.</value>
        public Color InactiveTabPageGradientEndColor
        {
            set { m_InactiveTabPageGradientEndColor = value; }
            get { return m_InactiveTabPageGradientEndColor; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use active page colors].
        /// </summary>
        /// <value><c>true</c> if [use active page colors]; otherwise, <c>false</c>.</value>
        public bool UseActivePageColors
        {
            // Read on each activation. Switching it off leaves tabs in their last painted colours.
            set { m_UseActivePageColors = value; }
            get { return m_UseActivePageColors; }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the workspace and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
