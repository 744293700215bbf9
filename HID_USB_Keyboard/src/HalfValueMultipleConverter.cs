using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Multi Value Converter where the first value is divided by two, and the second is subtracted.
    /// </summary>
    public class HalfValueMultipleConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert from binding source, to binding target values.
        /// </summary>
        /// <param name="values">Source values to convert from.</param>
        /// <param name="targetType">Target type to convert to.</param>
        /// <param name="parameter">Parameter for conversion.</param>
        /// <param name="culture">Culture info for conversion.</param>
        /// <returns>Converted value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Two values are required: the first is the full size of the container and the second
            // is the size of the element.
            if (values == null || values.Length < 2)
            {
                throw new ArgumentException("HalfValueConverter expects 2 double values to be passed in this order -> totalWidth, width", "values");
            }
            double value2;
            if (values[1] is string)
            {
                if (!double.TryParse((string)values[1], out value2))
                {
                    // A width given as text that does not parse is treated as 1.
                    value2 = 1;
                }
            }
            else
            {
                value2 = (double)values[1];
            }
           
            double value1 = (double)values[0] / 2.0;
            double value3 = value2 / 2.0;

            // This returns the offset that centres the element: with a 200 canvas and a 20 circle
            // the result is 100 - 10 = 90.
            return value1 - value3;
        }

        /// <summary>
        /// Convert from binding target values, to binding source values.
        /// </summary>
        /// <param name="value">Target values to convert from.</param>
        /// <param name="targetTypes">Target types to convert from.</param>
        /// <param name="parameter">Parameter for conversion.</param>
        /// <param name="culture">Culture info for conversion.</param>
        /// <returns>Converted value.</returns>
        /// <exception cref="NotSupportedException">Conversion back is not supported.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
