using System;
using System.Windows.Data;
using System.Globalization;
using Syravex.Video.Modules.Timeline.Enums;
using System.Windows.Input;
using System.IO;
using Syravex.Video.Modules.Timeline.Properties;

namespace Syravex.Video.Modules.Timeline.Converters
{
    /// <summary>
    /// Converts a <see cref="TimeLineTools"/> to a relevant cursor
    /// </summary>
    public class ToolToCursorConverter : IValueConverter
    {
        private static Cursor s_markerCursor;

        /// <summary>
        /// The cursor is built once from the embedded MarkersCursor bytes and shared by every
        /// converter instance.
        /// </summary>
        static ToolToCursorConverter()
        {
            s_markerCursor = new Cursor(new MemoryStream(Resources.MarkersCursor));
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a TimeLineTools throws on this cast. Any tool other than Marker
            // gets the arrow cursor.
            var tool = (TimeLineTools)value;
            switch (tool)
            {
                case TimeLineTools.Position:
                    return Cursors.Arrow;
                case TimeLineTools.Marker:
                    return s_markerCursor;
                default:
                    break;
            }

            return Cursors.Arrow;
        }


        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
