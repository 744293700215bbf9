/*
 * A templated WPF control that maps the duration of the timeline's visible range onto a slider of
 * fixed zoom steps from 5 minutes to 7 days. When VisibleRange or AvailableRange changes,
 * RecalculateSliderValues picks the matching step, limits the slider to the available range and
 * updates the tooltip. When the user moves the slider, the throttled value-changed handler
 * rebuilds VisibleRange around Position. That property change triggers RecalculateSliderValues
 * again, which keeps the slider and the range in step. The slider exists only after
 * OnApplyTemplate, so the recalculation does nothing before then, and OnApplyTemplate runs it once
 * to catch up.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Infrastructure.UI.WPF.Common;
using Infrastructure.UI.WPF.Controls;

namespace Syravex.Video.Modules.Timeline.Controls
{
    /// <summary>
    /// The template must contain a Slider named PART_Slider; each slider position is an index into
    /// ZoomLevels.
    /// </summary>
    [TemplatePart(Name = ZoomSlider.ElementSlider, Type = typeof(Slider))]
    public class ZoomSlider : Control
    {
        private const string ElementSlider = "PART_Slider";
        private Slider m_slider;
        /// <summary>
        /// Created in OnApplyTemplate around the template slider; user changes arrive through its
        /// ThrottledValueChanged event.
        /// </summary>
        private ThrottledValueChangedEvent m_valueChangedThrotteler;

        /// <summary>
        /// These are static, so they are initialised before the instance ZoomLevels array and the
        /// ZoomToolTip default that concatenate them.
        /// </summary>
        private static readonly string DAY = ReviewLocalizationManager.Instance.LocalizeString("day");
        private static readonly string DAYS = ReviewLocalizationManager.Instance.LocalizeString("days");
        private static readonly string HOUR = ReviewLocalizationManager.Instance.LocalizeString("hour");
        private static readonly string HOURS = ReviewLocalizationManager.Instance.LocalizeString("hours");
        private static readonly string MINUTES = ReviewLocalizationManager.Instance.LocalizeString("minutes");

        /// <summary>
        /// 28 steps in ascending order, indices 0 to 27; DurationToZoom depends on this order, e.g.
        /// index 0 is 5 minutes, 10 is 1 hour, 21 is 1 day and 27 is 7 days.
        /// </summary>
        private ZoomLevel[] ZoomLevels = new ZoomLevel[]{
                                                            new ZoomLevel(TimeSpan.FromMinutes(5),"5 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(6),"6 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(7),"7 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(8),"8 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(9),"9 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(10),"10 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(20),"20 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(30),"30 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(40),"40 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromMinutes(50),"50 " + MINUTES),
                                                            new ZoomLevel(TimeSpan.FromHours(1),"1 " + HOUR),
                                                            new ZoomLevel(TimeSpan.FromHours(2),"2 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(3),"3 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(4),"4 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(5),"5 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(6),"6 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(7),"7 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(8),"8 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(9),"9 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(10),"10 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromHours(12),"12 " + HOURS),
                                                            new ZoomLevel(TimeSpan.FromDays(1),"1 " + DAY),
                                                            new ZoomLevel(TimeSpan.FromDays(2),"2 " + DAYS),
                                                            new ZoomLevel(TimeSpan.FromDays(3),"3 " + DAYS),
                                                            new ZoomLevel(TimeSpan.FromDays(4),"4 " + DAYS),
                                                            new ZoomLevel(TimeSpan.FromDays(5),"5 " + DAYS),
                                                            new ZoomLevel(TimeSpan.FromDays(6),"6 " + DAYS),
                                                            new ZoomLevel(TimeSpan.FromDays(7),"7 " + DAYS)
                                                            };

      

        /// <summary>
        /// One zoom step: the width of the visible window and the localized text shown as the
        /// slider tooltip.
        /// </summary>
        public class ZoomLevel
        {
            public TimeSpan Duration;
            public string ToolTip;
            public ZoomLevel(TimeSpan duration, string tooltip)
            {
                Duration = duration;
                ToolTip = tooltip;
            }
        }


        static ZoomSlider()
        {
            // Makes the control look up its default style keyed by ZoomSlider rather than by
            // Control.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomSlider),new FrameworkPropertyMetadata(typeof(ZoomSlider)));
        }

        public ZoomSlider()
        {
	        // Each instance gets its own command that routes the integer parameter to OnZoom.
	        ZoomCommand = new ExtendedCommand<int>(OnZoom, true);
        }


        /// <summary>
        /// Identifies the <see cref="ZoomCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomCommandProperty =
                        DependencyProperty.Register("ZoomCommand",typeof(ICommand), typeof(ZoomSlider),new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the command that moves the zoom by one level
        /// </summary>
        public ICommand ZoomCommand
        {
            get { return (ICommand)GetValue(ZoomCommandProperty); }
            set { SetValue(ZoomCommandProperty, value); }
        }

        /// <summary>
        /// Ignored while the control is disabled; zero does nothing. A negative value moves one
        /// step toward longer durations (zoom out) and a positive value one step toward shorter
        /// ones, clamped to the slider limits.
        /// </summary>
        public void OnZoom(int value)
        {
            if (!IsEnabled)
                return;
            if (value < 0)
                m_slider.Value = Math.Min(m_slider.Value + 1, m_slider.Maximum);
            if (value > 0)
                m_slider.Value = Math.Max(m_slider.Value - 1, m_slider.Minimum);
        }

        public static readonly DependencyProperty VisibleRangeProperty =
                           DependencyProperty.Register("VisibleRange", typeof(DateTimeRange), typeof(ZoomSlider),
                           new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.AffectsArrange, OnVisibleRangeChanged));

        /// <summary>
        /// Gets or sets the visible range
        /// </summary>
        public DateTimeRange VisibleRange
        {
            get { return (DateTimeRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }
        private static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZoomSlider).RecalculateSliderValues();
        }

        public static readonly DependencyProperty AvailableRangeProperty =
                           DependencyProperty.Register("AvailableRange", typeof(DateTimeRange), typeof(ZoomSlider),
                           new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.AffectsArrange, OnAvailableRangeChanged));

        /// <summary>
        /// Gets or sets the Available range
        /// </summary>
        public DateTimeRange AvailableRange
        {
            get { return (DateTimeRange)GetValue(AvailableRangeProperty); }
            set { SetValue(AvailableRangeProperty, value); }
        }
        private static void OnAvailableRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZoomSlider).RecalculateSliderValues();
        }

        /// <summary>
        /// The default matches ZoomLevels[0], the text shown before any recalculation.
        /// </summary>
        public static readonly DependencyProperty ZoomToolTipProperty =
                           DependencyProperty.Register("ZoomToolTip", typeof(string), typeof(ZoomSlider),
                           new PropertyMetadata("5 " + MINUTES));

        /// <summary>
        /// Gets or sets the ToolTip for the slider, to match the name of the current zoom
        /// </summary>
        public string ZoomToolTip
        {
            get { return (string)GetValue(ZoomToolTipProperty); }
            set { SetValue(ZoomToolTipProperty, value); }
        }

        /// <summary>
        /// Does nothing until the template slider exists. An empty visible range disables the
        /// slider and leaves its limits and value unchanged.
        /// </summary>
        private void RecalculateSliderValues()
        {
            if(m_slider==null)
                return;
            var visibleRange = VisibleRange;

            if (visibleRange.IsEmpty())
            {
                m_slider.IsEnabled = false;
                return;
            }
            m_slider.Minimum = 0;
            // The maximum step is the first one that covers the whole available range, so the user
            // cannot zoom out past the data; e.g. an available range of 3 hours gives Maximum 12.
            m_slider.Maximum = Math.Min(DurationToZoom(AvailableRange.Duration),MaxZoom);
            // A zero-length visible range also disables the slider and leaves its value and
            // tooltip as they were.
            m_slider.IsEnabled = VisibleRange.Duration.TotalSeconds > 0;
            if (m_slider.IsEnabled)
            {
                // BlockEvents is set around this code-driven assignment so the throttler can hold
                // back its event for it; the change comes from VisibleRange and is not a user
                // zoom.
                m_valueChangedThrotteler.BlockEvents = true;
                // Rounds up to the nearest step; e.g. a 25-minute visible range selects index 7
                // (30 minutes).
                m_slider.Value = DurationToZoom(VisibleRange.Duration);
                m_valueChangedThrotteler.BlockEvents = false;
                // The slider value is always a whole index here, so the cast picks the step just
                // selected.
                ZoomToolTip = ZoomLevels[(int)m_slider.Value].ToolTip;
            }
        }

        public static readonly DependencyProperty PositionProperty =
                           DependencyProperty.Register("Position", typeof(DateTime), typeof(ZoomSlider),
                           new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Gets or sets the Position that is the base for the zooming
        /// </summary>
        public DateTime Position
        {
            get { return (DateTime)GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
        }


        #region Overridden Methods

        /// <summary>
        /// Picks up the slider from the template and listens to its throttled value changes.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Template setup must happen here; RecalculateSliderValues exits early while m_slider
            // is null.
            m_slider = GetTemplateChild(ElementSlider) as Slider;
            m_valueChangedThrotteler = new ThrottledValueChangedEvent(m_slider);
            m_valueChangedThrotteler.ThrottledValueChanged += new EventHandler<RoutedPropertyChangedEventArgs<double>>(m_valueChangedThrotteler_ThrottledValueChanged);
			// Applies any VisibleRange or AvailableRange set before the template existed.
			RecalculateSliderValues();
		}

        /// <summary>
        /// Handles the ThrottledValueChanged th event of the M_valueChangedThrotteler control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs{System.Double}"/> instance containing the event data.</param>
        private void m_valueChangedThrotteler_ThrottledValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // DateTime.MinValue is the property default, meaning no anchor has been set, so slider
            // moves are ignored.
            if (Position == DateTime.MinValue)
                return;

            var visibleRange = VisibleRange;

            if (visibleRange.IsEmpty())
                return;

            // Width of the newly chosen step, in seconds.
            var newDuration = ZoomToDuration((int)e.NewValue).TotalSeconds;
            var timeToMove = Position - visibleRange.StartTime;
            // Fraction of the current window that lies before Position, so Position keeps the same
            // relative place after zooming.
            var positionPercentage = timeToMove.TotalSeconds / visibleRange.Duration.TotalSeconds;
            // E.g. window 10:00-11:00 with Position 10:15 gives 0.25; a 2-hour step gives
            // 09:45-11:45. Assigning VisibleRange runs RecalculateSliderValues, which sets the
            // matching slider value and tooltip.
            VisibleRange = new DateTimeRange(Position - TimeSpan.FromSeconds(positionPercentage * newDuration), Position + TimeSpan.FromSeconds((1 - positionPercentage) * newDuration));

        }
        #endregion

        /// <summary>
        /// Index of the widest step, 27 with the current table.
        /// </summary>
        public int MaxZoom { get { return ZoomLevels.Length -1 ;} }

        /// <summary>
        /// Linear scan for the first step at least as long as the duration; anything longer than 7
        /// days maps to the last step. A zero duration maps to index 0.
        /// </summary>
        private int DurationToZoom(TimeSpan duration)
        {
            for (int i = 0; i< ZoomLevels.Length; i++)
            {
                if (ZoomLevels[i].Duration >= duration)
                    return i;
            }
            return ZoomLevels.Length -1;
       }

        private TimeSpan ZoomToDuration(int index)
        {
            // Throws for an index outside 0 to MaxZoom; callers pass slider values, which the
            // slider keeps within its limits.
            return ZoomLevels[index].Duration;
        }
        
    }




}
