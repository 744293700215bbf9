/*
 * Draws a horizontal time scale for Start–End: a background strip, then tick lines with date/time
 * labels at calendar-aligned intervals. Each render picks the finest unit and multiple whose pixel
 * spacing exceeds a measured label's width plus 30 px. It then walks from midnight of the day
 * before Start in that step and labels the ticks that fall inside the control's width. Label
 * patterns are static fields shared by every ruler. The static constructor seeds them from the
 * date/time service's culture and 12/24-hour setting, and UpdateTimeFormats can replace them
 * later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using DrawingContext = System.Windows.Media.DrawingContext;
using System.Diagnostics;
using System.Globalization;

namespace Syravex.Video.Modules.Timeline.Controls
{
	public class TimeRuler : Control
	{
		static DateTimeFormatInfo m_dateTimeFormatInfo = null;
		static string DateOnlyFormat = "d";
		static string DateTimeWithSecondsFormat = "G";
		static string TimeWithSecondsFormat = "T";
		static string DateTimeWithoutSecondsFormat = "g";
		static string TimeWithoutSecondsFormat = "t";
		/// <summary>
		/// StepType values in reverse declaration order (Seconds, Minutes, Hours, Days, Weeks,
		/// None), so CalculateStepFormatAndDuration tries the finest unit first.
		/// </summary>
		Array m_reversedStepType;
		TimeSpan m_lastDuration = TimeSpan.Zero;

    static TimeRuler()
		{
			StartProperty = DependencyProperty.Register("Start", typeof(DateTime), typeof(TimeRuler), new FrameworkPropertyMetadata(DateTime.UtcNow, FrameworkPropertyMetadataOptions.AffectsRender));
			RulerBackgroundProperty = DependencyProperty.Register("RulerBackground", typeof(Brush), typeof(TimeRuler), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
			TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(TimeRuler), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
			TicksPenProperty = DependencyProperty.Register("TicksPen", typeof(Pen), typeof(TimeRuler), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));
			RulerHeightProperty = DependencyProperty.Register("RulerHeight", typeof(double), typeof(TimeRuler), new FrameworkPropertyMetadata(19d, FrameworkPropertyMetadataOptions.AffectsRender));
			EndProperty = DependencyProperty.Register("End", typeof(DateTime), typeof(TimeRuler), new FrameworkPropertyMetadata(DateTime.UtcNow, FrameworkPropertyMetadataOptions.AffectsRender));
 			DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRuler), new FrameworkPropertyMetadata(typeof(TimeRuler)));

			// Runs once, when the type is first used, so the patterns reflect the service's
			// settings at that moment. Without the service, the single-letter standard specifiers
			// declared above stay in effect.
			Infrastructure.Interface.Services.IDateTimeManagerService dateTimeService = Infrastructure.Interface.Helpers.ReviewHelper.Instance.WorkItem.Services.Get<Infrastructure.Interface.Services.IDateTimeManagerService>();
			if (dateTimeService != null)
				UpdateTimeFormats(dateTimeService.CultureInfo, dateTimeService.Is24);
		}
    #region Public dependency properties
    public TimeSpan Duration { get; private set; }

		public DateTime Start
		{
			get { return (DateTime)GetValue(StartProperty); }
			set { SetValue(StartProperty, value); }
		}
		
		public static readonly DependencyProperty StartProperty;

		public Brush RulerBackground
		{
			get { return (Brush)GetValue(RulerBackgroundProperty); }
			set { SetValue(RulerBackgroundProperty, value); }
		}

		public static readonly DependencyProperty RulerBackgroundProperty;

		public Brush TextColor
		{
			get { return (Brush)GetValue(TextColorProperty); }
			set { SetValue(TextColorProperty, value); }
		}

		public static readonly DependencyProperty TextColorProperty;

		public Pen TicksPen
		{
			get { return (Pen)GetValue(TicksPenProperty); }
			set { SetValue(TicksPenProperty, value); }
		}

		public static readonly DependencyProperty TicksPenProperty;

		public double RulerHeight
		{
			get { return (double)GetValue(RulerHeightProperty); }
			set { SetValue(RulerHeightProperty, value); InvalidateVisual(); }
		}
		public static readonly DependencyProperty RulerHeightProperty;

    public DateTime End
		{
			get { return (DateTime)GetValue(EndProperty); }
			set { SetValue(EndProperty, value); }
		}
    public static readonly DependencyProperty EndProperty;

		#endregion

		public TimeRuler()
		{
			// Gives a five-minute window ending now in UTC, replacing the registered defaults,
			// which set Start and End to the same instant.
			End = DateTime.UtcNow;
			Start = End - TimeSpan.FromMinutes(5);
			m_reversedStepType = Enum.GetValues(typeof(StepType));
			Array.Reverse(m_reversedStepType);
		}

		/// <summary>
		/// With bIs24, every 'h' becomes 'H' and every 't' is removed; for example, "h:mm tt"
		/// becomes "H:mm " with the trailing space kept.
		/// </summary>
		public static string Adjust24Hours(string timeformat, bool bIs24)
		{
			// adjust the format
			if (bIs24)
			{
				timeformat = timeformat.Replace("h", "H");
				timeformat = timeformat.Replace("t", "");
			}
			return timeformat;
		}

		public static void UpdateTimeFormats(CultureInfo culterInfo, bool bIs24)
		{
			try
			{
				// Each pattern is the first one the culture lists for that specifier. Assignments
				// run in order, so an exception part way leaves the earlier fields updated, and a
				// null culture fails here before anything changes. Rulers are not invalidated, so
				// they pick up new patterns on their next render.
				TimeRuler.m_dateTimeFormatInfo = culterInfo.DateTimeFormat;
				TimeRuler.DateOnlyFormat = m_dateTimeFormatInfo.GetAllDateTimePatterns('d')[0];
				TimeRuler.DateTimeWithSecondsFormat = TimeRuler.Adjust24Hours(m_dateTimeFormatInfo.GetAllDateTimePatterns('G')[0], bIs24);
				TimeRuler.TimeWithSecondsFormat = TimeRuler.Adjust24Hours(m_dateTimeFormatInfo.GetAllDateTimePatterns('T')[0], bIs24);
				TimeRuler.DateTimeWithoutSecondsFormat = TimeRuler.Adjust24Hours(m_dateTimeFormatInfo.GetAllDateTimePatterns('g')[0], bIs24);
				TimeRuler.TimeWithoutSecondsFormat = TimeRuler.Adjust24Hours(m_dateTimeFormatInfo.GetAllDateTimePatterns('t')[0], bIs24);
			}
			catch (Exception ex)
			{
				Infrastructure.Interface.Helpers.ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.ToString());
			}
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			// Every pixel conversion below divides by Duration, so it must be refreshed before any
			// of them run.
			Duration = End - Start;
			var actualRulerHeight = RulerHeight;
			drawingContext.DrawRectangle(RulerBackground, null, new Rect(0, 0, ActualWidth, actualRulerHeight));

			// A Start of MinValue means no range: only the background strip is drawn.
			if (Start == DateTime.MinValue)
				return;

			if (m_lastDuration != Duration)
			{
				m_lastDuration = Duration;
			}
			// Draw steps
			StepType stepType;
			string dateFormat = string.Empty;
			int step = 1;
			// Returns false when no step is wide enough, for example with zero ActualWidth or End
			// before Start (every width is then zero or negative), and then only the background
			// shows.
			if (CalculateStepFormatAndDuration(out stepType, out dateFormat, out step))
			{
				DrawStep(drawingContext, stepType, dateFormat, step);
			}
		}

		// Enum for different logarithmic steps
		enum StepType
		{
			None,
			Weeks,
			Days,
			Hours,
			Minutes,
			Seconds
		}
		// Lowers the StepType enum by one step
		StepType LowerStepType(StepType stepType)
		{
			return (StepType)(((int)stepType) - 1);
		}

		#region private helper methods
		double GetXPositionByTime(DateTime time)
		{
			// Linear map where Start is 0 and End is ActualWidth, and earlier times give negative
			// values; for example, 150 s into a 5-minute, 600 px ruler gives 300 px.
			return ActualWidth * (time - Start).TotalMilliseconds / Duration.TotalMilliseconds;
		}

		double GetDurationWidthInPixels(TimeSpan time)
		{
			return ActualWidth * time.TotalMilliseconds / Duration.TotalMilliseconds;
		}

		Typeface m_font = new Typeface("Verdana");
		public FormattedText FormatText(string val)
		{
			return new FormattedText(val, System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight
									  , m_font, 11, TextColor);
		}

		/// <summary>
		/// None and unlisted values throw; callers pass Days or a type chosen by
		/// CalculateStepFormatAndDuration, which skips None.
		/// </summary>
		DateTime Step(StepType stepType, DateTime timeStamp, int val)
		{
			switch (stepType)
			{
				case StepType.Weeks:
            return timeStamp.AddMonths(val);
				case StepType.Days:
            return timeStamp.AddDays(val);
				case StepType.Hours:
            return timeStamp.AddHours(val);
				case StepType.Minutes:
            return timeStamp.AddMinutes(val);
				case StepType.Seconds:
            return timeStamp.AddSeconds(val);
				default:
					throw new NotImplementedException();
			}
		}

		double StepInPixels(StepType stepType, int val)
		{
			switch (stepType)
			{
				case StepType.Weeks:
					return GetDurationWidthInPixels(TimeSpan.FromDays(val * 7));
				case StepType.Days:
					return GetDurationWidthInPixels(TimeSpan.FromDays(val));
				case StepType.Hours:
					return GetDurationWidthInPixels(TimeSpan.FromHours(val));
				case StepType.Minutes:
					return GetDurationWidthInPixels(TimeSpan.FromMinutes(val));
				case StepType.Seconds:
					return GetDurationWidthInPixels(TimeSpan.FromSeconds(val));
				default:
					throw new NotImplementedException();
			}
		}

		#endregion
		#region drawing prviate methods

		void DrawStep(DrawingContext drawingContext, StepType stepType, string dateFormat, int step)
		{
			var actualRulerHeight = RulerHeight;

			// Counting from midnight of the day before Start makes ticks land on whole multiples
			// of the step, such as even 2-minute marks, rather than on Start itself.
			DateTime startPosition = Step(StepType.Days, Start.Date, -1);
			double stepInPixels = StepInPixels(stepType, step);
			double xPosition = GetXPositionByTime(startPosition);
			// Whole steps from that midnight to Start, skipped in one jump. With Start at 10:03:20
			// and 2-minute steps, the gap is 2043.33 minutes, and floor(2043.33 / 2) = 1021 steps
			// lands on 10:02, just left of the visible area.
			int startstepposition = (int)Math.Floor(Math.Abs(xPosition) / stepInPixels);
			startPosition = Step(stepType, startPosition, step * startstepposition);
      int c = 0;
			const int maxSteps = 100;
			bool prevDateDraw = false;
    	// Ends past End or after 100 iterations; off-screen iterations count toward that cap too.
    	for (; startPosition <= End && c < maxSteps; c++)
			{
				xPosition = GetXPositionByTime(startPosition);

				DateTime prevDate = startPosition;
				if (xPosition >= 0 && xPosition < ActualWidth)
				{
					string stepdateFormat = dateFormat;
					// For types from Days on, a date-time label is cut to the matching time-only
					// pattern unless the previous step crossed into a new date. As a result, only
					// ticks that start a date keep the full label, drawn in bold.
					bool fullDate = !RemoveDateIfApplicable(stepType, prevDateDraw, ref stepdateFormat);

					drawingContext.DrawLine(TicksPen, new Point(xPosition, 4), new Point(xPosition, actualRulerHeight));
					var txt = FormatText(prevDate.ToString(stepdateFormat));
					if (fullDate)
						txt.SetFontWeight(FontWeights.Bold);
					drawingContext.DrawText(txt, new Point(xPosition + 2, actualRulerHeight - txt.Height - 2));
				}
				startPosition = Step(stepType, startPosition, step);
				// Becomes the "fulldate" argument for the next tick: true when this step moved
				// onto another date.
				prevDateDraw = prevDate.Date != startPosition.Date;
			}
    }

		static bool RemoveDateIfApplicable(StepType stepType, bool fulldate, ref string stepdateFormat)
		{
			if ( (!fulldate && stepType >= StepType.Days) && (stepdateFormat == DateTimeWithSecondsFormat))
			{
				stepdateFormat = TimeWithSecondsFormat;
				return true;
			}
			if ((!fulldate && stepType >= StepType.Days) && (stepdateFormat == DateTimeWithoutSecondsFormat))
			{
				stepdateFormat = TimeWithoutSecondsFormat;
				return true;
			}
			return false;
		}

		readonly TimeSpan[] dayssteps = new[] { TimeSpan.FromDays(1), TimeSpan.FromDays(2), TimeSpan.FromDays(5), TimeSpan.FromDays(10), TimeSpan.FromDays(20), TimeSpan.FromDays(30) };
		readonly TimeSpan[] hourssteps = new[] { TimeSpan.FromHours(1), TimeSpan.FromHours(2), TimeSpan.FromHours(3), TimeSpan.FromHours(4), TimeSpan.FromHours(6), TimeSpan.FromHours(8), TimeSpan.FromHours(12) };
		readonly TimeSpan[] minsteps = new[] { TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(2.5), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(30) };
		readonly TimeSpan[] secondssteps = new[] { TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(20), TimeSpan.FromSeconds(30) };

		void GetFormatsAndSteps(StepType stepType, out string[] formats, out TimeSpan[] steps)
		{
			switch (stepType)
			{
				case StepType.Weeks:
					formats = new[] { DateOnlyFormat };
					steps = new[] { TimeSpan.FromDays(7) };
					return;
				case StepType.Days:
					formats = new[] { DateOnlyFormat };
					steps = dayssteps;
					return;
				case StepType.Hours:
					formats = new[] { DateTimeWithoutSecondsFormat };
					steps = hourssteps;
					return;
				case StepType.Minutes:
					formats = new[] { DateTimeWithoutSecondsFormat };
					steps = minsteps;
					return;
				case StepType.Seconds:
					formats = new[] { DateTimeWithSecondsFormat };
					steps = secondssteps;
					return;
				default:
					throw new NotImplementedException();
			}
		}

		bool CalculateStepFormatAndDuration(out StepType stepType, out string dateFormat, out int step)
		{
			stepType = StepType.None;
			dateFormat = string.Empty;
			step = 1;
			// Types run finest first and steps shortest first, so the first fit is the finest
			// readable spacing. On a 600 px, 5-minute ruler with 100 px labels, seconds fail (30 s
			// is 60 px), 1 min (120 px) misses the 130 px bar, and 2 min (240 px) is chosen.
			foreach (StepType val in m_reversedStepType)
			{
				if (val == StepType.None)
					continue;
				TimeSpan[] steps = null;
				string[] formats = null;
				GetFormatsAndSteps(val, out formats, out steps);
				foreach (string format in formats)
				{
					var textWidth = FormatText(DateTime.UtcNow.ToString(format)).Width;
					foreach (TimeSpan stepDuration in steps)
					{
						var stepWidth = GetDurationWidthInPixels(stepDuration);
						if (stepWidth > textWidth + 30)
						{
							dateFormat = format;
							stepType = val;
							// Multiple of the table's first entry, truncated by integer division:
							// 6 h gives 6, and 2.5 min gives 2, although 2.5 min was the width
							// tested.
							step = (int)(stepDuration.Ticks / steps[0].Ticks);
							return true;
						}
					}
				}
			}
			return false;
		}


		#endregion
	}
}
