/*
 * Contract for a view that edits a query time range. It exposes start and end date and time
 * pickers, stop date and time text boxes, and a duration type with a numeric amount. Radio buttons
 * choose between manual, duration/stop time and continuous playback, and between workstation and
 * site time zones.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    public interface IRecordedQueryTimeView
    {
        DateTimePicker StartDateTimePicker { get; }
        DateTimePicker StartTimePicker { get; }
        DateTimePicker EndDateTimePicker { get; }
        DateTimePicker EndTimePicker { get; }
        DateTime LocalTime { get; }
        TextBox StopDateTextBox { get; }
        TextBox StopTimeTextBox { get; }
        ComboBox DurationType { get; }
        NumericUpDown DurationPicker { get; }
        XPButton ResetBtn { get; }
        RadioButton ManualCheckBox { get; }
        RadioButton WorkstationTimeZoneBtn { get; }
        RadioButton SiteTimeZoneBtn { get; }
        RadioButton DurationStopTime { get; }
        RadioButton ContinuousPlaybackBtn { get; }
        void UpdateStartTime(DateTime startTime);
        void UpdateEndTimeText(DateTime endTime);
        void SetSyncGroupVisibility(bool p);
    }
}
