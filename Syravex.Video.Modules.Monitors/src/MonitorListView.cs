/*
 * Shows sites and monitors in a checkbox tree and leaves the data work to a presenter. The
 * presenter arrives through the Presenter setter, which links it back to this view. On load the
 * tree shows a loading item before the presenter is told the view is ready. FillSitesTree replaces
 * the tree contents on the UI thread, and OK passes the checked nodes to the presenter's Save.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Monitors
{
    [SmartPart]
    public partial class MonitorListView : UserControl, IMonitorListView
    {
        #region Class member
        private MonitorListViewPresenter _presenter;
        private object m_VideoObject;
        #endregion Class

        #region Constructors and Destructor


        #region Constructors
        public MonitorListView()
        {
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();

            // Localization and the expand handler are applied only outside the designer.
            if (!DesignMode)
            {
                this.m_HeaderLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Check the monitors that will display video:");

                this.m_OKButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
                this.m_CancelButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");

                m_Tree.BeforeExpand += new TreeViewAdvCancelableNodeEventHandler(m_Tree_BeforeExpand);
            }

            this.HelpRequested += new HelpEventHandler(MonitorListView_HelpRequested);
        }

        private void MonitorListView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Relies on the presenter having already been injected through Presenter.
            _presenter.HelpRequested();
        }

        #endregion Constructors

        [CreateNew]
        public MonitorListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The back-link lets the presenter call view members such as FillSitesTree and
                // Tree.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The placeholder fills the tree while the presenter works, until FillSitesTree clears
            // it.
            m_Tree.ShowLoadingItem("Loading...");
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        #endregion

        private void m_OKButton_Click(object sender, System.EventArgs e)
        {
            // Only the tree's checked child nodes are handed to Save.
            IList<NGTreeNode> chosenItems = m_Tree.CheckedChildrenNodes;

            _presenter.Save(chosenItems);
        }

		#region IMonitorListView Members
	    
		public void FillSitesTree(NGTreeNode[] value)
		{
			if(InvokeRequired)
			{
				// Off the UI thread, the call re-posts itself with BeginInvoke and returns at
				// once, so the caller does not wait for the fill.
				this.BeginInvoke(new GenericEventHandler<NGTreeNode[]>(FillSitesTree), new object[] { value });
				return;
			}

			TreeNodeAdvCollection nodeCollection = (TreeNodeAdvCollection) m_Tree.Nodes;
			// Clearing first makes each call replace the tree rather than append to it.
			nodeCollection.Clear();
			foreach (NGTreeNode ngNode in value)
			{
                m_Tree.Add(null, ngNode, true);
			}

			if (m_Tree.Nodes.Count > 0)
			{
				// Only the first root node is expanded fully.
				m_Tree.Nodes[0].ExpandAll();
			}

			// Runs after all nodes are in the tree, on the UI thread.
			_presenter.AddMonitorsToSite();
		}
				
		public object VideoObject
		{
			get { return m_VideoObject; }
			set 
			{ 
				m_VideoObject = value; 
			}
		}

        public NGTree Tree
        {
            get { return m_Tree; }
        }

        #endregion
    }
}
