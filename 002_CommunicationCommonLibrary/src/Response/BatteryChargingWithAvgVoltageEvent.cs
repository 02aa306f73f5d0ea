/*
 * Decodes one 12-byte battery record that carries an instant voltage, an average voltage and a
 * charge-percentage code, and stores every field as display text for the ILogEvent getters and
 * GetCSVLine. Byte positions come from the Size widths, which the Offset table chains into start
 * positions. The constructor does all of the parsing, and later calls only read or join the stored
 * strings. This layout has no global counter, and for every valid code both voltages are read
 * unsigned with the same scale.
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
    public class BatteryChargingWithAvgVoltageEvent : ILogEvent
    {
        /// <summary>
        /// The class _Size defines all the fields names and their corresponding data size.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// Field widths in bytes. They add up to 2+2+2+1+2+2+1 = 12, the value that GetSize and
            /// GetMaxRecordSize report.
            /// </summary>
            public static readonly int _RecordNo = 2;
            public static readonly int _DateEvent = 2;
            public static readonly int _TimeEvent = 2;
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
            /// Offsets accumulate to 0, 2, 4, 6, 7, 9 and 11. These static readonly fields
            /// initialize from top to bottom, so each must come after the field it reads, or it
            /// would see 0.
            /// </summary>
            public static readonly int _RecordNo = 0;
            public static readonly int _DateEvent = BatteryChargingWithAvgVoltageEvent.Size._RecordNo + BatteryChargingWithAvgVoltageEvent.Offset._RecordNo;
            public static readonly int _TimeEvent = BatteryChargingWithAvgVoltageEvent.Size._DateEvent + BatteryChargingWithAvgVoltageEvent.Offset._DateEvent;
            public static readonly int _EventType = BatteryChargingWithAvgVoltageEvent.Size._TimeEvent + BatteryChargingWithAvgVoltageEvent.Offset._TimeEvent;
            public static readonly int _BatteryVoltage = BatteryChargingWithAvgVoltageEvent.Size._EventType + BatteryChargingWithAvgVoltageEvent.Offset._EventType;
            public static readonly int _AvgBatteryVoltage = BatteryChargingWithAvgVoltageEvent.Size._BatteryVoltage + BatteryChargingWithAvgVoltageEvent.Offset._BatteryVoltage;
            public static readonly int _BatteryPercentComplete = BatteryChargingWithAvgVoltageEvent.Size._AvgBatteryVoltage + BatteryChargingWithAvgVoltageEvent.Offset._AvgBatteryVoltage;
        }

        /// <summary>
        /// Member variable definition
        /// </summary>
        private string _RecordNo = string.Empty;
        /// <summary>
        /// All of these stay string.Empty if the constructor is given null.
        /// </summary>
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;
        private string _EventType = string.Empty;
        private string _BatteryVoltage = string.Empty;
        private string _AvgBatteryVoltage = string.Empty;
        private string _BatteryPercentComplete = string.Empty;

        /// <summary>
        /// It parses the raw event data bytes.
        /// </summary>
        /// <param name="eventBytes">the raw event data bytes</param>
        /// <param name="needReverseRecordNo">this attribute denotes if reverse the bytes for the event segment of record number</param>
        public BatteryChargingWithAvgVoltageEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // Null returns an object whose fields are all empty. A list under 12 bytes throws
                // from GetRange, BitConverter or the index.
                if (eventBytes == null) return;
                // Only the record number honours needReverseRecordNo. Bytes 0x01 0x02 read as 513
                // on a little-endian machine and as 258 once reversed; the other fields keep the
                // platform's byte order.
                List<Byte> recordNo = eventBytes.GetRange(BatteryChargingWithAvgVoltageEvent.Offset._RecordNo, BatteryChargingWithAvgVoltageEvent.Size._RecordNo);
                if (needReverseRecordNo)
                {
                    recordNo.Reverse();
                }
                _RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNo.ToArray(), 0));
                // Raw 16-bit date and time values, formatted by DateUtil.
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingWithAvgVoltageEvent.Offset._DateEvent));
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingWithAvgVoltageEvent.Offset._TimeEvent));

                // Code byte at offset 6. GetEventType(Byte) returns empty for anything above 7.
                Byte event_type = eventBytes.ToArray()[BatteryChargingWithAvgVoltageEvent.Offset._EventType];
                _EventType = GetEventType(event_type);
                if (_EventType == string.Empty)
                {
                    // An invalid record keeps the code and each field's raw bytes as text instead
                    // of a scaled value, so the original data still shows for unknown codes.
                    _BatteryVoltage = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingWithAvgVoltageEvent.Offset._BatteryVoltage, BatteryChargingWithAvgVoltageEvent.Size._BatteryVoltage).ToArray(), ' ');
                    _AvgBatteryVoltage = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingWithAvgVoltageEvent.Offset._AvgBatteryVoltage, BatteryChargingWithAvgVoltageEvent.Size._AvgBatteryVoltage).ToArray(), ' ');
                    _BatteryPercentComplete = "Invalid Event - " + Convert.ToString(event_type) + "," + Helper.FormatBytesToString(eventBytes.GetRange(BatteryChargingWithAvgVoltageEvent.Offset._BatteryPercentComplete, BatteryChargingWithAvgVoltageEvent.Size._BatteryPercentComplete).ToArray(), ' ');
                }
                else
                {
                    // The raw unsigned value times 0.006, so 500 gives about 3. The invariant
                    // culture keeps '.' as the decimal point, which matters because the value goes
                    // into a comma-separated line.
                    _BatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingWithAvgVoltageEvent.Offset._BatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                    // Every valid code, including 7, uses the same unsigned read and the same
                    // scale for the average.
                    _AvgBatteryVoltage = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), BatteryChargingWithAvgVoltageEvent.Offset._AvgBatteryVoltage) * 0.006, System.Globalization.CultureInfo.InvariantCulture);
                    // The byte at offset 11 becomes a percentage label.
                    _BatteryPercentComplete = getBatteryPercentCompleteString(eventBytes.ToArray()[BatteryChargingWithAvgVoltageEvent.Offset._BatteryPercentComplete]);
                }
            }
            catch (Exception ex)
            {
                // Logged, then rethrown with its stack trace intact, so the constructor does not
                // hand back a partly filled object.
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
            // This layout has no counter field, so the result is always empty.
            return string.Empty;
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

        public virtual string GetEventType()
        {
            // Category name shared by every record of this class. The per-record code text stays
            // in _EventType.
            return "READERBATTERY";
        }

        /// <summary>
        /// It returns the event value.
        /// </summary>
        /// <returns>Each specific event will return the value what is more meanfuling.</returns>
        public virtual string GetEventValue()
        {
            // The instant voltage, not the average.
            return _BatteryVoltage;
        }

        public virtual string GetEventTypeHeader()
        {
            string eventTypeHeader = string.Empty;
            // Eight columns that match the order GetCSVLine writes; keep the two in step. Only the
            // header carries a CRLF.
            eventTypeHeader += "READERBATTERY,MM/DD/YYYY,HH:MM:SS,Record Type,Battery Voltage (V),Average Battery Voltage (V),Percentage,Record#\r\n";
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
                // When headerStatus is false, the header comes before the row in the same returned
                // string.
                if (!headerStatus)
                {
                    string headerInfo = this.GetEventTypeHeader();
                    line = line + headerInfo;
                }
                line = line + "READERBATTERY,";
                line = line + this.GetDateEvent() + ",";
                line = line + this.GetTimeEvent() + ",";
                // Writes the decoded code text, such as "1:Battery Charging Initiated", not the
                // constant from GetEventType().
                line = line + _EventType + ",";
                line = line + this.GetBatteryVoltage() + ",";
                line = line + this.GetAvgBatteryVoltage() + ",";
                line = line + this.GetBatteryPercentComplete();
                line = line + "," + this.GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and whatever was built so far is returned.
                CommLibraryLogger.ErrorDump(ex);
            }
            return line;
        }

        // Function to change hex code to percent completed
        private string getBatteryPercentCompleteString(Byte value)
        {
            string batteryPercentComplete = string.Empty;
            // Five codes map to percentages: 0, 2, 4, 7 and 11. Anything else gets ":Unknown"
            // after the code, so 3 gives "3:Unknown".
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
            // Codes 0 through 7 get a label, and the result puts the code in front, so 6 gives
            // "6:Empty Battery Alarm Asserted". An unknown code returns string.Empty, which the
            // constructor uses as its invalid-record signal.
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
            // Total record length: 12 bytes.
            return (ushort)(BatteryChargingWithAvgVoltageEvent.Size._RecordNo + BatteryChargingWithAvgVoltageEvent.Size._DateEvent + BatteryChargingWithAvgVoltageEvent.Size._TimeEvent + BatteryChargingWithAvgVoltageEvent.Size._EventType + BatteryChargingWithAvgVoltageEvent.Size._BatteryVoltage + BatteryChargingWithAvgVoltageEvent.Size._AvgBatteryVoltage + BatteryChargingWithAvgVoltageEvent.Size._BatteryPercentComplete);
        }


        /// <summary>
        /// Static twin of GetSize that returns the same 12 and can be used before any record is
        /// parsed.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(BatteryChargingWithAvgVoltageEvent.Size._RecordNo + BatteryChargingWithAvgVoltageEvent.Size._DateEvent + BatteryChargingWithAvgVoltageEvent.Size._TimeEvent + BatteryChargingWithAvgVoltageEvent.Size._EventType + BatteryChargingWithAvgVoltageEvent.Size._BatteryVoltage + BatteryChargingWithAvgVoltageEvent.Size._AvgBatteryVoltage + BatteryChargingWithAvgVoltageEvent.Size._BatteryPercentComplete);
        }

    }
}
