using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveSearchView : SearchView, ILiveSearchView
    {
        #region ILiveSearchView Members

        /// <summary>
        /// Show the presentor in the object builder.
        /// </summary>
        [CreateNew]
        public LiveSearchViewPresenter Presenter
        {
            // Write-only. The view keeps its own reference to the presenter for help requests and
            // load.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// In case there is only 1 site, only that site will be selected.
        /// The rest of tree will not load at all.
        /// This method disables SitesDropDown and the tree visible & selectable
        /// </summary>
        /// <param name="allow">if set to <c>true</c> [allow].</param>
        public void AllowSiteSelection(bool allow)
        {
            // Callers can be on background threads, because the presenter's event subscriptions
            // are Background. BeginInvoke is asynchronous, so the change lands after this call
            // returns.
            if (this.InvokeRequired)
            {
                GenericEventHandler<Boolean> method = new GenericEventHandler<Boolean>(AllowSiteSelection);
                BeginInvoke(method, new object[] { allow });
                return;
            }
            SitesDropDown.Enabled = allow;
        }
        /// <summary>
        /// Fills the sites tree.
        /// </summary>
        /// <param name="value">The value.</param>
        public void FillSitesTree(NGTreeNode[] value)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> method = new GenericEventHandler<NGTreeNode[]>(FillSitesTree);
                BeginInvoke(method, new object[] {value});
                return;
            }
            // Replaces the whole tree, including the loading placeholder.
            Tree.ClearAll();
            foreach (NGTreeNode val in value)
            {
                Tree.Nodes.Add(val);
                // Only nodes that arrive checked enable the search button and add their text to
                // the drop-down caption.
                if (val.Checked)
                {
                    Tree.UpdateCheckedList(val);
                    m_SearchBtn.Enabled = true;
                    SitesDropDown.Text += val.Text;
                }
            }
        }
        /// <summary>
        /// Removes the site from tree.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void RemoveSiteFromTree(string siteId)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<string> method = new GenericEventHandler<string>(RemoveSiteFromTree);
                BeginInvoke(method, new object[] {siteId});
                return;
            }
            NGTreeNode remove_node = null;
            // Compares against the direct children only. If keys repeat, the last match is the one
            // removed.
            foreach (NGTreeNode node in SitesDropDown.Tree.Nodes)
            {
                if (node.Key == siteId) remove_node = node;
            }
            if (remove_node != null)
            {
                // The node is unchecked before it leaves the tree.
                remove_node.Checked = false;
                Tree.RemoveFromTree(remove_node);
            }
            // When one site remains it is checked automatically, so a search target stays
            // selected.
            if (Tree.Nodes.Count == 1)
            {
                ((NGTreeNode)Tree.Nodes[0]).Checked = true;
            }
            
        }
        /// <summary>
        /// Adds the site to tree.
        /// </summary>
        /// <param name="value">The value.</param>
        public void AddSitesToTree(NGTreeNode[] value)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> method = new GenericEventHandler<NGTreeNode[]>(AddSitesToTree);
                BeginInvoke(method, new object[] {value});
                return;
            }
            // Unlike FillSitesTree, nodes added here do not touch the search button or the
            // caption, even when checked.
            foreach (NGTreeNode val in value)
            {
                Tree.Nodes.Add(val);
            }
        }
        /// <summary>
        /// Gets the tree.
        /// </summary>
        /// <value>The tree.</value>
        public NGTree Tree
        {
            get
            {
                // The drop-down owns the tree. Images and checked state live there.
                return SitesDropDown.Tree;
            }
        }

        #endregion

        /// <summary>
        /// Instance of the presenter
        /// </summary>
        private LiveSearchViewPresenter _presenter;

        /// <summary>
        /// Construct the <see cref="LiveSearchView"/>
        /// </summary>
        public LiveSearchView()
        {
            InitializeComponent();
            // The accessible name gives the search button a stable identifier.
            m_SearchBtn.AccessibleName = "m_SearchBtn";
            HelpRequested += new HelpEventHandler(LiveSearchView_HelpRequested);
        }

        void LiveSearchView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The placeholder shows until the presenter fills the tree.
            SitesDropDown.Tree.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
            // Search stays off until a site is checked.
            m_SearchBtn.Enabled = false;
            // Attached before the presenter loads sites, so checks made during loading re-evaluate
            // the button.
            SitesDropDown.Tree.CheckedChanged += new EventHandler<Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>>(OnCheckedChanged);
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Enables the search.
        /// </summary>
        public override void EnableSearch()
        {
            // Both conditions are needed: the base parameters must be valid and at least one child
            // site must be checked. A null checked list counts as none.
            m_SearchBtn.Enabled = base.Presenter.ValidateParameters() && (SitesDropDown.Tree.CheckedChildrenNodes != null && SitesDropDown.Tree.CheckedChildrenNodes.Count > 0);
        }

        /// <summary>
        /// Called when [checked changed].
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="Syravex.Video.Modules.Infrastructure.Interface.EventArgs`1"/> instance containing the event data.</param>
        private void OnCheckedChanged(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode> e)
        {
            EnableSearch();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
