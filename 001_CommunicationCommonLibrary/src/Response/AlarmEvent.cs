/*
 * Decodes one 13-byte alert or alarm record from a non-continuous log into display strings and
 * writes it as a READERALARM CSV row. The constructor does all the decoding at once: it reads
 * fields at the positions in Offset and names the record code through GetRecordType. The getters
 * and GetCSVLine only read the stored strings. A record code with no name turns the event into an
 * invalid-event row that keeps the raw payload bytes in place of decoded glucose fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    //Alert and Alarm Record Events for non-continuous log
    public class AlarmEvent : ILogEvent
    {
        private static class Size
        {
            public const UInt16 RecordNumber = 2;
            public const UInt16 DateEvent = 2;
            public const UInt16 TimeEvent = 2;
            public const UInt16 RecordType = 1;
            public const UInt16 GlucoseValue = 2;
            public const UInt16 GlucoseRateValue = 2;
            public const UInt16 AlertThreshold = 2;
        }

        /// <summary>
        /// Byte positions within a record. Each offset is the previous offset plus that field's
        /// width in Size, so the last field, AlertThreshold at 11 with width 2, ends the record at
        /// byte 13.
        /// </summary>
        private static class Offset
        {
            public const UInt16 RecordNumber = 0;
            public const UInt16 DateEvent = 2;
            public const UInt16 TimeEvent = 4;
            public const UInt16 RecordType = 6;
            public const UInt16 GlucoseValue = 7;
            public const UInt16 GlucoseRateValue = 9;
            public const UInt16 AlertThreshold = 11;
        }

        

        /// <summary>
        /// These public fields hold already formatted text, not raw numbers, and stay empty until
        /// the constructor fills them.
        /// </summary>
        public string RecordNumber = System.String.Empty;
        public string DateEvent = System.String.Empty;
        public string TimeEvent = System.String.Empty;
        public string RecordType = System.String.Empty;
        public string GlucoseValue = System.String.Empty;
        public string GlucoseRateValue = System.String.Empty;
        public string AlertThreshold = System.String.Empty;

        /// <summary>
        /// eventBytes must hold at least 13 bytes starting at the record. A shorter list makes a
        /// BitConverter or GetRange call throw, and the exception is logged and rethrown.
        /// </summary>
        public AlarmEvent(List<Byte> eventBytes, Boolean needReverseRecordNo = false)
        {
            try
            {
                List<Byte> tempRecordNo = eventBytes.GetRange(0, 2);
                // Multi-byte values are read in host byte order, and needReverseRecordNo flips
                // only the record number. On a little-endian machine, bytes 01 02 give 513
                // normally and 258 when reversed.
                if (needReverseRecordNo)
                {
                    tempRecordNo.Reverse();
                }
                RecordNumber = Convert.ToString(BitConverter.ToUInt16(tempRecordNo.ToArray(), 0));

                // Date and time each come from a 16-bit value handed to DateUtil, which produces
                // the text shown in the CSV.
                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.DateEvent), false);
                TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.TimeEvent), false);

                Byte rType = Convert.ToByte(eventBytes.ToArray()[Offset.RecordType]);
                // The byte widens to UInt16 for the lookup, so only the values 0 to 255 ever reach
                // it.
                RecordType = GetRecordType(rType);

                // An empty name marks an unknown code. The glucose column then carries the code in
                // decimal plus bytes 7 to 12 as formatted by Helper.FormatBytesToString, e.g. code
                // 0x10 gives "Invalid Event - 16," followed by those six bytes. The rate and
                // threshold are cleared before the early return. This path still needs 13 bytes
                // for the GetRange call.
                if (RecordType == String.Empty) //Invalid Event
                {
                    GlucoseValue = "Invalid Event - " + Convert.ToString(rType) + "," + Helper.FormatBytesToString(eventBytes.GetRange(7, 6).ToArray(),' ');
					GlucoseRateValue = string.Empty;
					AlertThreshold = string.Empty;
                    return;
                }

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
                // The rate is signed and stored in tenths: a raw -15 becomes -1.5 and prints as
                // "-1.5", and a raw 7 prints as "0.7".
                Int16 rateOfChange = BitConverter.ToInt16(eventBytes.ToArray(), Offset.GlucoseRateValue);
                float gRateOfChange = (Convert.ToSingle(rateOfChange)) / 10;
                GlucoseRateValue = gRateOfChange.ToString("0.0");
                // The threshold is read unsigned and ends up in the CSV Information column.
                AlertThreshold = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AlertThreshold));


            }
            catch (Exception ee)
            {

                // Logging and then rethrowing means the caller never receives a half-built event.
                CommLibraryLogger.ErrorDump(ee, "");
                throw;
            }
        }

        public string GetRecordNumber()
        {
            return (RecordNumber);
        }
        public string GetDateEvent()
        {
            return (DateEvent);
        }
        public string GetTimeEvent()
        {
            return (TimeEvent);
        }
        public string GetGlucoseValue()
        {
            return (GlucoseValue);
        }

        public string GetGlucoseRateValue()
        {
            return (GlucoseRateValue);
        }

        public virtual string GetEventType()
        {
            return ("READERALARM");
        }
		/// <summary>
		/// The header's eight columns match, in order, the values GetCSVLine writes: type, date,
		/// time, record type name, glucose, rate, threshold and record number.
		/// </summary>
		public virtual string GetEventTypeHeader()
        {
            string csvLine = "READERALARM,MM/DD/YYYY,HH:MM:SS,Alarm Type,Sensor Glucose Value (mg/dL),Sensor Glucose Rate Value (mg/dL/min),Information,Record#\r\n";
            return (csvLine);
        }

        /// <summary>
        /// Codes 0x00 to 0x0E name asserted alerts and alarms, and 0xF0 to 0xFE name cleared ones
        /// in the same sequence. Any other code, including 0x0F and 0xFF, gives an empty string,
        /// which the constructor treats as an invalid event.
        /// </summary>
        private string GetRecordType(UInt16 recordType)
        {
            string returnRecArea = String.Empty;

            switch (recordType)
            {
                #region Alert Types

                case 0x00:
                    returnRecArea = "Low Glucose Alarm Asserted";
                    break;
                case 0x01:
                    returnRecArea = "High Glucose Alarm Asserted";
                    break;
                case 0x02:
                    returnRecArea = "Low Glucose Alert Asserted";
                    break;
                case 0x03:
                    returnRecArea = "High Glucose Alert Asserted";
                    break;
                case 0x04:
                    returnRecArea = "Falling Rate Alert Asserted";
                    break;
                case 0x05:
                    returnRecArea = "Rising Rate Alert Asserted";
                    break;
                case 0x06:
                    returnRecArea = "Predictive Falling Rate Alert Asserted";
                    break;
                case 0x07:
                    returnRecArea = "Predictive Rising Rate Alert Asserted";
                    break;
                #endregion

                #region Alarm Types
                case 0x08:
                    returnRecArea = "Calibration 60 Minute Required Alarm Asserted";
                    break;
                case 0x09:
                    returnRecArea = "Calibrate Now Alarm Asserted";
                    break;
                case 0x0A:
                    returnRecArea = "Calibration Grace Period Alarm Asserted";
                    break;
                case 0x0B:
                    returnRecArea = "Calibration Expired Alarm Asserted";
                    break;
                case 0x0C:
                    returnRecArea = "Invalid Low Glucose Asserted";
                    break;
                case 0x0D:
                    returnRecArea = "Invalid High Glucose Asserted";
                    break;
                case 0x0E:
                    returnRecArea = "Sensor Aged Out asserted";
                    break;
                #endregion

                #region Alert Types
                case 0xF0:
                    returnRecArea = "Low Glucose Alarm Cleared";
                    break;
                case 0xF1:
                    returnRecArea = "High Glucose Alarm Cleared";
                    break;
                case 0xF2:
                    returnRecArea = "Low Glucose Alert Cleared";
                    break;
                case 0xF3:
                    returnRecArea = "High Glucose Alert Cleared";
                    break;
                case 0xF4:
                    returnRecArea = "Falling Rate Alert Cleared";
                    break;
                case 0xF5:
                    returnRecArea = "Rising Rate Alert Cleared";
                    break;
                case 0xF6:
                    returnRecArea = "Predictive Falling Rate Alert Cleared";
                    break;
                case 0xF7:
                    returnRecArea = "Predictive Rising Rate Alert Cleared";
                    break;
                #endregion

                #region Alarm Types
                case 0xF8:
                    returnRecArea = "Calibration 60 Minute Reminder Alarm Cleared";
                    break;
                case 0xF9:
                    returnRecArea = "Calibrate Now Alarm Cleared";
                    break;
                case 0xFA:
                    returnRecArea = "Calibration Grace Period Alarm Cleared";
                    break;
                case 0xFB:
                    returnRecArea = "Calibration Expired Alarm Cleared";
                    break;
                case 0xFC:
                    returnRecArea = "Invalid Low Glucose Cleared";
                    break;
                case 0xFD:
                    returnRecArea = "Invalid High Glucose Cleared";
                    break;
                case 0xFE:
                    returnRecArea = "Sensor Aged Out cleared";
                    break;
                #endregion

                default:
                    returnRecArea = "";
                    break;
            }

            return returnRecArea;
        }
        public virtual string GetEventDetails()
        {
            return (" Glucose Value " + GlucoseValue);
        }

        /// <summary>
        /// Passing false puts the header line, which ends in CRLF, in front of the data row. The
        /// data row itself has no line ending, so the caller has to add one. On an exception the
        /// partly built line is logged and returned rather than thrown.
        /// </summary>
        public string GetCSVLine(bool headerStatus) //Check the Size() value when declaring new member variables in the Short and Long classes.
        {
            string csvLine = string.Empty;
            try
            {
                if (!headerStatus)
                {
                    //Header for columns in .csv for this event
                    string thisRowHeader = GetEventTypeHeader();
                    csvLine = thisRowHeader;
                }

                // This literal has to stay equal to GetEventType's value and to the header's first
                // column so that rows and headers agree.
                csvLine += "READERALARM,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + RecordType + ",";
                csvLine = csvLine + GetGlucoseValue() + ",";
                csvLine = csvLine + GetGlucoseRateValue() + ",";
                csvLine += AlertThreshold;
                csvLine = csvLine + "," + GetRecordNumber();

            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }
            return (csvLine);
        }
        /// <summary>
        /// 13 equals Offset.AlertThreshold plus Size.AlertThreshold, the bytes one record occupies.
        /// Change it together with Offset and Size whenever the layout changes.
        /// </summary>
        public UInt16 GetSize()
        {
            //Log event size = 2 + 2 + 2 + 1 + 2 + 2 + 2 = 13
            return (13);
        }
        /// <summary>
        /// This is the static counterpart of GetSize for use before any event exists, and the two
        /// must return the same value.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            //Log event size = 2 + 2 + 2 + 1 + 2 + 2 + 2 = 13
            return (13);
        }
    }
}
