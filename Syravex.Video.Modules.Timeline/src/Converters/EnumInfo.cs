/*
 * Display data for one timeline tool: key gesture, title, description and icon.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Syravex.Video.Modules.Timeline.Converters
{
    public class EnumInfo
    {
        public InputGesture Gesture { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public ImageSource Icon { get; set; }
        public EnumInfo()
        {
        }
    }
}
