/*
 * Decodes one fixed nine-byte battery log record into display strings and renders it as a CSV row.
 * The constructor does all the parsing once and stores text in private fields: the record number,
 * a sensor date and time, a one-byte event code, and a two-byte voltage count. The getters and
 * GetCSVLine only read those fields. A caller builds the object from the raw bytes, then calls
 * GetCSVLine with false for the first row so the column header is prepended, and with true
 * afterwards. An unrecognised event code leaves the type column empty and puts the raw code and
 * voltage bytes into the voltage column instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class BatteryChargingEvent : ILogEvent
    {
        #region "Offset"

        /// <summary>
        /// Byte positions of each field inside the record; the constructor reads at literal indexes
        /// equal to these values.
        /// </summary>
        static class Offset
        {
            public static readonly ushort _RecordNo = 0;
            public static readonly ushort _DateEvent = 2;
            public static readonly ushort _TimeEvent = 4;
            public static readonly ushort _EventType = 6;
            public static readonly ushort _BatteryVoltage = 7;
        }
        #endregion "Offset"

        #region "Size"

        /// <summary>
        /// Field widths in bytes; 2 + 2 + 2 + 1 + 2 adds up to the nine returned by GetSize.
        /// </summary>
        static class Size
        {
            public static readonly ushort _RecordNo = 2;
            public static readonly ushort _DateEvent = 2;
            public static readonly ushort _TimeEvent = 2;
            public static readonly ushort _EventType = 1;
            public static readonly ushort _BatteryVoltage = 2;
        }
        #endregion "Size"

        private string _RecordNo = string.Empty;
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;
        private string _EventType=string.Empty;
        private string _BatteryVoltage = string.Empty;

        /// <summary>
        /// Expects at least nine bytes. Fewer makes GetRange or BitConverter throw, and the
        /// exception is logged and rethrown, so no partly decoded event reaches the caller.
        /// </summary>
        public BatteryChargingEvent(List<byte> eventBytes, 
            bool needReverseRecordNo = false)
        {
            try
            {
                List<byte> arrRecordNo = eventBytes.GetRange(0, 2);
                // Only the record number honours needReverseRecordNo. BitConverter reads in
                // machine byte order (little-endian on common hardware), so bytes 01 02 give 513
                // as stored and 258 when reversed. Date, time and voltage are never reversed.
                if (needReverseRecordNo) arrRecordNo.Reverse();

                _RecordNo = Convert.ToString(BitConverter.ToUInt16(arrRecordNo.ToArray(), 0));
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), 2),false);
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 4), false);
                // A single byte at index 6. GetEventType(byte) turns codes 0 to 6 into text such
                // as "3:Battery Low Alert" and returns empty for anything else.
                byte eventType = eventBytes.ToArray()[6];
                _EventType = GetEventType(eventType);
                // An empty type marks an unknown code. The voltage column then carries "Invalid
                // Event - ", the decimal code and the two voltage bytes formatted by
                // Helper.FormatBytesToString with a space separator, and no scaling is applied.
                if (_EventType == string.Empty)
                {
                    _BatteryVoltage = "Invalid Event - "+Convert.ToString(eventType)+","+Helper.FormatBytesToString(eventBytes.GetRange(7,2).ToArray(),' ');

                }
                else
                {
                    // The raw count is scaled by 0.006 V per unit, for example 700 gives 4.2 V.
                    // The result is formatted with the invariant culture, so the decimal separator
                    // is always a dot and cannot add an extra CSV column.
                    _BatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 7)*0.006, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        public string GetRecordNumber()
        {
            return _RecordNo;
        }

        public string GetDateEvent()
        {
            return _DateEvent;
        }

        public string GetTimeEvent()
        {
            return _TimeEvent;
        }

        public string GetBatteryVoltage()
        {
            return _BatteryVoltage;
        }

        public virtual string GetEventType()
        {
            return "READERBATTERY";
        }

        public virtual string GetEventTypeHeader()
        {
            string eventCSV = "READERBATTERY,MM/DD/YYYY,HH:MM:SS,Record Type,Battery Voltage (V),Record#"
                + "\r\n";
            return eventCSV;
        }

        public virtual string GetEventDetails()
        {
            //Overload this method in child class
            return string.Empty;
        }

        /// <summary>
        /// headerStatus true means the header was already written. False prepends the header, which
        /// ends in CRLF, so the first call yields two lines. The data line itself has no line
        /// ending. Errors are logged and the partly built string is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csv = string.Empty;

            try
            {
                if (!headerStatus)
                {
                    string header = GetEventTypeHeader();
                    csv = header;
                }

                csv += "READERBATTERY,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                // Uses the decoded code and name rather than the virtual GetEventType(), whose
                // constant READERBATTERY is already written in the first column.
                csv += _EventType+",";
                csv += Convert.ToString(GetBatteryVoltage());
                csv += "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }

        private string GetEventType(byte eventType)
        {
            string name=string.Empty;
            // The numeric code stays in front of the name in the result, so code 2 becomes
            // "2:Battery Charging Completed".
            switch(eventType){
                case 0:
                    name = "Periodic Battery Voltage Entry";
                    break;
                case 1:
                    name = "Battery Charging Initiated";
                    break;
                case 2:
                    name = "Battery Charging Completed";
                    break;
                case 3:
                    name = "Battery Low Alert";
                    break;
                case 4:
                    name = "Battery Charging Interrupted";
                    break;
                case 5:
                    name = "Battery Very Low Alert";
                    break;
                case 6:
                    name = "Empty Battery Alarm Asserted";
                    break;
                default:
                    name = "";
                    break;

            }
            if (name == string.Empty)
            {
                return string.Empty;
            }
            return (eventType+":" + name);
        }

        /// <summary>
        /// Fixed size: 2 record number + 2 date + 2 time + 1 type + 2 voltage = 9, the same as
        /// GetMaxRecordSize.
        /// </summary>
        public ushort GetSize()
        {
            return 9;// 6 header +2byte voltage+1 byte for type;
        }

        public static ushort GetMaxRecordSize()
        {
            return 9;
        }
    }
}
