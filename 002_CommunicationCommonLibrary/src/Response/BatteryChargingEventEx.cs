/*
 * Turns one fixed-layout 16-byte battery log record into display strings and writes them out as a
 * CSV row through the ILogEvent members. The Size table gives each field's width in bytes, and the
 * Offset table chains those widths into start positions, so the constructor can slice every field
 * out of the raw list. All decoding happens once, in the constructor. The getters and GetCSVLine
 * only return or join the stored strings. An unknown event code switches the three battery fields
 * from scaled numbers to an "Invalid Event" text that carries the raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// It represents the battery charging event.
    /// </summary>
    public class BatteryChargingEventEx : ILogEvent
    {
        /// <summary>
        /// The class _Size defines all the fields names and their corresponding data size.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// Field widths in bytes, in wire order. GetSize and GetMaxRecordSize add them up to
            /// 2+2+2+4+1+2+2+1 = 16.
            /// </summary>
            public static readonly int _RecordNo = 2;
            public static readonly int _DateEvent = 2;
            public static readonly int _TimeEvent = 2;
            public static readonly int _GlobalCounter = 4;
            public static readonly int _EventType = 1;
            public static readonly int _BatteryVoltage = 2;
            public static readonly int _AvgBatteryVoltage = 2;
            public static readonly int _BatteryPercentComplete = 1;
        }

        /// <summary>
        /// The class _Offset defines all the relevant data field offset in the command mesaage.
        /// </summary>
        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous field's offset plus that field's width, which gives 0,
            /// 2, 4, 6, 10, 11, 13 and 15. Static readonly fields initialize in textual order, so
            /// each line must stay below the one it reads; moved above it, that line would read 0.
            /// </summary>
            public static readonly int _RecordNo = 0;
            public static readonly int _DateEvent = BatteryChargingEventEx.Size._RecordNo + BatteryChargingEventEx.Offset._RecordNo;
            public static readonly int _TimeEvent = BatteryChargingEventEx.Size._DateEvent + BatteryChargingEventEx.Offset._DateEvent;
            public static readonly int _GlobalCounter = BatteryChargingEventEx.Size._TimeEvent + BatteryChargingEventEx.Offset._TimeEvent;
            public static readonly int _EventType = BatteryChargingEventEx.Size._GlobalCounter + BatteryChargingEventEx.Offset._GlobalCounter;
            public static readonly int _BatteryVoltage = BatteryChargingEventEx.Size._EventType + BatteryChargingEventEx.Offset._EventType;
            public static readonly int _AvgBatteryVoltage = BatteryChargingEventEx.Size._BatteryVoltage + BatteryChargingEventEx.Offset._BatteryVoltage;
            public static readonly int _BatteryPercentComplete = BatteryChargingEventEx.Size._AvgBatteryVoltage + BatteryChargingEventEx.Offset._AvgBatteryVoltage;
        }

        /// <summary>
        /// Member variable definition
        /// </summary>
        private string _RecordNo = string.Empty;
        /// <summary>
        /// Every field stays string.Empty when the constructor receives null, so such a record
        /// prints as empty CSV cells.
        /// </summary>
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;
        private string _GlobalCounter = string.Empty;
        private string _EventType = string.Empty;
        private string _BatteryVoltage = string.Empty;
        private string _AvgBatteryVoltage = string.Empty;
        private string _BatteryPercentComplete = string.Empty;

        /// <summary>
        /// It parses the raw event data bytes.
        /// </summary>
        /// <param name="eventBytes">the raw event data bytes</param>
        /// <param name="needReverseRecordNo">this attribute denotes if reverse the bytes for the event segment of record number</param>
        public BatteryChargingEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // Null input leaves all fields empty instead of throwing. A list shorter than 16
                // bytes makes GetRange, BitConverter or the indexer below throw instead.
                if (eventBytes == null) return;
                // Only the record number can be byte-swapped. With bytes 0x01 0x02 it reads 513 on
                // a little-endian machine, or 258 when reversed. Date, time and the later fields
                // are always read in the platform's byte order.
                List<Byte> recordNo = eventBytes.GetRange(BatteryChargingEventEx.Offset._RecordNo, BatteryChargingEventEx.Size._RecordNo);
                if (needReverseRecordNo)
                {
                    recordNo.Reverse();
                }
                _RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNo.ToArray(), 0));
                // Date and time are raw 16-bit values that DateUtil turns into display text.
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEventEx.Offset._DateEvent));
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEventEx.Offset._TimeEvent));
                // Unsigned 32-bit counter at offset 6, stored as decimal text.
                _GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), BatteryChargingEventEx.Offset._GlobalCounter));
                Byte event_type = eventBytes.ToArray()[BatteryChargingEventEx.Offset._EventType];
                _EventType = GetEventType(event_type);
                // GetEventType(Byte) returns empty only for codes above 7, and that marks the
                // record as invalid.
                if (_EventType == string.Empty)
                {
                    // For an invalid record, each battery field holds the event code and that
                    // field's own raw bytes as formatted by Helper. For example, code 9 gives text
                    // that starts with "Invalid Event - 9,".
                    _BatteryVoltage = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingEventEx.Offset._BatteryVoltage, BatteryChargingEventEx.Size._BatteryVoltage).ToArray(), ' ');
                    _AvgBatteryVoltage = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingEventEx.Offset._AvgBatteryVoltage, BatteryChargingEventEx.Size._AvgBatteryVoltage).ToArray(), ' ');
                    _BatteryPercentComplete = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingEventEx.Offset._BatteryPercentComplete, BatteryChargingEventEx.Size._BatteryPercentComplete).ToArray(), ' ');
                }
                else
                {
                    // The voltage is the unsigned raw value times 0.006, so raw 500 yields about
                    // 3. The invariant culture keeps '.' as the decimal mark, so no comma can
                    // appear inside this CSV value.
                    _BatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEventEx.Offset._BatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                    // For code 7 only, the average is read as signed. Bytes 0xFF 0xFF then give -1
                    // × 0.006 = -0.006 rather than 65535 × 0.006. The test compares against the
                    // full "7:..." label that GetEventType(7) builds.
                    if (_EventType == GetEventType(7))
                        _AvgBatteryVoltage = Convert.ToString((float)BitConverter.ToInt16(eventBytes.ToArray(), BatteryChargingEventEx.Offset._AvgBatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                    else _AvgBatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingEventEx.Offset._AvgBatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                    // The percentage code byte at offset 15 is mapped to text by
                    // getBatteryPercentCompleteString.
                    _BatteryPercentComplete = getBatteryPercentCompleteString(eventBytes.ToArray()[BatteryChargingEventEx.Offset._BatteryPercentComplete]);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with 'throw;', which keeps the
                // original stack trace, so the caller never receives a half-parsed object.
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
            // Decimal text of the 4-byte counter, or empty when the constructor got null.
            return _GlobalCounter;
        }

        public string GetBatteryVoltage()
        {
            return _BatteryVoltage;
        }

        public string GetAvgBatteryVoltage()
        {
            return _AvgBatteryVoltage;
        }


        public string GetBatteryPercentComplete()
        {
            return _BatteryPercentComplete;
        }

        /// <summary>
        /// Returns the fixed log category, not the decoded record code. The code text is kept in
        /// _EventType and only GetCSVLine writes it.
        /// </summary>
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
            // Reports the instantaneous voltage, not the average or the percentage.
            return _BatteryVoltage;
        }


        public virtual string GetEventTypeHeader()
        {
            string eventTypeHeader = string.Empty;
            // Nine columns, in the same order that GetCSVLine writes them; a change to one must be
            // mirrored in the other. The header ends in CRLF, while the data row has no line
            // ending of its own.
            eventTypeHeader += "READERBATTERY,MM/DD/YYYY,HH:MM:SS,Global Counter,Record Type,Battery Voltage (V),Average Battery Voltage (V),Percentage,Record#\r\n";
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
                // With headerStatus false, the header and the row come back together in one
                // string.
                if (!headerStatus)
                {
                    string headerInfo = this.GetEventTypeHeader();
                    line = line + headerInfo;
                }
                line = line + "READERBATTERY,";
                line = line + this.GetDateEvent() + ",";
                line = line + this.GetTimeEvent() + ",";
                line = line + this.GetGlobalCounter() + ",";
                // Writes the decoded code text, such as "2:Battery Charging Completed", not
                // GetEventType(), which would repeat READERBATTERY.
                line = line + _EventType + ",";
                line = line + this.GetBatteryVoltage() + ",";
                line = line + this.GetAvgBatteryVoltage() + ",";
                line = line + this.GetBatteryPercentComplete();
                line = line + "," + this.GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Errors are logged but not rethrown, so the caller can get back a partial row.
                CommLibraryLogger.ErrorDump(ex);
            }
            return line;
        }

        // Function to change hex code to percent completed
        private string getBatteryPercentCompleteString(Byte value)
        {
            string batteryPercentComplete = string.Empty;
            // Only codes 0, 2, 4, 7 and 11 map to a percentage. Any other byte, for example 5,
            // becomes "5:Unknown".
            switch (value)
            {
                case 0: batteryPercentComplete = "0%";
                    break;
                case 2: batteryPercentComplete = "10%";
                    break;
                case 4: batteryPercentComplete = "35%";
                    break;
                case 7: batteryPercentComplete = "65%";
                    break;
                case 11: batteryPercentComplete = "100%";
                    break;
                default: batteryPercentComplete = Convert.ToString(value) + ":Unknown";
                    break;
            }
            return batteryPercentComplete;
        }

        /// <summary>
        /// It returns the string value for the battery charging event type.
        /// </summary>
        /// <param name="eventType">the event type code</param>
        /// <returns>The event type code followed by its description.</returns>
        private string GetEventType(Byte eventType)
        {
            string eventValue = string.Empty;
            // Codes 0 to 7 get a label prefixed by the code, so 3 gives "3:Battery Low Alert". Any
            // other code gives string.Empty, which the constructor treats as an invalid record.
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
            // Adds the field widths up to 16. GetMaxRecordSize returns the same number without
            // needing an instance.
            return (ushort)(BatteryChargingEventEx.Size._RecordNo + BatteryChargingEventEx.Size._DateEvent + BatteryChargingEventEx.Size._TimeEvent + BatteryChargingEventEx.Size._GlobalCounter + BatteryChargingEventEx.Size._EventType + BatteryChargingEventEx.Size._BatteryVoltage + BatteryChargingEventEx.Size._AvgBatteryVoltage + BatteryChargingEventEx.Size._BatteryPercentComplete);
        }


        public static ushort GetMaxRecordSize()
        {
            return (ushort)(BatteryChargingEventEx.Size._RecordNo + BatteryChargingEventEx.Size._DateEvent + BatteryChargingEventEx.Size._TimeEvent + BatteryChargingEventEx.Size._GlobalCounter + BatteryChargingEventEx.Size._EventType + BatteryChargingEventEx.Size._BatteryVoltage + BatteryChargingEventEx.Size._AvgBatteryVoltage + BatteryChargingEventEx.Size._BatteryPercentComplete);
        }

    }
}
