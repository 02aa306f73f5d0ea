/*
 * Stores a reading as separate date, time and value strings and orders records by the timestamp
 * those strings form. BloodGlucoseRecord adds a fixed "*" flag and a comment.
 */
using System;

namespace Renvozo.Turin.Agent.Utility
{
    public class BaseRecord : System.IComparable
    {
        protected string dateString = string.Empty;
        protected string timeString = string.Empty;
        protected string valueString = string.Empty;
        protected string flag = string.Empty;
        protected string comment = string.Empty;

        public BaseRecord(string dateStringIn, string timeStringIn, string valueIn)
        {
            dateString = dateStringIn;
            timeString = timeStringIn;
            valueString = valueIn;
        }

        public string getDateString() { return dateString; }
        public string getTimeString() { return timeString; }
        public DateTime getDateTime()
        {
            // Joins the two strings with a space and parses them exactly as year-month-day and
            // 24-hour hour:minute. A string with seconds or another separator makes ParseExact
            // throw a FormatException. The parse is repeated on every call.
            return DateTime.ParseExact(getDateString() + " " + getTimeString(), "yyyy-MM-dd HH:mm", DateTimeFormatter.cultureInfo);
        }
        public string getValueString() { return valueString; }
        public string getFlagString() { return flag; }
        public string getCommentString() { return comment; }

        public int CompareTo(object obj)
        {
            BaseRecord other = obj as BaseRecord;

            // Anything that is not a BaseRecord, including null, counts as earlier than this
            // record, so such entries sort first in ascending order.
            if (other == null)
                return 1;

            return DateTime.Compare(this.getDateTime(), other.getDateTime());
        }
    }

    public class BloodGlucoseRecord: BaseRecord
    {
        public BloodGlucoseRecord(string dateStringIn, string timeStringIn, string valueIn, string commentIn)
            : base(dateStringIn, timeStringIn, valueIn)
        {
            flag = "*";
            comment = commentIn;
        }
    }
}
