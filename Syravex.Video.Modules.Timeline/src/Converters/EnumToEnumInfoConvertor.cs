using System;
using System.Windows.Data;
using System.Globalization;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Timeline.Enums;
using System.Windows.Input;

namespace Syravex.Video.Modules.Timeline.Converters
{
	/// <summary>
	/// Converts a <see cref="TimeLineTools"/> value to its <see cref="EnumInfo"/> (or vice versa)
	/// </summary>
	public class EnumToEnumInfoConvertor : IValueConverter
    {
		#region Ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumToEnumInfoConvertor"/> class.
		/// </summary>
		public EnumToEnumInfoConvertor()
		{
			EnumInfos = new EnumToEnumInfoConvertorDictionary();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the enum infos dictionary.
		/// </summary>
		/// <value>The enum infos.</value>
		public EnumToEnumInfoConvertorDictionary EnumInfos { get; set; }

		#endregion


		#region Implementation of IValueConverter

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
            // if we got a type, return the list of enum infos
            if (value is Type && (value as Type).IsEnum)
                return  EnumInfos.Values;

            EnumInfo enuminfo = null;
            // A tool with no entry gives null. A non enum value that is not a TimeLineTools throws
            // here on the cast.
            EnumInfos.TryGetValue((TimeLineTools)value, out enuminfo);

            return enuminfo;
		}



		/// <summary>
		/// ConvertBacks a value.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // The lookup uses reference equality, so only the same EnumInfo instances held in
            // EnumInfos convert back; anything else gives null.
            if (value is EnumInfo)
                foreach (var pair in EnumInfos)
                    if (pair.Value == value)
                        return pair.Key;
			return null;
		}
		#endregion


	}
}
