using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{

    /// <summary>
    /// Time zone information
    /// </summary>
    public interface IReviewTimeZoneInformation: IExtensibleObject
    {
        /// <summary>
        /// Time zone ID
        /// </summary>
        string ID { get; }
        /// <summary>
        /// Display name
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Day light delta
        /// </summary>
        int DayLightDelta { get; set; }
        /// <summary>
        /// Day light savings end date
        /// </summary>
        DateTime DayLightEnd { get; set; }
        /// <summary>
        /// Daylight name
        /// </summary>
        string DaylightName { get; set; }
        /// <summary>
        /// Date when daylight savings starts
        /// </summary>
        DateTime DayLightStart { get; set; }
        /// <summary>
        /// Standard time zone name
        /// </summary>
        string StandardName { get; set; }
        /// <summary>
        /// UTC Offset in mins
        /// </summary>
        int UtcOffset { get; set; }



    }
}
