/*
 * Static date and time helpers. They truncate or round a DateTime, format values into report
 * strings with fixed or culture-driven patterns, produce millisecond Unix timestamps and convert
 * whole minutes and hours. FormatDate, FormatTime and FormatDateTime read mutable static
 * default-format properties, and InitializeFromSettings can overwrite these for the whole process.
 * So the order of settings loading and formatting decides which pattern is used. Cultures are
 * resolved by code through CultureInfo.GetCultureInfo, which throws for unknown codes.
 */
using System;
using System.Globalization;
using Common.DateTimeCommon;
using Common.Enums;

namespace Common
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// The epoch is held as a TimeSpan of ticks so that GetTimestampFromDateTime can use
        /// DateTime.Subtract(TimeSpan), which ignores Kind.
        /// </summary>
        private static readonly TimeSpan unixEpoch = new TimeSpan(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks);

        /// <summary>
        /// Replacement for the DateFormatString fields in WebForms
        /// </summary>
        public static string ReportDateTimeFormat => "dd/MM/yyyy HH:mm";
        public static string ReportDateFormat => "dd/MM/yyyy";
        public static string ReportTimeFormat => "t";
        public static string ReportDayFormat => "dddd";

        /// <summary>
        /// Keeps the date, the named fragment and every coarser one, and zeros the rest,
        /// milliseconds included, while preserving Kind. For example, 14:37:52 with Minute gives
        /// 14:37:00. Any other TimeFragment throws ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime TrimTime(this DateTime dateTime, TimeFragment timeFragment)
        {
            int hour;
            int minute = 0;
            int second = 0;

            switch (timeFragment)
            {
                case TimeFragment.Hour:
                    hour = dateTime.Hour;
                    break;
                case TimeFragment.Minute:
                    hour = dateTime.Hour;
                    minute = dateTime.Minute;
                    break;
                case TimeFragment.Second:
                    hour = dateTime.Hour;
                    minute = dateTime.Minute;
                    second = dateTime.Second;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(timeFragment));
            }

            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hour, minute, second, dateTime.Kind);
        }

        public static DateTime RoundUpToFullHour(this DateTime dateTime)
        {
            // Only Minute and Second decide the rounding: 10:00:00 stays 10:00, while 10:00:01
            // becomes 11:00.
            var zeroedDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);

            return dateTime.Minute <= 0 && dateTime.Second <= 0 ? zeroedDateTime : zeroedDateTime.AddHours(1);
        }

        public static string GetLocalDateTimeUserAbbreviation(DateTime dateTime, string initials)
        {
            // Converts to local time first, so a Utc or Unspecified value is shifted by the
            // machine's offset before it is formatted.
            return GetDateTimeUserAbbreviation(dateTime.ToLocalTime(), initials);
        }

        public static string GetDateTimeUserAbbreviation(DateTime date, string initials)
        {
            // Builds a compact day-month and hour-minute stamp followed by the initials; 09:07 on
            // 5 March with initials AB gives "0503 0907 AB".
            return $"{date.Day:D2}{date.Month:D2} {date.Hour:D2}{date.Minute:D2} {initials}";
        }

        public static string ToCultureDateTimeString(this DateTime dateTime, string cultureCode, DateTimeFormattingOptionEnum formattingOption = DateTimeFormattingOptionEnum.DateTime)
        {
            // Blank codes are rejected here; unknown codes throw from GetCultureInfo instead.
            if (string.IsNullOrWhiteSpace(cultureCode))
            {
                throw new ArgumentNullException(nameof(cultureCode));
            }

            var cultureInfo = CultureInfo.GetCultureInfo(cultureCode);

            if (cultureInfo == null)
            {
                throw new ArgumentException($"{nameof(cultureCode)}", "No culture specified for given culture code");
            }

            // The default branch passes the culture's DateTimeFormatInfo as the provider, which
            // formats with that culture's general "G" pattern (short date plus long time).
            return
                formattingOption switch
                {
                    DateTimeFormattingOptionEnum.DateOnly => dateTime.ToString(cultureInfo.DateTimeFormat.ShortDatePattern),
                    DateTimeFormattingOptionEnum.TimeOnly => dateTime.ToString(cultureInfo.DateTimeFormat.ShortTimePattern),
                    _ => dateTime.ToString(cultureInfo.DateTimeFormat),
                };
        }

        public static string ToCultureTimeString(this DateTime? dateTime, string cultureCode)
        {
            if (!dateTime.HasValue || string.IsNullOrWhiteSpace(cultureCode))
            {
                return "";
            }

            // "t" is the culture's short time pattern. A null value or a blank culture code yields
            // an empty string instead of an exception.
            return dateTime.Value.ToString(ReportTimeFormat, CultureInfo.GetCultureInfo(cultureCode));
        }

        public static string ToCultureDateString(this DateTime? dateTime, string cultureCode)
        {
            if (!dateTime.HasValue || string.IsNullOrWhiteSpace(cultureCode))
            {
                return "";
            }

            // The pattern is fixed, but "/" is replaced by the culture's date separator, so de-DE
            // prints dots between the parts.
            return dateTime.Value.ToString(ReportDateFormat, CultureInfo.GetCultureInfo(cultureCode));
        }

        public static long GetTimestampFromDateTime(DateTime dateTimeUtc)
        {
            // Returns milliseconds since the Unix epoch. Kind is not checked, so the caller must
            // pass a UTC value; one second after the epoch gives 1000.
            return dateTimeUtc.Subtract(unixEpoch).Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static int ConvertMinutesToHours(int minutes)
        {
            // The cast truncates toward zero: 90 gives 1 and -90 gives -1.
            return (int)TimeSpan.FromMinutes(minutes).TotalHours;
        }

        public static int? ConvertMinutesToHours(int? minutes)
        {
            // A null input passes through as null; any other value uses the truncating int
            // overload.
            return minutes == null ? null : ConvertMinutesToHours(minutes.Value);
        }

        public static int ConvertHoursToMinutes(int hours)
        {
            return (int)TimeSpan.FromHours(hours).TotalMinutes;
        }

        public static int? ConvertHoursToMinutes(int? hours)
        {
            // Same conversion as the int overload, with null passed through.
            return hours == null ? null : (int)TimeSpan.FromHours(hours.Value).TotalMinutes;
        }

        public static DateTime StartOfMinute(this DateTime date)
        {
            // Zeros seconds and milliseconds and keeps Kind.
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0, 0, date.Kind);
        }

        /// <summary>
        /// These are mutable process-wide defaults read by the Format methods below. The properties
        /// substitute a built-in pattern whenever a value has been set to blank.
        /// </summary>
        private static string defaultDateFormat = "dd.MM.yyyy";
        private static string defaultTimeFormat = "HH:mm:ss";
        private static string defaultDateTimeFormat = "dd.MM.yyyy HH:mm";

        public static string DefaultDateFormat
        {
            get => string.IsNullOrWhiteSpace(defaultDateFormat) ? "dd.MM.yyyy" : defaultDateFormat;
            set => defaultDateFormat = value;
        }
        public static string DefaultTimeFormat
        {
            get => string.IsNullOrWhiteSpace(defaultTimeFormat) ? "HH:mm:ss" : defaultTimeFormat;
            set => defaultTimeFormat = value;
        }
        public static string DefaultDateTimeFormat
        {
            // The blank fallback includes seconds, unlike the initial field value.
            get => string.IsNullOrWhiteSpace(defaultDateTimeFormat) ? "dd.MM.yyyy HH:mm:ss" : defaultDateTimeFormat;
            set => defaultDateTimeFormat = value;
        }

        public static string FormatDate(DateTime? date, string cultureCode = "de-DE")
        {
            // Converts to local time and returns an empty string for null. The culture check tests
            // DefaultDateTimeFormat even though the pattern here is DefaultDateFormat: when it
            // equals "ddHHmmMMMyy", en-US replaces cultureCode.
            return date.HasValue ? date.Value.ToLocalTime().ToString(DefaultDateFormat, CultureInfo.GetCultureInfo(DefaultDateTimeFormat == "ddHHmmMMMyy" ? "en-US" : cultureCode)) : "";
        }
        public static string FormatTime(DateTime? time, string cultureCode = "de-DE")
        {
            return time.HasValue ? time.Value.ToLocalTime().ToString(DefaultTimeFormat, CultureInfo.GetCultureInfo(DefaultDateTimeFormat == "ddHHmmMMMyy" ? "en-US" : cultureCode)) : "";
        }
        public static string FormatDateTime(DateTime? dateTime, string cultureCode = "de-DE")
        {
            return dateTime.HasValue ? dateTime.Value.ToLocalTime().ToString(DefaultDateTimeFormat, CultureInfo.GetCultureInfo(DefaultDateTimeFormat == "ddHHmmMMMyy" ? "en-US" : cultureCode)) : "";
        }

        public static void InitializeFromSettings(string customDateFormat)
        {
            // Blank settings are ignored so the current default stays. Only the date-time default
            // is changed.
            if (!string.IsNullOrWhiteSpace(customDateFormat))
            {
                DefaultDateTimeFormat = customDateFormat;
            }
        }
    }
}
