/*
 * A playback progress bar built from a TrackBar, with start and end time labels on either side, a
 * recorded-time label centred below, and rewind and forward buttons. Button clicks and the public
 * Rewind and Forward methods raise the same OnRewindClick and OnForwardClick events. Every
 * TrackBar value change is passed on as OnSliderValueChanged. Mouse down and up on the TrackBar
 * keep a Dragging flag that callers can read or override. Presses on either time label are raised
 * again as this control's own MouseDown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Properties;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
	public partial class VideoProgressSlider : UserControl
	{
		public event EventHandler OnForwardClick;
		public event EventHandler OnRewindClick;
		public event EventHandler OnSliderValueChanged;

		/// <summary>
		/// Suffixes added after the localized Forward and Reverse tooltip text.
		/// </summary>
		const string LEFT_TOOLTIP = " ( <- )";
		const string RIGHT_TOOLTIP = " ( -> )";
		public event EventHandler LeftEndPointValueChange;
		public event EventHandler RightEndPointValueChange;

		/// <summary>
		/// True from a mouse press on the TrackBar until the matching release; the Dragging setter
		/// can also change it.
		/// </summary>
		bool m_Dragging = false;
		public int MaxWidth
		{
			get { return m_MaxWidth; }
			set { m_MaxWidth = value; }
		}
		/// <summary>
		/// Default of 393; this class only stores it and exposes it through MaxWidth.
		/// </summary>
		int m_MaxWidth = 393;

		private ToolTip tooltip = new ToolTip();
		public VideoProgressSlider()
		{
			InitializeComponent();

			this.m_btnForward.Click +=new EventHandler(m_btnForward_Click);
			this.m_btnRewind.Click +=new EventHandler(m_btnRewind_Click);
			m_SkinnedSlider.ValueChanged += new EventHandler(m_SkinnedSlider_ValueChange);
			m_SkinnedSlider.MouseDown += new MouseEventHandler(m_SkinnedSlider_MouseDown);
			m_SkinnedSlider.MouseUp += new MouseEventHandler(m_SkinnedSlider_MouseUp);
			m_lblStartTime.MouseDown += new MouseEventHandler(m_lblStartTime_MouseDown);
			m_lblEndTime.MouseDown += new MouseEventHandler(m_lblEndTime_MouseDown);
			// The tooltips are set only at runtime. In the designer they keep the empty strings
			// from InitializeComponent.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				m_btnForward.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Forward") + RIGHT_TOOLTIP;
				m_btnRewind.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Reverse") + LEFT_TOOLTIP;
			}
		}

		/// <summary>
		/// Lets handlers attached to this control also see presses on the label. The coordinates in
		/// e are relative to the label, not to this control.
		/// </summary>
		void m_lblEndTime_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		void m_lblStartTime_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		void m_SkinnedSlider_RightEndPointValueChange(object sender, EventArgs e)
		{
			if (RightEndPointValueChange != null)
				RightEndPointValueChange(sender, e);
		}

		void m_SkinnedSlider_LeftEndPointValueChange(object sender, EventArgs e)
		{
			if (LeftEndPointValueChange != null)
				LeftEndPointValueChange(sender, e);
		}

		void m_SkinnedSlider_MouseUp(object sender, MouseEventArgs e)
		{
			this.m_Dragging = false;
		}

		void m_SkinnedSlider_MouseDown(object sender, MouseEventArgs e)
		{
			this.m_Dragging = true;
		}

		void m_SkinnedSlider_DragEnded(object sender, EventArgs e)
		{
			m_Dragging = false;
		}

		void m_SkinnedSlider_DragStarted(object sender, EventArgs e)
		{
			m_Dragging = true;
		}

		/// <summary>
		/// TrackBar.ValueChanged fires for code that sets Value as well as for user drags, so
		/// subscribers get both; the sender is the TrackBar.
		/// </summary>
		void m_SkinnedSlider_ValueChange(object sender, EventArgs e)
		{
			if (OnSliderValueChanged != null)
				OnSliderValueChanged(sender, e);
		}

		/// <summary>
		/// Raises the same event as the rewind button, but with this control as the sender.
		/// Handlers therefore cannot rely on the sender being the button.
		/// </summary>
		public void Rewind()
		{
			if (OnRewindClick != null)
				OnRewindClick(this, EventArgs.Empty);
		}

		private void	m_btnRewind_Click(object sender, EventArgs e)
		{
			if (OnRewindClick != null)
				OnRewindClick(sender, e);
		}

		public void Forward()
		{
			if (this.OnForwardClick != null)
				OnForwardClick(this, EventArgs.Empty);
		}

		private void	m_btnForward_Click(object sender, EventArgs e)
		{
			if (OnForwardClick != null)
				OnForwardClick(sender, e);
		}

		public bool Dragging
		{
			get { return m_Dragging; }
			set { m_Dragging = value; }
		}

		/// <summary>
		/// These are pixel edges of the TrackBar in this control's coordinates, not slider values.
		/// With the designer layout, Left is 78 and Right is 78 + 246 = 324.
		/// </summary>
		public int RightEndPoint
		{
			get { return m_SkinnedSlider.Right; }
		}

		public int LeftEndPoint
		{
			get { return m_SkinnedSlider.Left; }
		}

		/// <summary>
		/// SliderValue and Value both read and write the same TrackBar.Value. Setting a value
		/// outside Minimum..Maximum throws ArgumentOutOfRangeException.
		/// </summary>
		public int SliderValue
		{
			get { return this.m_SkinnedSlider.Value; }
			set { this.m_SkinnedSlider.Value = value; }
		}

		public string StartTime
		{
			get { return this.m_lblStartTime.Text; }
			set { this.m_lblStartTime.Text = value; }
		}

		public string EndTime
		{
			get { return this.m_lblEndTime.Text; }
			set { this.m_lblEndTime.Text = value; }
		}

		public string PlayingRecordedTime
		{
			get { return this.m_lblRecordedTime.Text; }
			set
			{
				this.m_lblRecordedTime.Text = value;
			}
		}

		/// <summary>
		/// The designer sets this to 1000, and Minimum keeps the TrackBar default of 0.
		/// </summary>
		public int Maximum
		{
			get { return this.m_SkinnedSlider.Maximum; }
			set { this.m_SkinnedSlider.Maximum = value; }
		}


		public int Minimum
		{
			get { return this.m_SkinnedSlider.Minimum; }
			set { this.m_SkinnedSlider.Minimum = value; }
		}


		public int Value
		{
			get { return this.m_SkinnedSlider.Value; }
			set { m_SkinnedSlider.Value = value; }
		}

		/// <summary>
		/// Centres the recorded-time label horizontally and keeps its Y position, using integer
		/// division. For example, Width 401 and label width 113 give 200 - 56 = 144.
		/// </summary>
		private void VideoProgressSlider_SizeChanged(object sender, EventArgs e)
		{
			this.m_lblRecordedTime.Location = new Point((Width / 2) - (this.m_lblRecordedTime.Width / 2), m_lblRecordedTime.Location.Y);
		}

		/// <summary>
		/// Gives callers the rewind and forward buttons themselves, for example to change their
		/// image or tooltip.
		/// </summary>
		public XPButton BtnRewind
		{
			get { return m_btnRewind; }
		}

		public XPButton BtnForward
		{
			get { return m_btnForward; }
		}
	}
}
