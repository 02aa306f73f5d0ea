namespace CommunicationCommonLibrary.Util
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// DateUtil
    /// </summary>
    public class DateUtil
    {
        #region Constants
        /// <summary>
        /// Base year of sensor dates
        /// </summary>
        public const int YEAR_BASE = 2000;

        /// <summary>
        /// Custom Date Format
        /// </summary>
        public const string DATE_FORMAT = "MM/dd/yyyy";

        /// <summary>
        /// Time Format for Time part of DateTime
        /// </summary>
        public const string TIME_FORMAT = "HH:mm:ss";

        /// <summary>
        /// Custom Time Format for show time part of DateTime to User
        /// </summary>
        public const string CUSTOM_TIME_FORMAT = "hh:mm:ss tt";

        #endregion

        /// <summary>
        /// Converts to sensor time.
        /// </summary>
        /// <param name="hour">The hour.</param>
        /// <param name="minute">The minute.</param>
        /// <param name="second">The second.</param>
        /// <returns>Sensor time in UINT16 format</returns>
        public static UInt16 ToSensorTime(int hour, int minute, int second)
        {
            // Packs the time into 16 bits: hour in bits 11-15, minute in bits 5-10, and seconds
            // halved in bits 0-4, so odd seconds are lost. Example: 13:45:31 gives
            // (13<<11)+(45<<5)+15 = 26624+1440+15 = 28079. Minute is not masked, so a value above
            // 63 spills into the hour bits.
            return (UInt16)(((hour % 24) << 11) + (minute << 5) + (second / 2));
        }

        /// <summary>
        /// Converts to sensor date.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="date">The date.</param>
        /// <returns>Sensor Date in UINT16 format</returns>
        public static UInt16 ToSensorDate(int year, int month, int date)
        {
            // Packs the date into 16 bits: years since 2000 in bits 9-15, month in bits 5-8, and
            // day in bits 0-4. Example: 2015-03-07 gives (15<<9)+(3<<5)+7 = 7680+96+7 = 7783.
            // Years 2000 to 2127 fit in seven bits.
            return (UInt16)(((year - YEAR_BASE) << 9) + (month << 5) + (date));
        }

        /// <summary>
        /// Locals to sensor date.
        /// </summary>
        /// <param name="sDate">The s date.</param>
        /// <returns>Sensor Date in UINT16 format</returns>
        public static UInt16 LocalDateToSensorDate(string sDate)
        {
            // UInt16.MaxValue is what the caller gets back when the input cannot be parsed, so it
            // acts as the failure result.
            UInt16 iResult = UInt16.MaxValue;
            try
            {
                // Parsing always uses en-US, so input must be in month/day order whatever the
                // machine's culture is.
                IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
                DateTime dtResult = DateTime.Parse(sDate, culture, DateTimeStyles.None);
                iResult = ToSensorDate(dtResult.Year, dtResult.Month, dtResult.Day);
                return iResult;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return iResult;
            }
        }

        /// <summary>
        /// Converts display to sensor time.
        /// </summary>
        /// <param name="sLocalTime">The time (Local).</param>
        /// <param name="convertToGMT">if set to <c>true</c> [convert to GMT].</param>
        /// <returns>Sensor Time in UINT16 format</returns>
        public static UInt16 LocalTimeToSensorTime(string sLocalTime, bool convertToGMT = true)
        {
            // UInt16.MaxValue is returned on parse failure; SensorTimeToDisplayTime treats this
            // same value as "no time" and returns an empty string.
            UInt16 iResult = UInt16.MaxValue;
            try
            {
                IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
                DateTime dtResult = DateTime.Parse(sLocalTime, culture, System.Globalization.DateTimeStyles.None);

                // Convert to GMT 
                if (convertToGMT)
                {
                    // The date part is discarded after this conversion, so a time that crosses
                    // midnight into UTC loses the day change. Any matching date must be converted
                    // on its own.
                    dtResult = dtResult.ToUniversalTime();
                }

                iResult = ToSensorTime(dtResult.Hour, dtResult.Minute, dtResult.Second);

                return iResult;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return iResult;
            }
        }

        /// <summary>
        /// Converts sensor date to month/day/year string
        /// </summary>
        /// <param name="inpDate">The INP date.</param>
        /// <param name="convertToLocal">if set to <c>true</c> [convert to local].</param>
        /// <returns>Display Date in MM/dd/yyyy format</returns>
        public static string SensorDateToDisplayDate(UInt16 inpDate, bool convertToLocal = true, IFormatProvider culture = null)
        {
            int iYear = 0, iMonth = 0, iDate = 0;
            string sDate = string.Empty;

            try
            {
                // These masks match the layout that ToSensorDate writes: 7 bits of year, 4 of
                // month, and 5 of day.
                iYear = ((inpDate & 0xFE00) >> 9) + YEAR_BASE;
                iMonth = ((inpDate & 0x01E0) >> 5);
                iDate = (inpDate & 0x001F);

                // Convert to MM/dd/yyyy format
                sDate = Convert.ToString(iMonth).PadLeft(2, '0') + "/" + Convert.ToString(iDate).PadLeft(2, '0') + "/" + Convert.ToString(iYear);

                if (convertToLocal)
                {
                    // The bare date is parsed as a local date, so ToLocalTime keeps midnight on
                    // the same calendar day.
                    if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");

                    // Convert into local time
                    sDate = DateTime.Parse(sDate, culture, System.Globalization.DateTimeStyles.AssumeLocal).ToLocalTime().ToString(DATE_FORMAT);
                }

                return sDate;
            }
            catch (Exception ex)
            {
                // Fields that do not form a valid date, such as month 0 or 13, make Parse throw.
                // The result is then an empty string, not an exception.
                sDate = string.Empty;
                CommLibraryLogger.ErrorDump(ex);
                return sDate;
            }
        }

        /// <summary>
        /// Converts sensor date to a DateTime value
        /// </summary>
        /// <param name="inpDate">The INP date.</param>
        /// <param name="convertToLocal">if set to <c>true</c> [convert to local].</param>
        /// <returns>Display Date as DateTime</returns>
        public static DateTime SensorDateToDisplayDateValue(UInt16 inpDate, bool convertToLocal = true)
        {
            int iYear = 0, iMonth = 0, iDate = 0;
            string sDate = string.Empty;
            // Fields that do not form a valid date, such as month 0, make Parse throw; the error
            // is logged and passed on to the caller.
            DateTime dtDate = DateTime.Now;

            try
            {
                iYear = ((inpDate & 0xFE00) >> 9) + YEAR_BASE;
                iMonth = ((inpDate & 0x01E0) >> 5);
                iDate = (inpDate & 0x001F);

                // Convert to MM/dd/yyyy format
                sDate = Convert.ToString(iMonth).PadLeft(2, '0') + "/" + Convert.ToString(iDate).PadLeft(2, '0') + "/" + Convert.ToString(iYear);
                IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
                DateTime dtSDate = DateTime.Parse(sDate, culture, System.Globalization.DateTimeStyles.None);

                if (convertToLocal)
                {
                    // Convert into local time
                    dtDate = DateTime.SpecifyKind(dtSDate, DateTimeKind.Local).ToLocalTime();
                }
                else
                {
                    dtDate = dtSDate;
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
            return (dtDate);
        }


        /// <summary>
        /// Converts input sensor time to Display time(HH:MM:SS)
        /// </summary>
        /// <param name="sensorTime">The sensor time.</param>
        /// <param name="convertToLocal">if set to <c>true</c> [convert to local].</param>
        /// <returns> Display time(HH:MM:SS) format</returns>
        public static string SensorTimeToDisplayTime(UInt16 sensorTime, bool convertToLocal = true, IFormatProvider culture = null)
        {
            int iHour = (sensorTime & 0xF800) >> 11;
            int iMinute = (sensorTime & 0x07E0) >> 5;
            // The stored field is seconds divided by two, so doubling it restores even seconds
            // only. An hour field above 23 makes Parse throw, which yields an empty string.
            int iSeconds = (sensorTime & 0x001F) * 2;

            string sTime = string.Empty;
            DateTime dtTime = DateTime.Now;

            try
            {
                // 0xFFFF is the failure value from LocalTimeToSensorTime and is shown as blank,
                // not as 31:63:62.
                if (sensorTime == ushort.MaxValue)
                {
                    return sTime;
                }

                // Convert to HH:MM:ss format
                sTime = Convert.ToString(iHour).PadLeft(2, '0') + ":" + Convert.ToString(iMinute).PadLeft(2, '0') + ":" + Convert.ToString(iSeconds).PadLeft(2, '0');

                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");
                // Parsing a time with no date attaches today's date, so ToLocalTime applies
                // today's UTC offset and not the offset on the reading's own date.
                DateTime dtDateTime = DateTime.Parse(sTime, culture, System.Globalization.DateTimeStyles.None);
                if (convertToLocal)
                {
                    // Convert into local time
                    dtTime = dtDateTime.ToLocalTime();
                }
                else
                {
                    dtTime = dtDateTime;
                }
                sTime = GetFormattedTime(dtTime);
                return sTime;
            }
            catch (Exception ex)
            {
                sTime = string.Empty;
                CommLibraryLogger.ErrorDump(ex);
                return sTime;
            }
        }

        /// <summary>
        /// Converts GMT date and time values to local DateTime
        /// </summary>
        /// <param name="sGMTDate">The s GMT date.</param>
        /// <param name="sGMTTime">The s GMT time.</param>
        /// <param name="convertToLocal">if set to <c>true</c> [convert to local].</param>
        /// <returns></returns>
        public static DateTime GMTToDisplayDateTime(String sGMTDate, String sGMTTime, bool convertToLocal = true, IFormatProvider culture = null)
        {
            if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");
            // Parse can throw here because no exception is caught in this method; callers have to
            // handle bad strings themselves.
            DateTime dtTemp = DateTime.Parse(sGMTDate + " " + sGMTTime, culture, System.Globalization.DateTimeStyles.None);
            if (convertToLocal)
            {
                DateTime dtTempNew = dtTemp.ToLocalTime();
                return dtTempNew;
            }
            else
            {
                return dtTemp;
            }
        }


        /// <summary>
        /// Gets the DateTime parsed from the GMT date and time
        /// </summary>
        /// <param name="sGMTDate">The s GMT date.</param>
        /// <param name="sGMTTime">The s GMT time.</param>
        /// <param name="timeOffset">The time offset.</param>
        /// <returns></returns>
        public static DateTime GMTToDisplayDateTime(String sGMTDate, String sGMTTime, String timeOffset)
        {
            IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
            DateTime SystemTime = DateTime.Parse(sGMTDate + " " + sGMTTime, culture, System.Globalization.DateTimeStyles.None);
            DateTime TempTime = DateTime.Parse(timeOffset, culture, System.Globalization.DateTimeStyles.None);
            // DateTime is immutable. AddHours and AddMinutes return new values, which are
            // assigned back, so the hours and minutes of timeOffset are applied.
            SystemTime = SystemTime.AddHours(TempTime.Hour);
            SystemTime = SystemTime.AddMinutes(TempTime.Minute);
            return SystemTime;
        }


        /// <summary>
        /// Locals to GMT date time.
        /// </summary>
        /// <param name="sLocalDate">The s local date.</param>
        /// <param name="sLocalTime">The s local time.</param>
        /// <returns></returns>
        public static DateTime LocalToGMTDateTime(String sLocalDate, String sLocalTime)
        {
            DateTime sCurTime = DateTime.Now;
            IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
            sCurTime = DateTime.Parse(sLocalDate + " " + sLocalTime, culture, System.Globalization.DateTimeStyles.None).ToUniversalTime();
            return sCurTime;
        }

        /// <summary>
        /// Locales to specific date.
        /// </summary>
        /// <param name="sDate">The s local date.</param>
        /// <returns>DateTime object</returns>
        public static DateTime GetLocaleSpecificDate(String sDate)
        {
            IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
            DateTime dtNewDate = DateTime.Parse(sDate, culture, System.Globalization.DateTimeStyles.None);            
            return dtNewDate;
        }

        /// <summary>
        /// Gets the formatted time.
        /// </summary>
        /// <param name="dtTime">The dt time.</param>
        /// <returns>Formatted Time String</returns>
        public static string GetFormattedTime(DateTime dtTime)
        {
            // HH gives a 24-hour clock, which matches TIME_FORMAT and not CUSTOM_TIME_FORMAT.
            return dtTime.ToString("HH") + ":" + dtTime.ToString("mm") + ":" + dtTime.ToString("ss");
        }

        /// <summary>
        /// Sets the locale specific custom format.
        /// </summary>
        /// <param name="dtp">The DateTimePicker control reference.</param>
        public static void SetLocaleSpecificCustomFormat(DateTimePicker dtp)
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            DateTimeFormatInfo info = ci.DateTimeFormat;
            string strDatePattern = info.ShortDatePattern;

            dtp.Format = DateTimePickerFormat.Custom;
            // The date part follows the user's current culture, while the time is always shown on
            // a 12-hour clock with AM/PM.
            dtp.CustomFormat = strDatePattern + " " + "hh:mm:ss tt";
        }
    }
}
