using System;
using System.Collections.Generic;
using System.Globalization;
using Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IDateTimeManagerService"/> the shell registers in the root WorkItem: turns
    /// the sites' UTC times into the times the user reads and back, and formats them in the
    /// user's culture. A time zone given by the caller is used as given (none: the workstation's);
    /// a site's times follow the time zone mode: in <see cref="ReviewTimeZoneMode.Site"/> the
    /// site's master time zone (when the site gives one), otherwise the workstation's. The mode is
    /// the user's "Time Zone" preference where a module offers it, else the workstation's.
    /// </summary>
    public class DateTimeManagerService : IDateTimeManagerService
    {
        private readonly ISitesManagerService m_Sites;
        private readonly IPropertyService m_Properties;

        /// <summary>
        /// The service for the sites of <paramref name="sites"/>, with the preferences of
        /// <paramref name="properties"/>.
        /// </summary>
        public DateTimeManagerService(ISitesManagerService sites, IPropertyService properties)
        {
            m_Sites = sites;
            m_Properties = properties;
        }

        /// <summary>The UTC time in the workstation's time zone.</summary>
        public DateTime ToLocalTime(DateTime dateTime)
        {
            return ToLocalTime(dateTime, (IReviewTimeZoneInformation)null);
        }

        /// <summary>The UTC time of the site in the zone the time zone mode gives it.</summary>
        public DateTime ToLocalTime(DateTime dateTime, string siteID)
        {
            return ToLocalTime(dateTime, siteID, TimeZoneMode);
        }

        /// <summary>The UTC time of the site in the zone <paramref name="mode"/> gives it.</summary>
        public DateTime ToLocalTime(DateTime dateTime, string siteID, ReviewTimeZoneMode mode)
        {
            return ToLocalTime(dateTime, SiteTimeZone(siteID, mode));
        }

        /// <summary>The UTC time in <paramref name="timeZone"/> (the workstation's when null).</summary>
        public DateTime ToLocalTime(DateTime dateTime, IReviewTimeZoneInformation timeZone)
        {
            return FromUtc(dateTime, Zone(timeZone));
        }

        /// <summary>
        /// The UTC time in <paramref name="timeZone"/>, or in the workstation's zone when
        /// <paramref name="mode"/> is <see cref="ReviewTimeZoneMode.Workstation"/>.
        /// </summary>
        public DateTime ToLocalTime(DateTime dateTime, IReviewTimeZoneInformation timeZone, ReviewTimeZoneMode mode)
        {
            return ToLocalTime(dateTime, mode == ReviewTimeZoneMode.Workstation ? null : timeZone);
        }

        /// <summary>The UTC time in the system time zone <paramref name="timeZoneID"/>.</summary>
        public DateTime ToLocalTimeByTimeZoneID(DateTime dt, string timeZoneID)
        {
            return FromUtc(dt, TimeZoneInfo.FindSystemTimeZoneById(timeZoneID));
        }

        /// <summary>The workstation's time in UTC.</summary>
        public DateTime ToUTC(DateTime dateTime)
        {
            return ToUTC(dateTime, (IReviewTimeZoneInformation)null);
        }

        /// <summary>The site's time, read in the zone the time zone mode gives it, in UTC.</summary>
        public DateTime ToUTC(DateTime dateTime, string siteID)
        {
            return ToUTC(dateTime, siteID, TimeZoneMode);
        }

        /// <summary>The site's time, read in the zone <paramref name="mode"/> gives it, in UTC.</summary>
        public DateTime ToUTC(DateTime dateTime, string siteID, ReviewTimeZoneMode mode)
        {
            return ToUTC(dateTime, SiteTimeZone(siteID, mode));
        }

        /// <summary>The time in <paramref name="timeZone"/> (the workstation's when null) in UTC.</summary>
        public DateTime ToUTC(DateTime dateTime, IReviewTimeZoneInformation timeZone)
        {
            if (dateTime.Kind == DateTimeKind.Utc)
            {
                return dateTime;
            }
            TimeZoneInfo zone = Zone(timeZone);
            if (dateTime.Kind == DateTimeKind.Local && zone.Equals(TimeZoneInfo.Local))
            {
                return dateTime.ToUniversalTime();
            }
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), zone);
        }

        /// <summary>
        /// The time in <paramref name="timeZone"/>, or in the workstation's zone when
        /// <paramref name="mode"/> is <see cref="ReviewTimeZoneMode.Workstation"/>, in UTC.
        /// </summary>
        public DateTime ToUTC(DateTime dateTime, IReviewTimeZoneInformation timeZone, ReviewTimeZoneMode mode)
        {
            return ToUTC(dateTime, mode == ReviewTimeZoneMode.Workstation ? null : timeZone);
        }

        /// <summary>The workstation's time zone.</summary>
        public IReviewTimeZoneInformation GetWorkstationTimeZone()
        {
            return new TimeZoneInformation(TimeZoneInfo.Local);
        }

        /// <summary>True when the time falls in the hour that repeats as daylight saving time ends.</summary>
        public bool IsAmbiguousDaylightSavingTime(DateTime time, IReviewTimeZoneInformation timeZone)
        {
            return Zone(timeZone).IsAmbiguousTime(time);
        }

        /// <summary>True when the time falls in the hour skipped as daylight saving time starts.</summary>
        public bool IsOnDSTStart(DateTime dateTime, IReviewTimeZoneInformation timeZone)
        {
            return dateTime.Kind != DateTimeKind.Utc && Zone(timeZone).IsInvalidTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified));
        }

        /// <summary>The date and time in the current date and time format.</summary>
        public string ToString(DateTime _dateTime)
        {
            return _dateTime.ToString(GetCurrentDateAndTimeFormat(), CultureInfo);
        }

        /// <summary>The date in the culture's long date format.</summary>
        public string ToLongDateString(DateTime _dateTime)
        {
            return _dateTime.ToString(CultureInfo.DateTimeFormat.LongDatePattern, CultureInfo);
        }

        /// <summary>The time in the current time format, seconds included.</summary>
        public string ToLongTimeString(DateTime _dateTime)
        {
            return _dateTime.ToString(TimeFormat, CultureInfo);
        }

        /// <summary>The date in the culture's short date format.</summary>
        public string ToShortDateString(DateTime _dateTime)
        {
            return _dateTime.ToString(CultureInfo.DateTimeFormat.ShortDatePattern, CultureInfo);
        }

        /// <summary>The time in the current time format, without seconds.</summary>
        public string ToShortTimeString(DateTime _dateTime)
        {
            return _dateTime.ToString(GetCurrentTimeFormatWithoutSeconds(), CultureInfo);
        }

        /// <summary>The time format, seconds included: the culture's long time format.</summary>
        public string TimeFormat
        {
            get { return CultureInfo.DateTimeFormat.LongTimePattern; }
        }

        /// <summary>The time format, seconds included.</summary>
        public string GetCurrentTimeFormat()
        {
            return TimeFormat;
        }

        /// <summary>The culture's short date format followed by the time format.</summary>
        public string GetCurrentDateAndTimeFormat()
        {
            return CultureInfo.DateTimeFormat.ShortDatePattern + " " + TimeFormat;
        }

        /// <summary>The time format without seconds: the culture's short time format.</summary>
        public string GetCurrentTimeFormatWithoutSeconds()
        {
            return CultureInfo.DateTimeFormat.ShortTimePattern;
        }

        /// <summary>True when the time format counts the hours to 24.</summary>
        public bool Is24
        {
            get { return TimeFormat.IndexOf('H') >= 0; }
        }

        /// <summary>The user's culture.</summary>
        public CultureInfo CultureInfo
        {
            get { return CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// The zone a site's times are shown in: the "Time Zone" preference when a module offers
        /// it and it names a mode, else the workstation's.
        /// </summary>
        public ReviewTimeZoneMode TimeZoneMode
        {
            get
            {
                ReviewTimeZoneMode mode;
                string value = m_Properties == null ? null : m_Properties[PreferencesKeys.TimeZone];
                if (value != null && Enum.TryParse(value, true, out mode) && mode != ReviewTimeZoneMode.NA)
                {
                    return mode;
                }
                return ReviewTimeZoneMode.Workstation;
            }
        }

        private IReviewTimeZoneInformation SiteTimeZone(string siteID, ReviewTimeZoneMode mode)
        {
            if (mode != ReviewTimeZoneMode.Site || string.IsNullOrEmpty(siteID))
            {
                return null;
            }
            IReviewSiteInformation site = m_Sites.GetSiteInformationByResourceID(siteID);
            return site == null ? null : site.MasterTimeZone;
        }

        private static DateTime FromUtc(DateTime dateTime, TimeZoneInfo zone)
        {
            DateTime utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
            return TimeZoneInfo.ConvertTimeFromUtc(utc, zone);
        }

        /// <summary>
        /// The system zone of the information: the workstation's for none, the one its ID names,
        /// else a zone of its standard offset.
        /// </summary>
        private static TimeZoneInfo Zone(IReviewTimeZoneInformation timeZone)
        {
            if (timeZone == null)
            {
                return TimeZoneInfo.Local;
            }
            TimeZoneInformation known = timeZone as TimeZoneInformation;
            if (known != null)
            {
                return known.Zone;
            }
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(timeZone.ID);
            }
            catch (Exception ex) when (ex is TimeZoneNotFoundException || ex is InvalidTimeZoneException || ex is ArgumentNullException)
            {
                return TimeZoneInfo.CreateCustomTimeZone(timeZone.ID ?? string.Empty, TimeSpan.FromMinutes(timeZone.UtcOffset), timeZone.DisplayName, timeZone.StandardName);
            }
        }

        /// <summary>A system time zone as review time zone information, with this year's daylight saving delta.</summary>
        private class TimeZoneInformation : IReviewTimeZoneInformation
        {
            private readonly Dictionary<string, object> m_ExtensionData = new Dictionary<string, object>();

            public TimeZoneInformation(TimeZoneInfo zone)
            {
                Zone = zone;
                UtcOffset = (int)zone.BaseUtcOffset.TotalMinutes;
                StandardName = zone.StandardName;
                DaylightName = zone.DaylightName;
                int year = DateTime.Now.Year;
                foreach (TimeZoneInfo.AdjustmentRule rule in zone.GetAdjustmentRules())
                {
                    if (rule.DateStart.Year <= year && rule.DateEnd.Year >= year)
                    {
                        DayLightDelta = (int)rule.DaylightDelta.TotalMinutes;
                    }
                }
            }

            public TimeZoneInfo Zone { get; private set; }

            public string ID
            {
                get { return Zone.Id; }
            }

            public string DisplayName
            {
                get { return Zone.DisplayName; }
            }

            public int DayLightDelta { get; set; }

            public DateTime DayLightEnd { get; set; }

            public string DaylightName { get; set; }

            public DateTime DayLightStart { get; set; }

            public string StandardName { get; set; }

            public int UtcOffset { get; set; }

            public IDictionary<string, object> ExtensionData
            {
                get { return m_ExtensionData; }
            }
        }
    }
}
