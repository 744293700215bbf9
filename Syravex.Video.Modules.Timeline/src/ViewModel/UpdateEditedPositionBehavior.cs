/*
 * Links a DateTimePickerControl to the timeline view model so the user can type a position and
 * confirm it. The Position property is pushed into the picker only while no edit is in progress.
 * Focus or text input starts an edit. Return checks the typed value, moves VisibleRange if needed,
 * sets Position and syncs the groups. Escape and loss of focus put the view model's position back.
 * Invalid input is reverted and a localized message is shown in PopupMessage for three seconds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Timeline.Controls;

namespace Syravex.Video.Modules.Timeline.ViewModel
{
    public class UpdateEditedPositionBehavior : Behavior<FrameworkElement>, INotifyPropertyChanged
    {
        private string m_dispalyMessage = string.Empty;

        private TimeLineViewModel m_viewModel;
        public static readonly DependencyProperty PositionProperty =
           DependencyProperty.Register("Position", typeof(DateTime), typeof(UpdateEditedPositionBehavior),
           new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.None, OnPositionChanged));

        public static readonly DependencyProperty PopupMessageProperty =
        DependencyProperty.Register("PopupMessage", typeof(Popup), typeof(UpdateEditedPositionBehavior), new PropertyMetadata(null));
        public DateTime Position
        {
            get { return (DateTime)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as UpdateEditedPositionBehavior).OnPositionChanged();
        }
            
        private void OnPositionChanged()
        {
            // While the user is editing, incoming Position changes are ignored so they do not
            // overwrite the text being typed.
            if(!m_isBeingEdited)
                (AssociatedObject as DateTimePickerControl).Value =Position;
        }

        private DateTimePickerControl m_dateTimePicker;

        private bool m_isBeingEdited;

        public Popup PopupMessage
        {
            get { return (Popup) GetValue(PopupMessageProperty); }
            set { SetValue(PopupMessageProperty, value); }
        }
        
        /// <summary>
        /// The value is localized on set, and PropertyChanged lets bindings on the popup text
        /// update.
        /// </summary>
        public string DisplayMessage
        {
            get { return m_dispalyMessage; }
            set
            {
                m_dispalyMessage = ReviewLocalizationManager.Instance.LocalizeString(value);
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DisplayMessage"));
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
            AssociatedObject.LostFocus += (sender, e) =>
            {
                m_isBeingEdited = false;
                UndoChanges();
            };

            AssociatedObject.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Return)
                {
                    UpdatePosition();
                    RemoveFocus(m_dateTimePicker);
                    m_isBeingEdited = false;
                }
                else if (e.Key == Key.Escape)
                {
                    UndoChanges();
                    RemoveFocus(m_dateTimePicker);
                    m_isBeingEdited = false;
                }
            };

            AssociatedObject.PreviewTextInput += (sender, e) =>
            {
                m_isBeingEdited = true;
            };

            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            
            // AssociatedObject must be a DateTimePickerControl, or this cast throws when the
            // behavior is attached.
            m_dateTimePicker = (DateTimePickerControl)AssociatedObject;
        }

        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
        {
            m_isBeingEdited = true;
        }

        private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A data context that is not a TimeLineViewModel leaves m_viewModel null, and
            // UpdatePosition then does nothing.
            m_viewModel = (e.NewValue as TimeLineViewModel);
        }

        /// <summary>
        /// Returns false when the date manager says the date is on a DST start in the workstation
        /// time zone, so such times are rejected.
        /// </summary>
        private bool IsDSTAvailable(DateTime date)
        {
            bool result = true;
            var timeZoneInformation = ReviewHelper.Instance.DateTimeManager.GetWorkstationTimeZone();
            bool isOnDSTStart = ReviewHelper.Instance.DateTimeManager.IsOnDSTStart(date, timeZoneInformation);
            if (isOnDSTStart)
            {
                result = false;
            }
            return result;
        }

        private void UpdatePosition()
        {
            DateTime? position = m_dateTimePicker.Value;
            if (position.HasValue && m_viewModel != null)
            {
                if (m_viewModel.AvailableRange.Contains(position.Value))
                {
                    if (IsDSTAvailable(position.Value))
                    {
                        // If the new time is off-screen, the visible window is re-centred on it
                        // with the same length. For example, with a 10-minute range and 12:00, it
                        // becomes 11:55–12:05. If the available start is 11:58, only the start is
                        // pinned, giving 11:58–12:08.
                        if (!m_viewModel.VisibleRange.Contains(position.Value))
                        {
                            TimeSpan vRange = m_viewModel.VisibleRange.Duration;
                            var startTime = position.Value.Subtract(vRange.Multiply(0.5));
                            var end = position.Value.Add(vRange.Multiply(0.5));
                            if (startTime <= m_viewModel.AvailableRange.StartTime)
                            {
                                startTime = m_viewModel.AvailableRange.StartTime;
                                end = startTime + vRange;
                            }
                            m_viewModel.VisibleRange = new DateTimeRange(startTime, end);
                        }
                        this.Position = position.Value;


                        // Runs after Position and VisibleRange are set, so the sync groups get the
                        // updated values.
                        m_viewModel.UpdateSyncGroupsRangeFromViewModel();
                    }
                    else
                    {
                        HandleInvalidTime("The requested hour doesn't exist on this date (Daylight Saving Time)");
                    }
                }
                else
                {
                    HandleInvalidTime("The selected time does not exist");
                }
            }
        }

        private void HandleInvalidTime(string message)
        {
            UndoChanges();
            ShowFadingMessage(3000, message);
        }

        private void ShowFadingMessage(int milliseconds, string message)
        {
            DisplayMessage = message;
            // A new one-shot timer is made per message, and it stops itself after closing the
            // popup; PopupMessage must be bound or this throws.
            var popupTimer = new DispatcherTimer(DispatcherPriority.Normal);
            popupTimer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            PopupMessage.IsOpen = true;
            popupTimer.Tick += (obj, e) =>
            {
                PopupMessage.IsOpen = false;
                popupTimer.Stop();
            };
            popupTimer.Start();
        }
        /// <summary>
        /// Walks up the logical parents to the first focusable ancestor, which may be null, and
        /// makes it the scope's focused element. It then clears keyboard focus so the picker stops
        /// taking keys.
        /// </summary>
        private void RemoveFocus(FrameworkElement control)
        {
            FrameworkElement elem = (FrameworkElement)control.Parent;
            while (elem != null && elem != null && elem.Focusable == false)
            {
                elem = (FrameworkElement)elem.Parent;
            }
            DependencyObject focusScope = FocusManager.GetFocusScope(control);
            FocusManager.SetFocusedElement(focusScope, elem);
            Keyboard.ClearFocus();
        }

        private void UndoChanges()
        {
            m_dateTimePicker.Value = m_viewModel.Position;
        }


        public event PropertyChangedEventHandler PropertyChanged;
    }
}
