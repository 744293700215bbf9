/*
 * Hosts the live pane layout: a top area and a navigation-plus-center area in a horizontal split,
 * with a bottom strip docked below. The presenter is injected through the Presenter property,
 * which also links it back to this view. OnLoad uses that presenter, so it must be set before the
 * control loads. OnLoad tells the presenter the view is ready and subscribes to the
 * CollapseExpandLiveView topic. RegisterWorkSpaces publishes the four deck workspaces on the root
 * work item under fixed names. The skin's colors and bottom padding are applied again whenever the
 * skin changes.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveViewPaneView : UserControl, ILiveViewPaneView, ISkinnableControl
    {
		#region Data Members
		System.Drawing.Drawing2D.LinearGradientBrush m_Brush = null;
		System.Drawing.Drawing2D.ColorBlend m_BackgroundBlend = null;

		private LiveViewPaneViewPresenter _presenter;
		#endregion

		#region Contructors
		public LiveViewPaneView()
		{
			InitializeComponent();
			InitSkin();

			SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

			// Sets each right-edge height to the control's own height as laid out by
			// InitializeComponent.
			ngTriangleShape1.RightHeight = ngTriangleShape1.Height;
			ngTriangleControlContainer1.RightHeight = ngTriangleControlContainer1.Height;
		}
		#endregion

		void Instance_SkinChanged(object sender, EventArgs e)
		{
			InitSkin();
		}

		public void InitSkin()
		{
			BackColor = SkinManager.Instance.GetColor("LiveViewPaneView", "BackgroundColor");
			// The bottom strip gets a 7-pixel left and right margin only when the skin sets the
			// NGHotLabel AddMargin flag.
			if (SkinManager.Instance.GetBool("NGHotLabel", "AddMargin"))
				panel2.Padding = new Padding(7, 0, 7, 0);
			else
				panel2.Padding = new Padding(0);

			Invalidate();
		}

		protected override void OnLoad(EventArgs e)
		{
			_presenter.OnViewReady();
			RegisterToEvents();

			base.OnLoad(e);
		}


		private void RegisterToEvents()
		{
			// The handler is named by a string, so renaming OnLiveViewCollapseExpand breaks this
			// subscription silently.
			this._presenter.WorkItem.EventTopics["CollapseExpandLiveView"].AddSubscription(this, 
									"OnLiveViewCollapseExpand", this._presenter.WorkItem, ThreadOption.UserInterface);
		}

		#region ILiveViewPaneView Members

		public void RegisterWorkSpaces()
		{
			this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneTopDeckWorkspace,
				"LiveViewPaneTopWorkspace");
			this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_NavigationWorkspace,
				"LiveViewPaneNavigationWorkspace");
			this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneCenterDeckWorkspace,
				"LiveViewPaneCenterWorkspace");
			this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneBottomDeckWorkspace,
				"LiveViewPaneBottomWorkspace");
		}

		#endregion
		

		public void OnLiveViewCollapseExpand(object sender, EventArgs e)
		{
			// Each event flips the top area's state, so two events in a row restore it.
			splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
		}

		#region Presenter
		[CreateNew]
		public LiveViewPaneViewPresenter Presenter
		{
			get { return _presenter; }
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}
		#endregion
	}
}
