/*
 * Draws an overlay across a timeline that maps DateTime values to horizontal pixels over
 * VisibleRange. It places a playhead, two range markers, the marked area between the markers, and
 * a panel shading time past the end of AvailableRange. Each draggable element keeps its time in
 * the attached Position property, and a value-changed hook redraws the element and any area it
 * bounds whenever that value changes. A mouse press records the starting time and mouse point and
 * captures the mouse, and later mouse offsets are turned into times. With CanScroll on, a timer
 * scrolls VisibleRange while the drag is held at an edge, and releasing or losing capture ends the
 * drag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Timeline.Enums;
using System.Windows.Threading;

namespace Syravex.Video.Modules.Timeline.Controls
{
    /// <summary>
    /// OnApplyTemplate looks up these parts by name: the playhead and both markers become draggable
    /// thumbs, the marked area stretches between the markers, and the out-of-range panel shades
    /// time beyond AvailableRange.
    /// </summary>
    [TemplatePart(Name = ElementRightMarker, Type = typeof(Border))]
    [TemplatePart(Name = ElementPlayheadControl, Type = typeof(Panel))]
    [TemplatePart(Name = ElementOutOfRange, Type = typeof(Panel))]
    [TemplatePart(Name = ElementLeftMarker, Type = typeof(Border))]
    [TemplatePart(Name = ElementMarkedArea, Type = typeof(Border))]
    public class OverlayControl : Control
    {
        /// <summary>
        /// Names the control template must give its parts for GetTemplateChild to find them.
        /// </summary>
        private const string ElementPlayheadControl = "PART_Playhead";
        private const string ElementOutOfRange = "PART_Outofrange";
        private const string ElementLeftMarker = "PART_LeftMarker";
        private const string ElementRightMarker = "PART_RightMarker";
        private const string ElementMarkedArea = "PART_MarkedArea";

        /// <summary>
        /// Element holding the current drag; set in thumb_MouseDown, replaced by
        /// SwapDraggedIfNeeded when markers cross, and cleared by stopDragging.
        /// </summary>
        private FrameworkElement m_draggedControl;
        /// <summary>
        /// Mouse point at drag start, read relative to null like the later Mouse.GetPosition(null)
        /// calls so the two can be subtracted; HasValue is what lets thumb_MouseMove act.
        /// </summary>
        private Point? m_playCursorMouseDownLocation;
        private Panel m_outofrange;
        /// <summary>
        /// Cursor saved on MouseEnter and put back onto the thumb on MouseLeave.
        /// </summary>
        private Cursor m_oldCursor;
        private FrameworkElement m_playheadControl;
        private FrameworkElement m_leftMarker;
        private FrameworkElement m_rightMarker;

        /// <summary>
        /// Chooses what a left press on the overlay does: Position moves the playhead, Marker
        /// starts a new marked range; stopDragging sets it back to Position after each drag.
        /// </summary>
        public static readonly DependencyProperty SelectedToolProperty = DependencyProperty.Register("SelectedTool", typeof(TimeLineTools), typeof(OverlayControl), new PropertyMetadata(TimeLineTools.Position));

        public TimeLineTools SelectedTool
        {
            get
            {
                return (TimeLineTools)GetValue(SelectedToolProperty);
            }
            set
            {
                SetValue(SelectedToolProperty, value);
            }
        }

        /// <summary>
        /// Time window mapped onto the full ActualWidth; a change repositions every thumb and area
        /// and the out-of-range panel.
        /// </summary>
        public static readonly DependencyProperty VisibleRangeProperty = DependencyProperty.Register("VisibleRange", typeof(DateTimeRange), typeof(OverlayControl), new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.None, OnVisibleRangeChanged));

        public DateTimeRange VisibleRange
        {
            get
            {
                return (DateTimeRange)GetValue(VisibleRangeProperty);
            }
            set { SetValue(VisibleRangeProperty, value); }
        }

        private static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OverlayControl).OnVisibleRangeChanged(e);
        }

        /// <summary>
        /// The dragged element is skipped because thumb_MouseMove and timer_Tick place it
        /// themselves while the window moves under it.
        /// </summary>
        private void OnVisibleRangeChanged(DependencyPropertyChangedEventArgs e)
        {
            foreach (FrameworkElement fe in m_controls)
            {
                if (null != m_draggedControl && m_draggedControl == fe)
                {
                    continue;
                }
                UpdateThumbLocation(fe, (DateTime)fe.GetValue(PositionProperty));
                UpdateAreas(fe);
            }
            UpdateOutOfRange();
        }

        /// <summary>
        /// Span of time that exists; presses and drags are clipped to it, and the panel shades what
        /// lies after its end.
        /// </summary>
        public static readonly DependencyProperty AvailableRangeProperty = DependencyProperty.Register("AvailableRange", typeof(DateTimeRange), typeof(OverlayControl), new FrameworkPropertyMetadata(DateTimeRange.Empty, FrameworkPropertyMetadataOptions.None, OnAvailableRangeChanged));

        public DateTimeRange AvailableRange
        {
            get
            {
                return (DateTimeRange)GetValue(AvailableRangeProperty);
            }
            set { SetValue(AvailableRangeProperty, value); }
        }

        private static void OnAvailableRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OverlayControl).OnAvailableRangeChanged(e);
        }

        private void OnAvailableRangeChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateOutOfRange();
        }

        /// <summary>
        /// When true at mouse down, the sliding timer runs during the drag so holding a thumb at an
        /// edge scrolls VisibleRange.
        /// </summary>
        public static readonly DependencyProperty CanScrollProperty = DependencyProperty.Register("CanScroll", typeof(bool), typeof(OverlayControl), new PropertyMetadata(false));

        public bool CanScroll
        {
            get
            {
                return (bool)GetValue(CanScrollProperty);
            }
            set
            {
                SetValue(CanScrollProperty, value);
            }
        }

        public static readonly DependencyProperty OutOfRangeClickCommandProperty = DependencyProperty.Register("OutOfRangeClickCommand", typeof(ICommand), typeof(OverlayControl), new PropertyMetadata(null));

        public ICommand OutOfRangeClickCommand
        {
            get { return (ICommand)GetValue(OutOfRangeClickCommandProperty); }
            set { SetValue(OutOfRangeClickCommandProperty, value); }
        }

        /// <summary>
        /// Attached flag set on a thumb while it holds the drag, available to template triggers or
        /// bindings.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(OverlayControl), new PropertyMetadata(false));

        public static bool GetIsDragging(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDraggingProperty);
        }
        public static void SetIsDragging(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDraggingProperty, value);
        }

        /// <summary>
        /// Attached time of each thumb; SubscribeControl listens for its changes on every
        /// subscribed element and converts it to a pixel offset.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position", typeof(DateTime), typeof(OverlayControl), new FrameworkPropertyMetadata(DateTime.MinValue));

        public static DateTime GetPosition(DependencyObject obj)
        {
            return (DateTime)obj.GetValue(PositionProperty);
        }

        public static void SetPosition(DependencyObject obj, DateTime value)
        {
            obj.SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Pairs a target element with the two thumbs whose centres give its left and right edges.
        /// </summary>
        private class Area
        {
            public Area(FrameworkElement target, FrameworkElement start, FrameworkElement end)
            {
                this.Target = target;
                this.Start = start;
                this.End = end;
            }
            public FrameworkElement Start { get; private set; }
            public FrameworkElement End { get; private set; }
            public FrameworkElement Target { get; private set; }
        }

        static OverlayControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OverlayControl), new FrameworkPropertyMetadata(typeof(OverlayControl)));
        }

        /// <summary>
        /// Runs every 100 ms, and only during a drag that began with CanScroll true.
        /// </summary>
        private DispatcherTimer m_slidingTimer = new DispatcherTimer();

        private List<FrameworkElement> m_controls = new List<FrameworkElement>();
        private List<Area> m_areas = new List<Area>();
        /// <summary>
        /// Position of the dragged thumb at drag start; timer_Tick shifts it by each scroll step so
        /// mouse offsets stay measured from the right origin.
        /// </summary>
        private DateTime? m_originalLocation = null;

        public OverlayControl()
            : base()
        {
            m_slidingTimer.Interval = TimeSpan.FromMilliseconds(100.0);
            m_slidingTimer.IsEnabled = false;
            m_slidingTimer.Tick += this.timer_Tick;

        }

        /// <summary>
        /// The area is registered after both marker thumbs it refers to, and UpdateOutOfRange runs
        /// once now that the panel exists.
        /// </summary>
        public override void OnApplyTemplate()
        {
            m_outofrange = this.GetTemplateChild(ElementOutOfRange) as Panel;
            m_outofrange.MouseUp += new MouseButtonEventHandler(m_outofrange_MouseUp);

            m_playheadControl = this.GetTemplateChild(ElementPlayheadControl) as FrameworkElement;
            m_leftMarker = this.GetTemplateChild(ElementLeftMarker) as Border;
            m_rightMarker = this.GetTemplateChild(ElementRightMarker) as Border;

            SubscribeControl(m_playheadControl);
            SubscribeControl(m_leftMarker);
            SubscribeControl(m_rightMarker);

            var markedArea = this.GetTemplateChild(ElementMarkedArea) as Border;
            SubscribeArea(new OverlayControl.Area(markedArea, m_leftMarker, m_rightMarker));

            UpdateOutOfRange();

            base.OnApplyTemplate();
        }

        void m_outofrange_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button release on the shaded panel runs the command, and only if one is
            // bound.
            if (e.ChangedButton == MouseButton.Left && OutOfRangeClickCommand != null)
            {
                OutOfRangeClickCommand.Execute(null);
            }
        }

        private void SubscribeArea(OverlayControl.Area markedArea)
        {
            markedArea.Target.ContextMenuOpening += ContextMenu_ContextMenuOpening;
            m_areas.Add(markedArea);
        }

        void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement marks = e.Source as FrameworkElement;
            TimelineController.TimelineService.RaiseAreaContextMenu(marks.ContextMenu);
        }

        /// <summary>
        /// Hooks the mouse events that drive dragging and a value-changed callback on the attached
        /// Position property, so any SetPosition or binding update on this element moves it on
        /// screen.
        /// </summary>
        private void SubscribeControl(FrameworkElement frameworkElement)
        {
            frameworkElement.MouseDown += new MouseButtonEventHandler(thumb_MouseDown);
            frameworkElement.MouseUp += new MouseButtonEventHandler(thumb_MouseUp);
            frameworkElement.MouseEnter += new MouseEventHandler(thumb_MouseEnter);
            frameworkElement.MouseMove += new MouseEventHandler(thumb_MouseMove);
            frameworkElement.MouseLeave += new MouseEventHandler(thumb_MouseLeave);
            frameworkElement.LostMouseCapture += new MouseEventHandler(thumb_LostMouseCapture);

            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(PositionProperty, frameworkElement.GetType());
            dpd.AddValueChanged(frameworkElement, OnPositionChanged);
            m_controls.Add(frameworkElement);

        }

        /// <summary>
        /// The panel's size depends on ActualWidth and ActualHeight, so it is recomputed on every
        /// arrange.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            UpdateOutOfRange();

            return base.ArrangeOverride(arrangeSize);
        }

        private void UpdateOutOfRange()
        {
            if (m_outofrange == null)
            {
                return;
            }
            DateTime ending = AvailableRange.EndTime;

            if (!VisibleRange.IsEmpty() && VisibleRange.Contains(ending))
            {
                // Example: ActualWidth 1000, VisibleRange 0–100 s and an available end at 60 s
                // give pos 600, so the panel starts at x 600 and is 400 wide.
                double pos = (ActualWidth * (ending - VisibleRange.StartTime).TotalSeconds) / VisibleRange.Duration.TotalSeconds;
                // The top 25 pixels stay uncovered; when the control is no taller than that, or
                // the end sits at the right edge, the panel is hidden.
                if (ActualHeight > 25.0 && ActualWidth - pos > 0.0)
                {
                    Canvas.SetTop(m_outofrange, 25.0);
                    Canvas.SetLeft(m_outofrange, pos);
                    m_outofrange.Width = ActualWidth - pos;
                    m_outofrange.Height = ActualHeight - 25.0;

                    m_outofrange.Visibility = Visibility.Visible;
                }
                else
                {
                    m_outofrange.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                m_outofrange.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Scrolls the window by a tenth of its duration when the mouse-derived time is within 10
        /// pixels of the right edge or before the left edge, limited by AvailableRange.
        /// </summary>
        protected virtual void timer_Tick(object sender, EventArgs e)
        {
            DateTime position = GetPositionFromMouse();
            TimeSpan? slideValue = null;

            // Example: 100 s over 1000 px is 0.1 s per pixel, so the right-edge zone is the last 1
            // s and a full step is 10 s.
            double secondsPerPixel = VisibleRange.Duration.TotalSeconds / ActualWidth;

            if (position > VisibleRange.EndTime - TimeSpan.FromSeconds(10 * secondsPerPixel))
            {
                slideValue = TimeSpan.FromSeconds(VisibleRange.Duration.TotalSeconds / 10.0);

                // When the available end already lies inside the window the step is dropped;
                // otherwise it is cut to the remaining distance, so 4 s left gives a 4 s step.
                TimeSpan maxOffset = AvailableRange.EndTime - VisibleRange.EndTime;
                if (maxOffset < TimeSpan.Zero)
                {
                    slideValue = null;
                }
                else
                {
                    if (slideValue > maxOffset)
                    {
                        slideValue = maxOffset;
                    }
                }
            }

            if (position < VisibleRange.StartTime)
            {
                slideValue = TimeSpan.FromSeconds(-VisibleRange.Duration.TotalSeconds / 10.0);

                // Mirrors the right-edge case with a negative step, limited so the window start
                // does not pass AvailableRange.StartTime.
                TimeSpan minOffset = AvailableRange.StartTime - VisibleRange.StartTime;
                if (minOffset > TimeSpan.Zero)
                {
                    slideValue = null;
                }
                else
                {
                    if (slideValue < minOffset)
                    {
                        slideValue = minOffset;
                    }
                }
            }

            if (slideValue.HasValue)
            {
                // A zero step, with the window already against its limit, leaves everything
                // unchanged.
                if (Math.Abs(slideValue.Value.TotalMilliseconds) > 0)
                {
                    VisibleRange = VisibleRange.Offset(slideValue.Value);

                    // The dragged thumb moves by the same step, clipped to VisibleRange expanded
                    // by -1 s at each end, and m_originalLocation moves too, so the next
                    // GetPositionFromMouse keeps the thumb under the mouse in the new window.
                    DateTime position2 = (DateTime)m_draggedControl.GetValue(PositionProperty);
                    position2 = VisibleRange.Expand(TimeSpan.FromSeconds(-1), TimeSpan.FromSeconds(-1)).Clip(position2 + slideValue.Value);

                    SetPosition(m_draggedControl, position2);
                    m_originalLocation = m_originalLocation + slideValue;
                }
            }
        }

        /// <summary>
        /// Turns horizontal mouse travel since mouse down into time: 50 px across a 1000 px, 100 s
        /// window adds 5 s to m_originalLocation, and the result is clipped to AvailableRange. Both
        /// values read here must first be set by thumb_MouseDown.
        /// </summary>
        protected DateTime GetPositionFromMouse()
        {
            Vector delta = Mouse.GetPosition(null) - m_playCursorMouseDownLocation.Value;

            TimeSpan timespan = TimeSpan.FromSeconds(VisibleRange.Duration.TotalSeconds * delta.X / ActualWidth);

            DateTime initial = m_originalLocation.Value.Add(timespan);

            return AvailableRange.Clip(initial);
        }

        /// <summary>
        /// Centres element on position: pos is ActualWidth times elapsed over duration, left is pos
        /// minus half the element width rounded down, and Canvas.Right is stored as left plus width
        /// so UpdateAreas can read the centre as their average. Example: 25 s into a 0–100 s window
        /// over 1000 px with a 10 px thumb gives left 245, right 255, centre 250.
        /// </summary>
        public void UpdateThumbLocation(FrameworkElement element, DateTime position)
        {
            DateTimeRange range = VisibleRange;
            
            if (null != element)
            {
                // With no window the element is hidden and parked off the canvas.
                if (range.IsEmpty())
                {
                    element.Visibility = Visibility.Collapsed;
                    Canvas.SetLeft(element, -100);
                    Canvas.SetRight(element, -100);
                }
                else
                {
                    // A thumb outside the window is hidden but still positioned.
                    if (!range.Contains(position))
                    {
                        element.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        element.Visibility = Visibility.Visible;
                    }

                    double pos = (ActualWidth * (position - range.StartTime).TotalSeconds) / range.Duration.TotalSeconds;
                    double thumbWidth = element.ActualWidth / 2.0;
                    double left = Math.Floor(pos - thumbWidth);
                    Canvas.SetLeft(element, left);
                    Canvas.SetRight(element, left + element.ActualWidth);
                }
            }
        }

        /// <summary>
        /// Losing capture ends the drag only for the element that holds it; SwapDraggedIfNeeded
        /// reassigns m_draggedControl before releasing capture, so its release does not stop the
        /// drag.
        /// </summary>
        void thumb_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (sender == m_draggedControl)
            {
                stopDragging();
            }
        }

        void thumb_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as FrameworkElement).Cursor = m_oldCursor;
            e.Handled = true;
        }

        protected virtual void thumb_MouseMove(object sender, MouseEventArgs e)
        {

            if (VisibleRange.IsEmpty())
            {
                return;
            }

            if (m_playCursorMouseDownLocation.HasValue)
            {
                // Moves of one pixel or less are treated as a click and leave the thumb in place.
                if (Math.Abs(m_playCursorMouseDownLocation.Value.X - e.GetPosition(null).X) > 1)
                {
                    DateTime position = GetPositionFromMouse();

                    // The time is kept inside VisibleRange expanded by -1 s at each end, crossed
                    // markers are swapped, and then the thumb is drawn and its Position set.
                    position = VisibleRange.Expand(TimeSpan.FromSeconds(-1), TimeSpan.FromSeconds(-1)).Clip(position);
                    SwapDraggedIfNeeded(m_draggedControl);
                    UpdateThumbLocation(m_draggedControl, position);
                    SetPosition(m_draggedControl, position);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps an area's Start at or before its End: when the dragged marker passes the other,
        /// their Positions are exchanged and the drag, mouse capture and IsDragging flag move to
        /// the other element, so the edge under the mouse keeps following it. The playhead bounds
        /// no area and is skipped.
        /// </summary>
        private void SwapDraggedIfNeeded(FrameworkElement draggedControl)
        {
            if (draggedControl.Name == ElementPlayheadControl)
            {
                return;
            }
            
            foreach (Area area in m_areas)
            {
                if (area.Start == draggedControl || area.End == draggedControl)
                {
                    DateTime start = GetPosition(area.Start);
                    DateTime end = GetPosition(area.End);

                    if (start > end)
                    {
                        FrameworkElement newDragged = area.Start == draggedControl ? area.End : area.Start;

                        SetPosition(area.Start, end);
                        SetPosition(area.End, start);

                        // Reassigned before capture is released so thumb_LostMouseCapture sees a
                        // different sender and does not end the drag.
                        m_draggedControl = newDragged;
                        draggedControl.ReleaseMouseCapture();
                        SetIsDragging(draggedControl, false);

                        newDragged.CaptureMouse();
                        SetIsDragging(newDragged, true);
                    }
                }
            }
        }

        private void thumb_MouseUp(object sender, MouseButtonEventArgs e)
        {
            stopDragging();
            e.Handled = true;
        }

        /// <summary>
        /// Shows a horizontal resize cursor over a thumb; the value saved is the overlay's own
        /// Cursor property, which thumb_MouseLeave puts onto the thumb.
        /// </summary>
        protected virtual void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            m_oldCursor = Cursor;
            (sender as FrameworkElement).Cursor = Cursors.SizeWE;
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Converts the press's x coordinate to a time: x 250 in a 1000 px, 0–100 s window
                // gives 25 s.
                double pos = e.GetPosition(this).X;

                FrameworkElement elementToDrag = (SelectedTool == TimeLineTools.Marker ? m_leftMarker : m_playheadControl);

                DateTime dt = VisibleRange.StartTime.AddMilliseconds(VisibleRange.Duration.TotalMilliseconds * pos / ActualWidth);

                DateTime dtTemp = dt;

                dt = AvailableRange.Clip(dt);

                // Marker tool: both markers and the playhead jump to the pressed time and a drag
                // starts on the left marker; dragging right crosses the right marker and
                // SwapDraggedIfNeeded hands over the drag, so the range grows from the press
                // point.
                if (SelectedTool == TimeLineTools.Marker)
                {
                    SetPosition(m_rightMarker, dt);
                    SetPosition(elementToDrag, dt);
                    SetPosition(m_playheadControl, dt);
                    thumb_MouseDown(elementToDrag, e);
                }
                else
                {
                    // Position tool: the playhead moves only when the press fell inside
                    // AvailableRange, since clipping leaves dt unchanged only then; no drag starts
                    // here.
                    if (dtTemp == dt)
                    {
                        SetPosition(elementToDrag, dt);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Starts a drag on sender: records its Position and the mouse point as the origin for
        /// GetPositionFromMouse, captures the mouse so moves outside the thumb still arrive, and
        /// enables edge scrolling if CanScroll.
        /// </summary>
        protected virtual void thumb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_draggedControl = sender as FrameworkElement;

            m_originalLocation = (DateTime)(m_draggedControl.GetValue(PositionProperty));

            m_playCursorMouseDownLocation = e.GetPosition(null);
            m_draggedControl.CaptureMouse();

            SetIsDragging(m_draggedControl, true);
            m_slidingTimer.IsEnabled = CanScroll;
        }

        /// <summary>
        /// Ends any drag: clearing the mouse-down point stops thumb_MouseMove from acting, the
        /// timer stops, capture is released, and the tool falls back to Position.
        /// </summary>
        private void stopDragging()
        {
            m_playCursorMouseDownLocation = null;
            if (null != m_slidingTimer)
            {
                m_slidingTimer.IsEnabled = false;
            }
            if (null != m_draggedControl)
            {
                SetIsDragging(m_draggedControl, false);
                m_draggedControl.ReleaseMouseCapture();
            }
            SelectedTool = TimeLineTools.Position;
            m_draggedControl = null;
        }

        /// <summary>
        /// Value-changed callback registered for each element in SubscribeControl.
        /// </summary>
        private void OnPositionChanged(object sender, EventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            DateTime position = (DateTime)fe.GetValue(PositionProperty);

            UpdateThumbLocation(fe, position);
            UpdateAreas(fe);
        }

        /// <summary>
        /// Stretches each area bound by element between the centres of its two markers, at least
        /// MinWidth wide; when End lies left of Start both markers are mirrored about their
        /// centres, otherwise their transform is reset. Example: centres 300 and 200 give left 200,
        /// width 100, and flipped markers.
        /// </summary>
        private void UpdateAreas(FrameworkElement element)
        {
            if (element.Name == ElementPlayheadControl)
            {
                return;
            }

            foreach (var area in m_areas)
            {
                if (area.Start == element || area.End == element)
                {
                    double startPosition = (Canvas.GetLeft(area.Start) + Canvas.GetRight(area.Start)) / 2;
                    double endPosition = (Canvas.GetLeft(area.End) + Canvas.GetRight(area.End)) / 2;

                    double left = Math.Min(startPosition, endPosition);
                    Canvas.SetLeft(area.Target, left);
                    area.Target.Width = Math.Max(Math.Max(startPosition, endPosition) - left, area.Target.MinWidth);

                    if (endPosition > startPosition)
                    {
                        area.Start.RenderTransform = area.End.RenderTransform = Transform.Identity;
                    }
                    else
                    {
                        area.Start.RenderTransformOrigin = area.End.RenderTransformOrigin = new Point(0.5, 0.5);
                        area.Start.RenderTransform = area.End.RenderTransform = new ScaleTransform(-1.0, 1.0, 0, 0);
                    }
                }
            }
        }
    }
}
