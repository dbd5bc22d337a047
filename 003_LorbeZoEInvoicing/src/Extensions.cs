/*
 * Converts between DateTime values and Unix time counted in milliseconds, and parses date strings.
 * Values that cannot be converted become DateTime.MinValue.
 */
using System;

namespace LorbeZo.EInvoicing
{
    /// <summary>
    /// Extensions class for data type conversions
    /// </summary>
    public static class Extensions
    {
        public static DateTime ToLocalDateTime(this long unixtime)
        {
            // Zero and negative inputs map to DateTime.MinValue, so an unset timestamp of 0 never
            // turns into 1 January 1970.
            if (unixtime <= 0)
                return DateTime.MinValue;
            else
            {
                DateTime unixTimeBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Example: 1000 gives 00:00:01 UTC on 1 January 1970, then shifted to the
                // machine's local time zone.
                return TimeZone.CurrentTimeZone.ToLocalTime(unixTimeBase.AddMilliseconds(unixtime));
            }
        }

        public static DateTime ToUniversallDateTime(this long unixtime)
        {
            if (unixtime <= 0)
                return DateTime.MinValue;
            else
            {
                DateTime unixTimeBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return TimeZone.CurrentTimeZone.ToUniversalTime(unixTimeBase.AddMilliseconds(unixtime));
            }
        }

        public static long ToUnixDateTime(this DateTime dateTime)
        {
            DateTime unixTimeBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // ToUniversalTime treats a DateTime of Unspecified kind as local before the difference
            // is taken. The cast truncates any fractional milliseconds.
            return (long)(dateTime.ToUniversalTime() - unixTimeBase).TotalMilliseconds;
        }

        public static DateTime ToDateTime(this string dateTimeString)
        {
            DateTime dateTime = DateTime.MinValue;
            DateTimeOffset dateTimeOffset;
            // Unparsable or null input leaves the MinValue default. A parsed offset is normalised
            // to UTC and then expressed in local time.
            if (DateTimeOffset.TryParse(dateTimeString, out dateTimeOffset))
            {
                dateTime = dateTimeOffset.UtcDateTime.ToLocalTime();
            }

            return dateTime;
        }
    }
}
