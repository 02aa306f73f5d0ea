using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// It represents the battery charging event.
    /// </summary>
    public class BatteryChargingEvent : ILogEvent
    {
        /// <summary>
        /// The class _Size defines all the fields names and their corresponding data size.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// Field widths in bytes, in record order. The offsets and the record size are built
            /// from these values, so a width change moves every later field.
            /// </summary>
            public static readonly int _RecordNo = 2;
            public static readonly int _DateEvent = 2;
            public static readonly int _TimeEvent = 2;
            public static readonly int _EventType = 1;
            public static readonly int _BatteryVoltage = 2;
        }

        /// <summary>
        /// The class _Offset defines all the relevant data field offset in the command mesaage.
        /// </summary>
        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous field's offset plus its size: RecordNo 0, DateEvent 2,
            /// TimeEvent 4, EventType 6, BatteryVoltage 7. Static initializers run in textual
            /// order, so a field listed before the one it depends on would see 0.
            /// </summary>
            public static readonly int _RecordNo = 0;
            public static readonly int _DateEvent = BatteryChargingEvent.Size._RecordNo + BatteryChargingEvent.Offset._RecordNo;
            public static readonly int _TimeEvent = BatteryChargingEvent.Size._DateEvent + BatteryChargingEvent.Offset._DateEvent;
            public static readonly int _EventType = BatteryChargingEvent.Size._TimeEvent + BatteryChargingEvent.Offset._TimeEvent;
            public static readonly int _BatteryVoltage = BatteryChargingEvent.Size._EventType + BatteryChargingEvent.Offset._EventType;
        }

        /// <summary>
        /// Member variable definition
        /// </summary>
        private string _RecordNo = string.Empty;
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;
        private string _EventType = string.Empty;
        private string _BatteryVoltage = string.Empty;

        /// <summary>
        /// Public and never read or written inside this class.
        /// </summary>
        public int firmware_version = 0;

        /// <summary>
        /// It parses the raw event data bytes.
        /// </summary>
        /// <param name="eventBytes">the raw event data bytes</param>
        /// <param name="needReverseRecordNo">this attribute denotes if reverse the bytes for the event segment of record number</param>
        public BatteryChargingEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list leaves every field as an empty string, so the getters and the CSV
                // line show blank columns instead of failing.
                if (eventBytes == null) return;
                // GetRange copies the two bytes, so reversing them does not change eventBytes. The
                // list must hold at least 9 bytes (GetSize); a shorter list throws inside this
                // try.
                List<Byte> recordNo = eventBytes.GetRange(BatteryChargingEvent.Offset._RecordNo, BatteryChargingEvent.Size._RecordNo);
                if (needReverseRecordNo)
                {
                    recordNo.Reverse();
                }
                // BitConverter reads in machine byte order, which is little-endian on Windows. The
                // reverse flag swaps only the record number; date, time and voltage are always
                // read unswapped.
                _RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNo.ToArray(), 0));
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEvent.Offset._DateEvent));
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEvent.Offset._TimeEvent));

                Byte event_type = eventBytes.ToArray()[BatteryChargingEvent.Offset._EventType];
                _EventType = GetEventType(event_type);
                if (_EventType == string.Empty)
                {
                    _BatteryVoltage = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingEvent.Offset._BatteryVoltage, BatteryChargingEvent.Size._BatteryVoltage).ToArray(), ' ');
                }
                else
                {
                    // The raw value is scaled by 0.006 V per count, e.g. 700 gives 4.2 and the
                    // maximum 65535 gives about 393.21. The text comes from double formatting, so
                    // it can show binary rounding digits.
                    _BatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEvent.Offset._BatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so the caller never receives a partly
                // built event.
                CommLibraryLogger.ErrorDump(ex);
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

        /// <summary>
        /// It returns the event generating device's internal counter value.
        /// </summary>
        /// <returns>Global counter value of the event.</returns>
        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        public string GetBatteryVoltage()
        {
            return _BatteryVoltage;
        }

        public virtual string GetEventType()
        {
            return "READERBATTERY";
        }

        /// <summary>
        /// It returns the event value.
        /// </summary>
        /// <returns>Each specific event will return the value what is more meanfuling.</returns>
        public virtual string GetEventValue()
        {
            return _BatteryVoltage;
        }


        public virtual string GetEventTypeHeader()
        {
            string eventTypeHeader = string.Empty;
            // The column order here must match the field order in GetCSVLine. The header ends with
            // CRLF, so the data line follows it on a new row.
            eventTypeHeader = "READERBATTERY,MM/DD/YYYY,HH:MM:SS,Record Type,Battery Voltage (V),Record#\r\n";
            return eventTypeHeader;
        }

        public virtual string GetEventDetails()
        {
            return string.Empty;
        }

        /// <summary>
        /// It returns the CSV line of the event, preceded by the header when it is not written yet.
        /// </summary>
        /// <param name="headerStatus">true if the header is already written</param>
        /// <returns>The CSV line.</returns>
        public string GetCSVLine(bool headerStatus)
        {
            string line = string.Empty;
            try
            {
                if (!headerStatus)
                {
                    string headerInfo = this.GetEventTypeHeader();
                    line= line + headerInfo;
                }
                line = line + "READERBATTERY,";
                line = line + this.GetDateEvent() + ",";
                line = line + this.GetTimeEvent() + ",";
                // The raw _EventType is written, which is the code and its description, e.g.
                // "3:Battery Low Alert".
                line = line + _EventType + ",";
                line = line + this.GetBatteryVoltage();
                line = line + "," + this.GetRecordNumber();

            }
            catch (Exception ex)
            {
                // Unlike the constructor, a failure here is logged and not rethrown, and the text
                // built so far is returned.
                CommLibraryLogger.ErrorDump(ex);
            }

            return line;
        }

        /// <summary>
        /// It returns the string value for the battery charging event type.
        /// </summary>
        /// <param name="eventType">the event type code</param>
        /// <returns>The event type code followed by its description.</returns>
        private string GetEventType(Byte eventType)
        {
            string eventValue = string.Empty;
            switch (eventType)
            {
                case 0: eventValue = "Periodic Battery Voltage Entry";
                    break;
                case 1: eventValue = "Battery Charging Initiated";
                    break;
                case 2: eventValue = "Battery Charging Completed";
                    break;
                case 3: eventValue = "Battery Low Alert";
                    break;
                case 4: eventValue = "Battery Charging Interrupted";
                    break;
                case 5: eventValue = "Battery Very Low Alert";
                    break;
                case 6: eventValue = "Empty Battery Alarm Asserted";
                    break;
                case 7: eventValue = "Battery Log Type Charge Mode Changed";
                    break;
                default: eventValue = string.Empty;
                    break;
            }

            return eventValue == string.Empty ? string.Empty : Convert.ToString(eventType) + ":" + eventValue;
        }

        public ushort GetSize()
        {
            // 2+2+2+1+2 = 9 bytes per record, the same value as GetMaxRecordSize.
            return (ushort)(BatteryChargingEvent.Size._RecordNo + BatteryChargingEvent.Size._DateEvent + BatteryChargingEvent.Size._TimeEvent + BatteryChargingEvent.Size._EventType + BatteryChargingEvent.Size._BatteryVoltage);
        }


        public static ushort GetMaxRecordSize()
        {
            return (ushort)(BatteryChargingEvent.Size._RecordNo + BatteryChargingEvent.Size._DateEvent + BatteryChargingEvent.Size._TimeEvent + BatteryChargingEvent.Size._EventType + BatteryChargingEvent.Size._BatteryVoltage);
        }

    }
}
