/*
 * Investigation tab built on NGStateButton, with a localized "Investigation" caption, an image and
 * a fixed width of 90. The interface's Click and MouseUp events and its Press and UnPress calls
 * forward to the base button.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Microsoft.Practices.CompositeUI.SmartParts;
	using Microsoft.Practices.ObjectBuilder;

	using Syravex.Video.Modules.Infrastructure.Interface.UI;

    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

	[SmartPart]
    public partial class InvestigationTabView : NGStateButton, IInvestigationTabView
	{
		InvestigationTabViewPresenter _presenter;

		public InvestigationTabView() : base(ReviewLocalizationManager.Instance.LocalizeString("Investigation"), "Investigation.png")
		{
			InitializeComponent();
            // Fixes the width at 90 while keeping the base height, and requests the same width.
            Size = new Size(90, Height);
            this.RequestedSize = 90;
            this.AccessibleName = "InvestigationTab";
		}

		#region IInvestigationTabView Members

		public void CancelClick()
		{
			// Sets the inherited m_CancelClick flag.
			m_CancelClick = true;
		}
		#endregion

		#region IView Members

		[CreateNew]
		public InvestigationTabViewPresenter Presenter
		{
			get { return _presenter; }
			set
			{
				_presenter = value;
				_presenter.View = this;				
				// Unlike the other views here, the presenter is readied as soon as it is injected
				// rather than in OnLoad.
				_presenter.OnViewReady();
			}
		}

		#endregion
		#region IInvestigationTabView Members
		/// <summary>
		/// Explicit interface event that attaches handlers to the control's own Click.
		/// </summary>
		event EventHandler IInvestigationTabView.Click
		{
			add
			{
				Click += value;
			}
			remove
			{
				Click -= value;
			}
		}

		event MouseEventHandler IInvestigationTabView.MouseUp
		{
			add
			{
				MouseUp += value;
			}
			remove
			{
				MouseUp -= value;
			}
		}

		void IInvestigationTabView.Press()
		{
			base.Press();
		}

		void IInvestigationTabView.UnPress()
		{
			base.UnPress();
		}

		#endregion
	}
}
