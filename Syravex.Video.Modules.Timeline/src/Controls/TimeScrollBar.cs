/*
 * Drives a templated ScrollBar from two DateTimeRange properties, in seconds from AvailableRange's
 * start: the viewport is VisibleRange's length and the value is its offset. Range changes push new
 * bar values with the throttler's events blocked. User scrolling arrives only through the
 * throttled event, which moves VisibleRange, keeps Position at the same fraction of the window,
 * and resyncs the bar. IsDragging mirrors mouse capture on the thumb.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Timeline.Controls
{
	[TemplatePart(Name = ElementScrollbar, Type = typeof(ScrollBar))]
    public class TimeScrollBar : Control
	{
		const string ElementScrollbar = "PART_Scrollbar";
		ScrollBar m_scrollBar = null;
		ThrottledValueChangedEvent m_valueChangedThrotteler;
		Thumb m_thumb;

		static TimeScrollBar()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeScrollBar), new FrameworkPropertyMetadata(typeof(TimeScrollBar)));
		}
		#region VisibleRange

		public DateTimeRange VisibleRange
		{
			get { return (DateTimeRange)GetValue(VisibleRangeProperty); }
			set { SetValue(VisibleRangeProperty, value); }
		}

		// Using a DependencyProperty as the backing store for VisibleRange.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty VisibleRangeProperty =
			DependencyProperty.Register("VisibleRange", typeof(DateTimeRange), typeof(TimeScrollBar), new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.AffectsArrange, OnVisibleRangeChanged));

		static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as TimeScrollBar).OnVisibleRangeChanged((DateTimeRange)e.NewValue);
		}
		
		void OnVisibleRangeChanged(DateTimeRange newRange)
		{
			RecalculateScrollBarValues();
		}
		#endregion
		#region IsDragging

		public static readonly DependencyProperty IsDraggingPositionProperty =
			DependencyProperty.Register("IsDragging", typeof(bool), typeof(TimeScrollBar), new PropertyMetadata(false));
		
		public bool IsDragging
		{
			get { return (bool)GetValue(IsDraggingPositionProperty); }
			set { SetValue(IsDraggingPositionProperty, value); }
		}
		#endregion
		#region AvailableRange

		public DateTimeRange AvailableRange
		{
			get { return (DateTimeRange)GetValue(AvailableRangeProperty); }
			set { SetValue(AvailableRangeProperty, value); }
		}

		// Using a DependencyProperty as the backing store for AvailableRange.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty AvailableRangeProperty =
			DependencyProperty.Register("AvailableRange", typeof(DateTimeRange), typeof(TimeScrollBar), new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.AffectsArrange, OnAvailableRangeChanged));

		static void OnAvailableRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as TimeScrollBar).OnAvailableRangeChanged((DateTimeRange)e.NewValue);
		}

		void OnAvailableRangeChanged(DateTimeRange newRange)
		{
			RecalculateScrollBarValues();
		}
		#endregion

		/// <summary>
		/// Does nothing until OnApplyTemplate has found the bar. BlockEvents wraps every assignment
		/// so programmatic updates do not come back as throttled scrolls. An empty range on either
		/// side zeroes and disables the bar.
		/// </summary>
		void RecalculateScrollBarValues()
		{
			if (m_scrollBar == null)
				return;
			if (AvailableRange.IsEmpty() || VisibleRange.IsEmpty())
			{
				m_valueChangedThrotteler.BlockEvents = true;
				m_scrollBar.Minimum = 0;
				m_scrollBar.Maximum = 0;
				m_scrollBar.Value = 0;
				m_scrollBar.ViewportSize = 0;
				m_scrollBar.IsEnabled = false;
				m_valueChangedThrotteler.BlockEvents = false;
				return;
			}

			m_valueChangedThrotteler.BlockEvents = true;
			m_scrollBar.Minimum = 0;
			// For example, a 3600 s available range and a 600 s window starting 1200 s in give
			// Maximum 3300, ViewportSize 600, SmallChange 60, LargeChange 600 and Value 1200. A
			// window starting before the available range gives Value 0.
			m_scrollBar.Maximum = Math.Max(1, AvailableRange.Duration.TotalSeconds - VisibleRange.Duration.TotalSeconds * 0.5);
			m_scrollBar.ViewportSize = VisibleRange.Duration.TotalSeconds;
			m_scrollBar.SmallChange = VisibleRange.Duration.TotalSeconds / 10;
			m_scrollBar.LargeChange = VisibleRange.Duration.TotalSeconds;
			m_scrollBar.Value = Math.Max(0, (VisibleRange.StartTime - AvailableRange.StartTime).TotalSeconds);
			m_scrollBar.IsEnabled = true;
			m_valueChangedThrotteler.BlockEvents = false;
			// Reading Thumb also hooks its mouse-capture handler the first time the thumb is
			// found.
			var th = Thumb;
			if (th != null)
			{
				th.ToolTip = VisibleRange.ToString();
			}
		}

		/// <summary>
		/// Looked up through PART_Track in the scroll bar's own template and cached, so the handler
		/// is attached once. It stays null, and is retried on the next call, while the template or
		/// track is missing.
		/// </summary>
		Thumb Thumb
		{
			get
			{
				if (m_thumb == null && m_scrollBar.Template != null)
				{
					var track = m_scrollBar.Template.FindName("PART_Track", m_scrollBar) as Track;
					if (track != null && track.Thumb != null)
					{
						m_thumb = track.Thumb;
            m_thumb.IsMouseCapturedChanged += new DependencyPropertyChangedEventHandler(m_scrollBar_IsMouseCapturedChanged);
					}
				}
				return m_thumb;
			}
		}

    void m_scrollBar_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      IsDragging = (sender as Control).IsMouseCaptured;
    }

    #region Position

		public static readonly DependencyProperty PositionProperty =
			DependencyProperty.Register("Position", typeof(DateTime), typeof(TimeScrollBar), new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsArrange));
    public DateTime Position
    {
			get { return (DateTime)GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
    }
		#endregion

		public override void OnApplyTemplate()
		{
			m_scrollBar = this.GetTemplateChild(ElementScrollbar) as ScrollBar;
			// The template must supply a ScrollBar named PART_Scrollbar, which the wrapper
			// subscribes to directly. The wrapper must exist before RecalculateScrollBarValues
			// sets its BlockEvents.
			m_valueChangedThrotteler = new ThrottledValueChangedEvent(m_scrollBar);
			m_valueChangedThrotteler.ThrottledValueChanged += new EventHandler<RoutedPropertyChangedEventArgs<double>>(m_valueChangedThrotteler_ThrottledValueChanged);
			RecalculateScrollBarValues();
		}

		void m_valueChangedThrotteler_ThrottledValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			double relativePosition = Double.NaN;
			// MinValue means no position. Otherwise Position keeps its fraction of the window:
			// 10:02 in 10:00–10:10 is 0.2, so moving the window to 09:30–09:40 puts Position at
			// 09:32.
			if (Position != DateTime.MinValue)
			{
				var positionValue = Position;
				DateTimeRange range = VisibleRange;
				var span = positionValue - range.StartTime;
				relativePosition = span.TotalSeconds / VisibleRange.Duration.TotalSeconds;
			}
			var visableRange = AvailableRange;
			// The scroll value is seconds from AvailableRange.StartTime; the window keeps its
			// length and only moves.
			var newStart = visableRange.StartTime.AddSeconds(e.NewValue);
			VisibleRange = new DateTimeRange(newStart, newStart.Add(VisibleRange.Duration));
			if (!double.IsNaN(relativePosition))
				Position = VisibleRange.StartTime.Add(VisibleRange.Duration.Multiply(relativePosition));

			RecalculateScrollBarValues();
		}
	}
}
