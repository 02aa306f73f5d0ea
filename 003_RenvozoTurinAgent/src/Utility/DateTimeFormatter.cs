using System;
using System.Globalization;

namespace Renvozo.Turin.Agent.Utility
{
    /// <summary>
    /// Date and time texts of glucose records, in the shapes BaseRecord.getDateTime parses back.
    /// </summary>
    public static class DateTimeFormatter
    {
        public static CultureInfo cultureInfo = CultureInfo.InvariantCulture;

        public static string getDateStringGivenDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", cultureInfo);
        }

        public static string getTimeStringGivenTime(DateTime time)
        {
            return time.ToString("HH:mm", cultureInfo);
        }
    }
}
