using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Single Value Converter where parameter is divided by two.
    /// </summary>
    public class HalfValueConverter : IValueConverter
    {
        /// <summary>
        /// Convert from binding source, to binding target values.
        /// </summary>
        /// <param name="value">Target value to convert from.</param>
        /// <param name="targetType">Target type to convert to.</param>
        /// <param name="parameter">Parameter for conversion.</param>
        /// <param name="culture">Culture info for conversion.</param>
        /// <returns>Half of value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a double; any other type makes the cast throw.
            double fullValue = (double)value;
            // For example, a canvas width of 200 gives 100, which places the guide line in the
            // middle.
            return fullValue / 2.0;
        }

        /// <summary>
        /// Convert from binding target values, to binding source values.
        /// </summary>
        /// <param name="value">Target value to convert from.</param>
        /// <param name="targetType">Target type to convert to.</param>
        /// <param name="parameter">Parameter for conversion.</param>
        /// <param name="culture">Culture info for conversion.</param>
        /// <returns>Nothing.</returns>
        ///  <exception cref="NotSupportedException">Conversion back is not supported.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
