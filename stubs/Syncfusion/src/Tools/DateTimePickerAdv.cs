// Stand-in for the Syncfusion DateTimePickerAdv and its MonthCalendarAdv, written from the callers: a
// WinForms DateTimePicker (which draws and edits the value) with the Calendar settings object the designer
// code fills, and a BorderStyle/BorderColor it draws itself.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>The drop-down calendar settings of a DateTimePickerAdv.</summary>
    public class MonthCalendarAdv : MonthCalendar, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>A calendar with its None and Today buttons.</summary>
        public MonthCalendarAdv()
        {
            NoneButton = new ButtonAdv { Text = "None" };
            TodayButton = new ButtonAdv { Text = "Today" };
            MinValue = DateTimePicker.MinimumDateTime;
        }

        /// <summary>The None button.</summary>
        public ButtonAdv NoneButton { get; private set; }
        /// <summary>The Today button.</summary>
        public ButtonAdv TodayButton { get; private set; }
        /// <summary>Allow several dates to be selected.</summary>
        public bool AllowMultipleSelection { get { return MaxSelectionCount > 1; } set { MaxSelectionCount = value ? 7 : 1; } }
        /// <summary>Earliest date.</summary>
        public DateTime MinValue { get { return MinDate; } set { MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; } }
        /// <summary>Selected dates.</summary>
        public DateTime[] SelectedDates
        {
            get { return new[] { SelectionStart }; }
            set { if (value != null && value.Length > 0) SetDate(value[0]); }
        }
        /// <summary>Culture of the calendar (kept).</summary>
        public CultureInfo Culture { get; set; }
        /// <summary>Height of the button row (kept).</summary>
        public int BottomHeight { get; set; }
        /// <summary>Font of the days (kept).</summary>
        public Font DaysFont { get; set; }
        /// <summary>Font of the week days (kept).</summary>
        public Font WeekFont { get; set; }
        /// <summary>Background of the days header (kept).</summary>
        public BrushInfo DaysHeaderInterior { get; set; }
        /// <summary>Background of the week row (kept).</summary>
        public BrushInfo WeekInterior { get; set; }
        /// <summary>Grid lines between days (kept).</summary>
        public GridBorderStyle GridLines { get; set; }
        /// <summary>Header height (kept).</summary>
        public int HeaderHeight { get; set; }
        /// <summary>Header colour (kept).</summary>
        public Color HeaderStartColor { get; set; }
        /// <summary>Scroll button size (kept).</summary>
        public Size ScrollButtonSize { get; set; }
        /// <summary>Size to the content (kept).</summary>
        public bool SizeToFit { get; set; }
        /// <summary>Colour scheme (kept).</summary>
        public VisualStyle Style { get; set; }
    }

    /// <summary>A DateTimePicker with a settings calendar and a drawn border.</summary>
    public class DateTimePickerAdv : DateTimePicker, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        private readonly MonthCalendarAdv m_Calendar = new MonthCalendarAdv();
        private CultureInfo m_Culture = CultureInfo.CurrentCulture;

        /// <summary>A picker with the current culture.</summary>
        public DateTimePickerAdv() { BorderColor = SystemColors.ControlDark; UseCurrentCulture = true; }

        /// <summary>The drop-down calendar settings.</summary>
        public MonthCalendarAdv Calendar { get { return m_Calendar; } }
        /// <summary>Background brush (kept).</summary>
        public BrushInfo BackgroundColor { get; set; }
        /// <summary>Border colour.</summary>
        public Color BorderColor { get; set; }
        /// <summary>Border style.</summary>
        public BorderStyle BorderStyle { get; set; }
        /// <summary>Look of a 3D border (kept).</summary>
        public Border3DStyle Border3DStyle { get; set; }
        /// <summary>Culture of the text.</summary>
        public CultureInfo Culture { get { return m_Culture; } set { m_Culture = value ?? CultureInfo.CurrentCulture; } }
        /// <summary>Use the current culture instead of Culture.</summary>
        public bool UseCurrentCulture { get; set; }
        /// <summary>Drop-down button image (kept).</summary>
        public Image DropDownImage { get; set; }
        /// <summary>Keyboard entry mode (kept).</summary>
        public bool IsKeyboardEntry { get; set; }
        /// <summary>Show the None button (kept).</summary>
        public bool NoneButtonVisible { get; set; }
        /// <summary>Value changes while read-only (kept).</summary>
        public bool ReadOnlyValueChange { get; set; }
        /// <summary>Show the drop-down button (kept; ShowUpDown chooses the spin buttons).</summary>
        public bool ShowDropButton { get; set; }
        /// <summary>Colour scheme (kept).</summary>
        public VisualStyle Style { get; set; }
        /// <summary>Draw with the system theme (kept).</summary>
        public bool ThemesEnabled { get; set; }
    }
}
