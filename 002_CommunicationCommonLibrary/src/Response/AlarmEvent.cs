/*
 * Decodes one 13-byte alarm log record into display strings and writes it as a row of the
 * READERALARM CSV export. The nested Offset class derives each field's byte position from the
 * widths in Size. The constructor reads every field at those positions with BitConverter, so
 * multi-byte values follow the machine's byte order; the record number is the exception, because
 * its bytes can be reversed first. The record-type byte is mapped to a text label. An unmapped
 * code turns the glucose column into "Invalid Event" text and blanks the rate and threshold.
 * GetCSVLine only reads the decoded fields, so it depends on the constructor having run, and it
 * puts the header in front when told none has been written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Logging alarm Event
    /// </summary>
    public class AlarmEvent : ILogEvent
    {
        /// <summary>
        /// Byte position of each field within one record, built from the widths in Size.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNumber;
            public static readonly int DateEvent;
            public static readonly int TimeEvent;
            public static readonly int RecordType;
            public static readonly int GlucoseValue;
            public static readonly int GlucoseRateValue;
            public static readonly int AlertThreshold;

            /// <summary>
            /// Each offset is the prior offset plus the prior field's width, giving 0, 2, 4, 6, 7,
            /// 9 and 11. Reading a Size field here runs the Size static constructor first, so the
            /// widths are set before they are summed.
            /// </summary>
            static Offset()
            {
                RecordNumber = 0;
                DateEvent = Size.RecordNumber + RecordNumber;
                TimeEvent = Size.DateEvent + DateEvent;
                RecordType = Size.TimeEvent + TimeEvent;
                GlucoseValue = Size.RecordType + RecordType;
                GlucoseRateValue = Size.GlucoseValue + GlucoseValue;
                AlertThreshold = Size.GlucoseRateValue + GlucoseRateValue;
            }
        }


        /// <summary>
        /// Size (in bytes) of each portion of the event data
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNumber;
            public static readonly int DateEvent;
            public static readonly int TimeEvent;
            public static readonly int RecordType;
            public static readonly int GlucoseValue;
            public static readonly int GlucoseRateValue;
            public static readonly int AlertThreshold;

            /// <summary>
            /// The widths sum to 13 bytes. Changing one shifts every later offset and changes what
            /// GetSize and GetMaxRecordSize return.
            /// </summary>
            static Size()
            {
                RecordNumber = 2;
                DateEvent = 2;
                TimeEvent = 2;
                RecordType = 1;
                GlucoseValue = 2;
                GlucoseRateValue = 2;
                AlertThreshold = 2;
            }
        }

        /// <summary>
        /// Decoded display strings. All stay empty when the constructor returns early on a null
        /// list.
        /// </summary>
        public string RecordNumber = string.Empty;
        public string DateEvent = string.Empty;
        public string TimeEvent = string.Empty;
        public string RecordType = string.Empty;
        public string GlucoseValue = string.Empty;
        public string GlucoseRateValue = string.Empty;
        public string AlertThreshold = string.Empty;
        public int firmware_version = 0;

        public AlarmEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list gives an empty event instead of throwing.
                if (eventBytes == null) return;

                // GetRange throws when the list holds fewer than two bytes. That exception, like
                // any later out-of-range read, goes to the catch below, where it is logged and
                // rethrown.
                var valueBytes = eventBytes.GetRange(Offset.RecordNumber, Size.RecordNumber);
                if (needReverseRecordNo)
                {
                    // Reversing swaps the two bytes before conversion. On a little-endian machine,
                    // bytes 01 02 give 513 as read and 258 when reversed.
                    valueBytes.Reverse();
                }
                RecordNumber = Convert.ToString(BitConverter.ToUInt16(valueBytes.ToArray(), 0));
                // Date and time are 16-bit sensor values that DateUtil turns into display text.
                // Each ToArray call copies the whole list.
                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.DateEvent), false);
                TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.TimeEvent), false);

                // This is the single type byte at offset 6. It widens to ushort for GetRecordType,
                // so only values 0 to 255 can reach that method.
                var recordType = Convert.ToByte(eventBytes.ToArray()[Offset.RecordType]);
                RecordType = GetRecordType(recordType);

                // An empty label means the code is not in the GetRecordType table.
                if (RecordType == string.Empty)
                {
                    // Keeps the unknown code and the remaining six bytes (offsets 7 to 12) as
                    // text, so the raw record stays visible. char 32, a space, is passed as the
                    // formatter's second argument.
                    GlucoseValue =  "Invalid Event - " + Convert.ToString(recordType) + "," +
                    Helper.FormatBytesToString(eventBytes.GetRange(Offset.GlucoseValue, (Size.GlucoseValue + Size.GlucoseRateValue + Size.AlertThreshold)).ToArray(), (char)32);
                    GlucoseRateValue = string.Empty;
                    AlertThreshold = string.Empty;
                }
                else
                {
                    // Glucose is unsigned 16-bit and is shown as a plain integer.
                    GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                    // The rate is signed, in tenths: -25 is shown as "-2.5" and 13 as "1.3".
                    // ToString uses the invariant culture's decimal separator.
                    Int16 intGlucoseRateValue = BitConverter.ToInt16(eventBytes.ToArray(), Offset.GlucoseRateValue);
                    // Float division keeps one decimal place. The full Int16 range maps to -3276.8
                    // through 3276.7.
                    float rate = (Convert.ToSingle(intGlucoseRateValue) / 10);
                    GlucoseRateValue = rate.ToString("0.0", CultureInfo.InvariantCulture);

                    // The threshold is unsigned 16-bit. It appears under the Information column of
                    // the CSV header.
                    AlertThreshold = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AlertThreshold));
                }
            }
            catch (Exception ex)
            {
                // Logs and then rethrows, so a half-decoded object never reaches the caller.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }
        public string GetRecordNumber()
        {
            return RecordNumber;
        }

        public string GetDateEvent()
        {
            return DateEvent;
        }

        public string GetTimeEvent()
        {
            return TimeEvent;
        }

        /// <summary>
        /// The alarm layout has no global counter field, so this returns empty.
        /// </summary>
        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        public string GetGlucoseValue()
        {
            return GlucoseValue;
        }

        public string GetGlucoseRateValue()
        {
            return GlucoseRateValue;
        }

        public virtual string GetEventType()
        {
            // This is the same tag GetCSVLine writes as the first column.
            return "READERALARM";
        }

        public virtual string GetEventValue()
        {
            // For an unknown record type this returns the Invalid Event text, not a number.
            return GlucoseValue;
        }

        /// <summary>
        /// Gets CSV header for log events
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventTypeHeader()
        {            
            string csvLine = "";
            // Eight columns in the order GetCSVLine writes them. The line ends in CRLF, so the
            // data row starts on the next line.
            csvLine = "READERALARM,MM/DD/YYYY,HH:MM:SS,Alarm Type,Sensor Glucose Value (mg/dL),Sensor Glucose Rate Value (mg/dL/min),Information,Record#\r\n";
            return csvLine;
        }

        /// <summary>
        /// Gets Record Type string
        /// </summary>
        /// <param name="recordType"></param>
        /// <returns></returns>
        private string GetRecordType(ushort recordType)
        {
            // Asserted codes run from 0 to 14, and each cleared code is 0xF0 plus the matching
            // asserted code. For example, 3 is High Glucose Alert Asserted and 0xF3 is its Cleared
            // form. Codes 0x0F to 0xEF and 0xFF go to default.
            string enumRecordType = string.Empty;
            switch (recordType)
            {
                //Alarm Asserted
                case 0:
                    enumRecordType = "Low Glucose Alarm Asserted";
                    break;
                case 1:
                    enumRecordType = "High Glucose Alarm Asserted";
                    break;
                case 2:
                    enumRecordType = "Low Glucose Alert Asserted";
                    break;
                case 3:
                    enumRecordType = "High Glucose Alert Asserted";
                    break;
                case 4:
                    enumRecordType = "Falling Rate Alert Asserted";
                    break;
                case 5:
                    enumRecordType = "Rising Rate Alert Asserted";
                    break;
                case 6:
                    enumRecordType = "Predictive Falling Rate Alert Asserted";
                    break;
                case 7:
                    enumRecordType = "Predictive Rising Rate Alert Asserted";
                    break;
                case 8:
                    enumRecordType = "Calibration 60 Minute Required Alarm Asserted";
                    break;
                case 9:
                    enumRecordType = "Calibrate Now Alarm Asserted";
                    break;
                case 10:
                    enumRecordType = "Calibration Grace Period Alarm Asserted";
                    break;
                case 11:
                    enumRecordType = "Calibration Expired Alarm Asserted";
                    break;
                case 12:
                    enumRecordType = "Invalid Low Glucose Asserted";
                    break;
                case 13:
                    enumRecordType = "Invalid High Glucose Asserted";
                    break;
                case 14:
                    enumRecordType = "Sensor Aged Out asserted";
                    break;
                //Alarm Cleared
                case 0xF0:
                    enumRecordType = "Low Glucose Alarm Cleared";
                    break;
                case 0xF1:
                    enumRecordType = "High Glucose Alarm Cleared";
                    break;
                case 0xF2:
                    enumRecordType = "Low Glucose Alert Cleared";
                    break;
                case 0xF3:
                    enumRecordType = "High Glucose Alert Cleared";
                    break;
                case 0xF4:
                    enumRecordType = "Falling Rate Alert Cleared";
                    break;
                case 0xF5:
                    enumRecordType = "Rising Rate Alert Cleared";
                    break;
                case 0xF6:
                    enumRecordType = "Predictive Falling Rate Alert Cleared";
                    break;
                case 0xF7:
                    enumRecordType = "Predictive Rising Rate Alert Cleared";
                    break;
                case 0xF8:
                    enumRecordType = "Calibration 60 Minute Reminder Alarm Cleared";
                    break;
                case 0xF9:
                    enumRecordType = "Calibrate Now Alarm Cleared";
                    break;
                case 0xFA:
                    enumRecordType = "Calibration Grace Period Alarm Cleared";
                    break;
                case 0xFB:
                    enumRecordType = "Calibration Expired Alarm Cleared";
                    break;
                case 0xFC:
                    enumRecordType = "Invalid Low Glucose Cleared";
                    break;
                case 0xFD:
                    enumRecordType = "Invalid High Glucose Cleared";
                    break;
                case 0xFE:
                    enumRecordType = "Sensor Aged Out cleared";
                    break;
                default:
                    // An unmapped code returns empty, which the constructor treats as an invalid
                    // event.
                    enumRecordType = string.Empty;
                    break;
            }

            return enumRecordType;
        }

        /// <summary>
        /// Gets event details info
        /// </summary>
        /// <returns>details of alarm event as string</returns>
        public virtual string GetEventDetails()
        {
            // Returns only the glucose text; type, rate and threshold are left out.
            return " Glucose Value " + GlucoseValue;
        }



        /// <summary>
        /// Get the alarm event CSV line
        /// </summary>
        /// <returns></returns>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                // headerStatus false means no header has been written yet, so the header line
                // comes first in the returned text.
                if (!headerStatus)
                {
                    string headerString = GetEventTypeHeader();
                    csvLine = headerString;
                }

                // Row columns match the header order. The row itself ends with no line break.
                csvLine += "READERALARM,";
                csvLine += string.Concat(GetDateEvent(), ",");
                csvLine += string.Concat(GetTimeEvent(), ",");
                csvLine += string.Concat(RecordType, ",");
                csvLine += string.Concat(GetGlucoseValue(), ",");
                csvLine += string.Concat(GetGlucoseRateValue(), ",");
                // AlertThreshold fills the Information column, and the record number goes last.
                csvLine += string.Concat(AlertThreshold);                
                csvLine += "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Unlike the constructor, this method logs errors and swallows them, returning
                // whatever was built so far.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
            }
            return csvLine;
        }

        public ushort GetSize()
        {
            // 2+2+2+1+2+2+2 = 13 bytes, the same total GetMaxRecordSize gives.
            return (ushort)(Size.RecordNumber +
                            Size.DateEvent +
                            Size.TimeEvent +
                            Size.RecordType +
                            Size.GlucoseValue +
                            Size.GlucoseRateValue +
                            Size.AlertThreshold);
        }

        /// <summary>
        /// Returns the maximum record size
        /// </summary>
        /// <returns>Size of the record in bytes</returns>
        public static ushort GetMaxRecordSize()
        {
            // Static form of GetSize that needs no instance; both return 13.
            return (ushort)(Size.RecordNumber +
                            Size.DateEvent +
                            Size.TimeEvent +
                            Size.RecordType +
                            Size.GlucoseValue +
                            Size.GlucoseRateValue +
                            Size.AlertThreshold);
        }
    }
}
