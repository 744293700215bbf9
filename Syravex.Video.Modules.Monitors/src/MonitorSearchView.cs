/*
 * User control where the user enters a monitor name to search for. Typing raises
 * ResourceValueChanged. Search, Cancel and help requests are passed to the presenter, which the
 * container injects through the Presenter setter.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Monitors
{
	[SmartPart]
	public partial class MonitorSearchView : UserControl, IMonitorSearchView
	{
		private MonitorSearchViewPresenter _presenter;

		public MonitorSearchView()
		{
			InitializeComponent();

			m_MonitorExpander.AccessibleName = "m_MonitorExpander";
			m_MonitorName.AccessibleName = "m_MonitorName";
			m_MonitorExpander.Text = ReviewLocalizationManager.Instance.LocalizeString ("Monitor Name");

			m_MonitorExpander.CollapsedStateChanged += m_MonitorExpander_CollapsedStateChanged;

			this.HelpRequested += MonitorSearchView_HelpRequested;
			Init();
		}

		#region Implementation of IResourceSearchView

		public event EventHandler ResourceValueChanged;

		private void Init()
		{
			m_MonitorName.TextChanged += m_MonitorName_TextChanged;
		}

		private void m_MonitorName_TextChanged(object sender, EventArgs e)
		{
			EventHandler handler = ResourceValueChanged;
			if (handler != null)
				handler(this, e);
		}

		#endregion

		private void MonitorSearchView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			_presenter.HelpRequested();
		}

		private void m_MonitorExpander_CollapsedStateChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The presenter is told the view is ready before the base load runs, and the expander is
		/// collapsed only after it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_presenter.OnViewReady();
			base.OnLoad(e);
			m_MonitorExpander.Collapsed = true;
		}

		#region Implementation of IMonitorSearchView

		/// <summary>
		/// Text made only of whitespace counts as empty, matching the trimmed MonitorName.
		/// </summary>
		public bool IsValidData()
		{
			return !string.IsNullOrEmpty(m_MonitorName.Text.Trim());
		}

		#region Implementation of IReviewResourceSearchView

		public void Clear()
		{
			// Calls from other threads are posted to the UI thread with BeginInvoke, so Clear
			// returns before the text is actually cleared.
			if (InvokeRequired)
			{
				MethodInvoker invoker = Clear;
				BeginInvoke(invoker);
			}
			else
				m_MonitorName.Clear();
		}

		public void Search(string[] sites)
		{
			_presenter.Search(sites);
		}

		public void Cancel()
		{
			_presenter.Cancel();
		}

		#endregion

		public string MonitorName { get { return m_MonitorName.Text.Trim(); } }

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_presenter != null)
					_presenter.Dispose();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// The container sets this on creation. The setter also points the presenter back at this
		/// view, which OnLoad and the search and help handlers depend on.
		/// </summary>
		[CreateNew]
		public MonitorSearchViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}

	}
}
