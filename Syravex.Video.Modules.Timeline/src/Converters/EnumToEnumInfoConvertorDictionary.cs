using System.Collections.Generic;
using Syravex.Video.Modules.Timeline.Enums;

namespace Syravex.Video.Modules.Timeline.Converters
{
	/// <summary>
	/// A dictionary of <see cref="TimeLineTools"/> to <see cref="EnumInfo"/> entries
	/// </summary>
	public class EnumToEnumInfoConvertorDictionary : Dictionary<TimeLineTools, EnumInfo>
	{
	}
}
