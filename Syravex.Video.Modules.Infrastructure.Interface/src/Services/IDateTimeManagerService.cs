/*
 * Declares conversions between UTC and local time, and the culture-based formatting of dates and
 * times. ToLocalTime and ToUTC each come in five overloads that pick the zone in different ways:
 * none, a site ID, a site ID with a ReviewTimeZoneMode, an IReviewTimeZoneInformation, or that
 * zone with a mode. The formatting members expose the current format strings, an Is24 flag, the
 * CultureInfo in use and the current TimeZoneMode.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{

    #region Using Directives

    using System;
    using System.Globalization;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    #endregion Using Directives

    public interface IDateTimeManagerService
    {
        #region Methods

        DateTime ToLocalTime(DateTime dateTime);
        DateTime ToLocalTime(DateTime dateTime, string siteID);
        DateTime ToLocalTime(DateTime dateTime, string siteID, ReviewTimeZoneMode mode);
        DateTime ToLocalTime(DateTime dateTime, IReviewTimeZoneInformation timeZone);
        DateTime ToLocalTime(DateTime dateTime, IReviewTimeZoneInformation timeZone, ReviewTimeZoneMode mode);
        /// <summary>
        /// Takes a time zone ID string, unlike the other ToLocalTime overloads, which take a site
        /// ID or an IReviewTimeZoneInformation; no matching ToUTC form is declared.
        /// </summary>
        DateTime ToLocalTimeByTimeZoneID(DateTime dt, string timeZoneID);

        DateTime ToUTC(DateTime dateTime);
        DateTime ToUTC(DateTime dateTime, string siteID);
        DateTime ToUTC(DateTime dateTime, string siteID, ReviewTimeZoneMode mode);
        DateTime ToUTC(DateTime dateTime, IReviewTimeZoneInformation timeZone);
        DateTime ToUTC(DateTime dateTime, IReviewTimeZoneInformation timeZone, ReviewTimeZoneMode mode);

        IReviewTimeZoneInformation GetWorkstationTimeZone();

        /// <summary>
        /// Needs the zone passed in explicitly, since there is no site-ID overload for this check.
        /// </summary>
        bool IsAmbiguousDaylightSavingTime(DateTime time, IReviewTimeZoneInformation timeZone);

        string ToString(DateTime _dateTime);
        string ToLongDateString(DateTime _dateTime);
        string ToLongTimeString(DateTime _dateTime);
        string ToShortDateString(DateTime _dateTime);
        string ToShortTimeString(DateTime _dateTime);

        string TimeFormat { get; }
        string GetCurrentTimeFormat();
        string GetCurrentDateAndTimeFormat();
        string GetCurrentTimeFormatWithoutSeconds();

        bool Is24 { get; }

        CultureInfo CultureInfo { get; }
        ReviewTimeZoneMode TimeZoneMode { get; }

        bool IsOnDSTStart(DateTime dateTime, IReviewTimeZoneInformation timeZone);

        #endregion Methods
    }
}
