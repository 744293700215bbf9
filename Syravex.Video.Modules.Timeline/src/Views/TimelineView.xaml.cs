/*
 * Takes keyboard focus when clicked anywhere, so key input goes to the timeline after a mouse
 * press.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Syravex.Video.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for TimelineView.xaml
    /// </summary>
    public partial class TimelineView : UserControl
    {
        public TimelineView()
        {
            InitializeComponent();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            this.Focus();
            base.OnMouseDown(e);
        }
    }
}
