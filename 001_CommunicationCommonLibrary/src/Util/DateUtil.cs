/*
 * Converts dates and times between text, DateTime and a 16-bit packed sensor format. A time packs
 * hour, minute and halved seconds, and a date packs the year offset from 2000, month and day. All
 * parsing uses the en-US culture whatever the machine's settings, so input strings must be
 * month-first. Encoding can shift local time to UTC and decoding can shift back. Most string paths
 * log failures through CommLibraryLogger.ErrorDump and return 0xFFFF or an empty string instead of
 * throwing. One helper sets a DateTimePicker's custom format from the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Util
{
    public class DateUtil
    {
        /// <summary>
        /// Epoch of the packed year field. Its 7 bits hold offsets 0 to 127, so years 2000 through
        /// 2127 fit.
        /// </summary>
        public const int YEAR_BASE = 2000;
        public const string DATE_FORMAT = "MM/dd/yyyy";
        public const string TIME_FORMAT = "HH:mm:ss";
        public const string CUSTOM_TIME_FORMAT = "hh:mm:ss tt";

        /// <summary>
        /// Bits 15-11 hold the hour, 10-5 the minute and 4-0 the seconds halved. For example,
        /// 13:45:31 gives 26624 + 1440 + 15 = 28079, which decodes to 13:45:30, so odd seconds lose
        /// one. The hour is reduced mod 24, but minutes are not masked, so callers must pass 0-59.
        /// </summary>
        public static ushort ToSensorTime(int hour, int minute, int second)
        {
            return (ushort) (((hour%24) << 11) + (minute << 5) + (second/2));
        }

        /// <summary>
        /// Bits 15-9 hold the year minus 2000, 8-5 the month and 4-0 the day. For example, year
        /// offset 10, month 3 and day 9 give 5120 + 96 + 9 = 5225. Nothing is masked, so inputs
        /// must stay within 2000-2127, 1-12 and 1-31.
        /// </summary>
        public static ushort ToSensorDate(int year, int month, int date)
        {
            return (ushort) (((year - YEAR_BASE) << 9) + (month << 5) + date);
        }

        public static ushort LocalDateToSensorDate(string sDate)
        {
            // Returned when parsing fails. As a date this value decodes to month 15, which
            // SensorDateToDisplayDate cannot parse, so it reads back as an empty string.
            ushort date = 0xFFFF;
            try
            {
                var ciUS = CultureInfo.CreateSpecificCulture("en-US");
                var dt = DateTime.Parse(sDate, ciUS, DateTimeStyles.None);
                date = ToSensorDate(dt.Year, dt.Month, dt.Day);
                return date;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return date;
            }
        }

        public static ushort LocalTimeToSensorTime(string sLocalTime, bool convertToGMT = true)
        {
            ushort time = 0xFFFF;
            try
            {
                var ciUS = CultureInfo.CreateSpecificCulture("en-US");
                var dt = DateTime.Parse(sLocalTime, ciUS, DateTimeStyles.None);
                // With the default true, a local wall-clock time becomes UTC before packing. Only
                // the time of day is kept, so a shift across midnight loses the day change.
                if (convertToGMT)
                    dt = dt.ToUniversalTime();

                time = ToSensorTime(dt.Hour, dt.Minute, dt.Second);
                return time;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return time;
            }
        }

        public static string SensorDateToDisplayDate(ushort inpDate, bool convertToLocal = true)
        {
            int year = 0;
            int month = 0;
            int date = 0;
            var sDate = string.Empty;

            try
            {
                // Inverse of ToSensorDate, so 5225 decodes back to offset 10, month 3 and day 9. A
                // month of 0 or above 12, or a day of 0, makes the parse below throw, and the
                // method then returns an empty string.
                year = ((inpDate & 0xFE00) >> 9) + YEAR_BASE;
                month = ((inpDate & 0x1E0) >> 5);
                date = (inpDate & 0x1F);

                sDate = Convert.ToString(month).PadLeft(2, '0') + "/" + Convert.ToString(date).PadLeft(2, '0') + "/" +
                        Convert.ToString(year);

                if (convertToLocal)
                {
                    var ciUS = CultureInfo.CreateSpecificCulture("en-US");
                    var tempDT = DateTime.Parse(sDate, ciUS, DateTimeStyles.AssumeLocal);
                    // The value is parsed as a local date, so midnight stays on the same calendar
                    // day.
                    var localDT = tempDT.ToLocalTime();
                    sDate = localDT.ToString(DATE_FORMAT);
                }

                return sDate;
            }
            catch (Exception ex)
            {
                sDate = string.Empty;
                CommLibraryLogger.ErrorDump(ex);
                return sDate;
            }
        }

        /// <summary>
        /// A decode or parse failure, such as month 0, is logged and passed on to the caller.
        /// </summary>
        public static DateTime SensorDateToDisplayDateValue(ushort inpDate, bool convertToLocal = true)
        {
            int year = 0;
            int month = 0;
            int date = 0;
            var sDate = string.Empty;
            var localDT = DateTime.Now;

            try
            {
                year = ((inpDate & 0xFE00) >> 9) + YEAR_BASE;
                month = ((inpDate & 0x1E0) >> 5);
                date = (inpDate & 0x1F);

                sDate = Convert.ToString(month).PadLeft(2, '0') + "/" + Convert.ToString(date).PadLeft(2, '0') + "/" +
                        Convert.ToString(year);

                var ciUS = CultureInfo.CreateSpecificCulture("en-US");
                var tempDT = DateTime.Parse(sDate, ciUS, DateTimeStyles.None);
                // SpecifyKind marks the value as local, so ToLocalTime returns it unchanged. With
                // false, the Unspecified value is returned exactly as parsed.
                if (convertToLocal)
                    localDT = DateTime.SpecifyKind(tempDT, DateTimeKind.Local).ToLocalTime();
                else
                    localDT = tempDT;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }

            return localDT;
        }

        public static string SensorTimeToDisplayTime(ushort sensorTime, bool convertToLocal = true)
        {
            // Decoding runs before the 0xFFFF check. Seconds come back even, because the stored
            // halves are doubled.
            int hours = ((sensorTime & 0xF800) >> 11);
            int minutes = ((sensorTime & 0x7E0) >> 5);
            int seconds = ((sensorTime & 0x1F)*2);

            var localTime = string.Empty;

            var gmtTime = DateTime.Now;

            try
            {
                // 0xFFFF, the failure value of LocalTimeToSensorTime, yields an empty string
                // instead of a time.
                if (sensorTime == 0xFFFF)
                    return localTime;

                localTime = Convert.ToString(hours).PadLeft(2, '0') + ":" + Convert.ToString(minutes).PadLeft(2, '0') +
                            ":" + Convert.ToString(seconds).PadLeft(2, '0');

                var ciUS = CultureInfo.CreateSpecificCulture("en-US");
                // The parsed time of day gets today's date. ToLocalTime treats this Unspecified
                // value as UTC, so a stored GMT time becomes local and may wrap past midnight.
                // Only the time of day is then formatted.
                var tempDT = DateTime.Parse(localTime, ciUS, DateTimeStyles.None);
                if (convertToLocal)
                    gmtTime = tempDT.ToLocalTime();
                else
                    gmtTime = tempDT;

                localTime = GetFormattedTime(gmtTime);
                return localTime;
            }
            catch (Exception ex)
            {
                localTime = string.Empty;
                CommLibraryLogger.ErrorDump(ex);
                return localTime;
            }
        }

        /// <summary>
        /// Joins date and time into one en-US string. Parse failures propagate to the caller,
        /// unlike in the sensor helpers. ToLocalTime treats the Unspecified result as UTC.
        /// </summary>
        public static DateTime GMTToDisplayDateTime(string sGMTDate, string sGMTTime, bool convertToLocal = true)
        {
            var local = DateTime.Now;
            var ciUS = CultureInfo.CreateSpecificCulture("en-US");

            var currentDT = DateTime.Parse(sGMTDate + " " + sGMTTime, ciUS, DateTimeStyles.None);
            if (convertToLocal)
                local = currentDT.ToLocalTime();
            else
                local = currentDT;

            return local;
        }

        public static DateTime GMTToDisplayDateTime(string sGMTDate, string sGMTTime, string timeOffset)
        {
            var ciUS = CultureInfo.CreateSpecificCulture("en-US");
            var baseDT = DateTime.Parse(sGMTDate + " " + sGMTTime, ciUS, DateTimeStyles.None);
            DateTime offsetTime;
            // The offset is parsed as a time of day, and only its hour and minute are added, so
            // "05:30" adds 5 hours 30 minutes. An unparseable offset leaves the base time
            // unchanged.
            if (DateTime.TryParse(timeOffset, ciUS, DateTimeStyles.None, out offsetTime))
            {
                baseDT = baseDT.AddHours(offsetTime.Hour);
                baseDT = baseDT.AddMinutes(offsetTime.Minute);
            }

            return baseDT;
        }

        public static DateTime LocalToGMTDateTime(string sLocalDate, string sLocalTime)
        {
            var gmt = DateTime.Now;
            var ciUS = CultureInfo.CreateSpecificCulture("en-US");

            // The combined value is Unspecified, so ToUniversalTime treats it as local time before
            // converting.
            gmt = DateTime.Parse(sLocalDate + " " + sLocalTime, ciUS, DateTimeStyles.None).ToUniversalTime();

            return gmt;
        }

        public static DateTime GetLocaleSpecificDate(string sDate)
        {
            var ciUS = CultureInfo.CreateSpecificCulture("en-US");
            var retDate = DateTime.Parse(sDate, ciUS, DateTimeStyles.None);

            return retDate;
        }

        public static string GetFormattedTime(DateTime dtTime)
        {
            // Uses the 24-hour clock, matching TIME_FORMAT, so 1:05:09 PM becomes "13:05:09".
            return dtTime.ToString("HH") + ":" + dtTime.ToString("mm") + ":" + dtTime.ToString("ss");
        }

        /// <summary>
        /// The date part follows the machine's current culture, but the time is always the fixed
        /// 12-hour pattern with an AM/PM designator.
        /// </summary>
        public static void SetLocaleSpecificCustomFormat(DateTimePicker dtp)
        {
            var currentCulture = CultureInfo.CurrentCulture;
            var dtfi = currentCulture.DateTimeFormat;
            var shortDateFormat = dtfi.ShortDatePattern;

            dtp.Format = DateTimePickerFormat.Custom;
            dtp.CustomFormat = shortDateFormat + " " + CUSTOM_TIME_FORMAT;
        }
    }
}
