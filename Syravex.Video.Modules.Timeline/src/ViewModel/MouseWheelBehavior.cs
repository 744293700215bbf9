/*
 * Turns mouse-wheel messages into zoom or scroll commands for a WPF element. A single process-wide
 * message filter reads WM_MOUSEWHEEL before dispatch, unpacks it into HandledMouseEventArgs and
 * raises an event. Each loaded behavior listens to that event. When the pointer is over its
 * element, it runs ZoomCommand if Ctrl is held, and otherwise runs ScrollCommand. Setting Handled
 * makes the filter swallow the message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using forms = System.Windows.Forms;
using Syravex.Video.Modules.Timeline.Controls;

namespace Syravex.Video.Modules.Timeline.ViewModel
{
    public class MouseWheelBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ZoomCommandProperty
            = DependencyProperty.Register("ZoomCommand", typeof(ICommand), typeof(MouseWheelBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty ScrollCommandProperty
            = DependencyProperty.Register("ScrollCommand", typeof(ICommand), typeof(MouseWheelBehavior), new PropertyMetadata(null));

        public ICommand ZoomCommand
        {
            get { return (ICommand)GetValue(ZoomCommandProperty); }
            set { SetValue(ZoomCommandProperty, value); }
        }
        public ICommand ScrollCommand
        {
            get { return (ICommand)GetValue(ScrollCommandProperty); }
            set { SetValue(ScrollCommandProperty, value); }
        }

        public MouseWheelBehavior()
        {
            // The process-wide filter is subscribed to only while the associated element is loaded,
            // so the filter does not keep closed views alive.
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            // If the element is already loaded, Loaded will not fire again, so the handler is run
            // directly to subscribe.
            if (AssociatedObject.IsLoaded)
                AssociatedObject_Loaded(AssociatedObject, null);
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps one subscription per behavior even when Loaded runs
            // more than once.
            GlobalWheelMouseFilter.Instance.MouseWheel -= Instance_MouseWheel;
            GlobalWheelMouseFilter.Instance.MouseWheel += Instance_MouseWheel;
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            GlobalWheelMouseFilter.Instance.MouseWheel -= Instance_MouseWheel;
        }

        private void Instance_MouseWheel(object sender, forms.HandledMouseEventArgs e)
        {
            // Every subscribed behavior sees every wheel message, so only the one whose element is
            // under the mouse acts.
            if (e.Delta == 0 || AssociatedObject == null || !AssociatedObject.IsMouseOver)
                return;

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (ZoomCommand != null && ZoomCommand.CanExecute(e.Delta))
                {
                    // The raw signed delta is passed as the parameter, for example 120 for one
                    // notch forward and -120 for one notch back.
                    ZoomCommand.Execute(e.Delta);
                    e.Handled = true;
                }
            }
            else
            {
                // Scrolling is skipped when some other element in the same focus scope has logical
                // focus, so that element keeps the wheel; it goes ahead when nothing or the
                // associated element itself is focused.
                DependencyObject scope = FocusManager.GetFocusScope(AssociatedObject);
                if (scope != null)
                {
                    IInputElement e_focused = FocusManager.GetFocusedElement(scope);
                    if (e_focused != null && e_focused != AssociatedObject)
                        return;
                }

                if (e.Delta != 0 && ScrollCommand != null && ScrollCommand.CanExecute(e.Delta))
                {
                    ScrollCommand.Execute(e.Delta);
                    e.Handled = true;
                }
            }
        }

        class GlobalWheelMouseFilter : forms.IMessageFilter
        {
            private const int WM_MOUSEWHEEL = 0x020A;

            private static GlobalWheelMouseFilter instance;

            /// <summary>
            /// Created lazily on first use and registered once with the Windows Forms message loop;
            /// it stays registered after that.
            /// </summary>
            public static GlobalWheelMouseFilter Instance
            {
                get {
                    if (instance == null)
                    {
                        instance = new GlobalWheelMouseFilter();
                        forms.Application.AddMessageFilter(instance);
                    }
                    return instance;
                }
            }

            public event EventHandler<forms.HandledMouseEventArgs> MouseWheel;


            protected virtual void OnMouseWheel(forms.HandledMouseEventArgs e)
            {
                EventHandler<forms.HandledMouseEventArgs> handler = MouseWheel;
                if (handler != null)
                    handler(this, e);
            }


            private bool WmMouseWheel(ref forms.Message m)
            {
                forms.HandledMouseEventArgs e = new forms.HandledMouseEventArgs(forms.MouseButtons.None, 0,
                    LowWord(m.LParam), HighWord(m.LParam), HighWord(m.WParam));

                OnMouseWheel(e);

                // Returning true from PreFilterMessage stops the message from being dispatched, so
                // a handled wheel never reaches the window under the cursor.
                m.Result = e.Handled ? (IntPtr)0 : (IntPtr)(-1);
                if (!e.Handled)
                    return false;
                return true;
            }

            public bool PreFilterMessage(ref forms.Message m)
            {
                if (m.Msg == WM_MOUSEWHEEL)
                {
                    return WmMouseWheel(ref m);
                }
                return false;
            }


            /// <summary>
            /// The cast to short sign-extends the 16-bit value, so negative wheel deltas and
            /// coordinates stay negative; LParam holds the screen x in the low word and y in the
            /// high word, and WParam's high word holds the wheel delta.
            /// </summary>
            private int LowWord(IntPtr lowword)
            {
                return (short)((long)lowword & 0xffff);
            }
            private int HighWord(IntPtr highword)
            {
                return (short)(((long)highword >> 16) & 0xffff);
            }
        }
    }
}
