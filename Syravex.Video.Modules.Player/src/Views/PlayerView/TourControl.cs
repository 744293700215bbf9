/*
 * A small strip of three buttons (previous, start/stop, next) that controls a camera tour. The
 * previous and next clicks are passed straight on as the control's own events. The start/stop
 * click first flips the automatic-mode flag and swaps the button image, and only then raises its
 * event. The mode starts out as automatic.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
	public partial class TourControl : UserControl
	{
		public event EventHandler TourNextClicked;
		public event EventHandler TourPrevClicked;
        public event EventHandler TourAutoManualClicked;
		/// <summary>
		/// Starts true and is inverted on every start/stop click; the AutomaticMode property can
		/// also set it.
		/// </summary>
		bool		m_AutomaticMode = true;

		public TourControl()
		{

			InitializeComponent();

            m_btnAutoManual.Click += new System.EventHandler(this.m_btnAutoManual_Click);
			
            m_btnNext.Click +=new EventHandler(m_btnNext_Click);
            m_btnPrev.Click += new EventHandler(m_btnPrev_Click);

			// Tooltips are localized only outside design mode, so the designer does not call the
			// localization singleton.
			if (!DesignMode)
			{
				m_btnAutoManual.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Start/Stop Tour");
				m_btnNext.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Next Camera");
				m_btnPrev.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Previous Camera");
			}
		}


		/// <summary>
		/// Passes on the clicked button as the sender, not this control.
		/// </summary>
		void	m_btnPrev_Click(object sender, EventArgs e)
		{
			if (TourPrevClicked != null)
				TourPrevClicked(sender, e);
		}


		void	m_btnNext_Click(object sender, EventArgs e)
		{
			if (TourNextClicked != null)
				TourNextClicked(sender, e);
		}


		void	m_btnAutoManual_Click(object sender, EventArgs e)
		{
			// The flag is flipped before the event is raised, so handlers that read AutomaticMode
			// already see the new mode.
			m_AutomaticMode = !m_AutomaticMode;
			if (m_AutomaticMode)
				SetAutoImage();
			else
				SetManualImage();
            if (TourAutoManualClicked != null)
                TourAutoManualClicked(sender, e);
		}
			

		/// <summary>
		/// Used after switching into automatic mode; loads the image by name through ReviewHelper.
		/// </summary>
		public void SetAutoImage()
		{
			this.m_btnAutoManual.Image = ReviewHelper.Instance.GetImage(@"xpButtonManual.Image.gif");
		}

		public void SetManualImage()
		{
			this.m_btnAutoManual.Image = ReviewHelper.Instance.GetImage(@"TourAuto.gif");
		}

		/// <summary>
		/// The setter changes only the flag. The button image stays as it is until SetAutoImage or
		/// SetManualImage is called.
		/// </summary>
		public bool AutomaticMode
		{
			get { return m_AutomaticMode; }
			set { m_AutomaticMode = value; }
		}
	}


}
