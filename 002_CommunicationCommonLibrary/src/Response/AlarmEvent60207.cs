using System;
using CommunicationCommonLibrary.Util;
using System.Collections.Generic;

namespace CommunicationCommonLibrary.Response
{
    #region AlarmEvent Record Structure

    //// I                              // uint16:   Record Number (Alarm Records only)
    //// I=1: DV                      // uint16:   Date of Event
    //// I=2: TV                      // uint16:   Time of Event
    //// I=3: GC                      // uint32:   Global Counter
    //// Record Type:                             // unit8:
    ////          0- Low Glucose Alarm Asserted
    ////          1- High Glucose Alarm Asserted
    ////          2- Low Glucose Alert Asserted
    ////          3- High Glucose Alert Asserted
    ////          4- Falling Rate Alert Asserted
    ////          5- Rising Rate Alert Asserted
    ////          6- Predictive Low Glucose Alert Asserted
    ////          7- Predictive High Glucose Alert Asserted
    ////          8- Sensor Calibration Due Alarm Asserted
    ////          9- Sensor Calibration Notification Asserted
    ////          10- Calibration Grace Period Alarm Asserted
    ////          11- Calibration Expired Alarm Asserted
    ////          12- Invalid Low Glucose Asserted
    ////          13- Invalid High Glucose Asserted
    ////          14- Sensor Aged Out Asserted
    ////          240- Low Glucose Alarm Cleared
    ////          241- High Glucose Alarm Cleared
    ////          242- Low Glucose Alert Cleared
    ////          243- High Glucose Alert Cleared
    ////          244- Falling Rate Alert Cleared
    ////          245- Rising Rate Alert Cleared
    ////          246- Predictive Falling Rate Alert Cleared
    ////          247- Predictive Rising Rate Alert Cleared
    ////          248- Sensor Calibration Due Alarm Cleared
    ////          249- Sensor Calibration Notification Cleared
    ////          250- Calibration Grace Period Alarm Cleared
    ////          251- Calibration Expired Alarm Cleared
    ////          252- Invalid Low Glucose Cleared
    ////          253- Invalid High Glucose Cleared
    ////          254- Sensor Aged Out Cleared
    //// I=4: RT                    // unit8
    ////    I=5: EGY         // uint16: Estimated Glucose Value
    ////    I=6: RTY         // int16:  Rate of Change Value (tenths)
    ////    I=7: APX         // uint16: Alert Threshold Value

    #endregion

    public class AlarmEvent60207 : ILogEvent
    {
        /// <summary>
        /// Byte widths of the fixed-length alarm record, in wire order. Offset and both size
        /// methods are derived from these, so a changed width moves every later field.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNumber = 2; //[uint16]Record Number (Alarm Records only)
            public static readonly int DateEvent = 2;    //[uint16] Date of Event
            public static readonly int TimeEvent = 2;    //[uint16] Time of Event
            public static readonly int GlobalCounter = 4;//[uint32] Same for both EGV And Alarm 
            public static readonly int RecordType = 1;   //[uint8] 

            public static readonly int GlucoseValue = 2; //[uint16] Estimated Glucose Value
            public static readonly int GlucoseRateValue = 2; //[int16]  
            public static readonly int AlertThreshold = 2;
        }

        /// <summary>
        /// Each offset is the previous offset plus the previous field's width. This gives 0, 2, 4,
        /// 6, 10, 11, 13 and 15.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNumber = 0;
            public static readonly int DateEvent = Size.RecordNumber + RecordNumber; //[uint16] Date of Event
            public static readonly int TimeEvent = Size.DateEvent + DateEvent;    //[uint16] Time of Event
            public static readonly int GlobalCounter = Size.TimeEvent + TimeEvent;//[uint32] Same for both EGV And Alarm 
            public static readonly int RecordType = Size.GlobalCounter + GlobalCounter;   //[uint8] 

            public static readonly int GlucoseValue = Size.RecordType + RecordType; //[uint16] Estimated Glucose Value
            public static readonly int GlucoseRateValue = Size.GlucoseValue + GlucoseValue; //[int16]  
            public static readonly int AlertThreshold = Size.GlucoseRateValue + GlucoseRateValue;
        }

        public string RecordNumber = string.Empty;
        public string DateEvent = string.Empty;
        public string TimeEvent = string.Empty;
        public string GlobalCounter = string.Empty;
        public string RecordType = string.Empty;
        public string GlucoseValue = string.Empty;
        public string GlucoseRateValue = string.Empty;
        public string AlertThreshold = string.Empty;
        /// <summary>
        /// Nothing in this class reads or sets this value.
        /// </summary>
        public int firmware_version = 0;

        /// <summary>
        /// Decodes one 17-byte alarm record. A null list leaves every field empty. A short list
        /// throws from GetRange or BitConverter, and that exception is logged and rethrown.
        /// </summary>
        public AlarmEvent60207(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null)
                    return;

                // The record number is copied out on its own so that its byte order can be swapped
                // independently of the other fields.
                List<byte> bytes = eventBytes.GetRange(Offset.RecordNumber, Size.RecordNumber);

                // Only the record number is reversed. All other fields are read in BitConverter's
                // host byte order.
                if (needReverseRecordNo)
                {
                    bytes.Reverse();
                }

                RecordNumber = Convert.ToString(BitConverter.ToUInt16(bytes.ToArray(), 0));

                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.DateEvent));
                
                TimeEvent =
                    DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.TimeEvent));

                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));

                var recordTypeCode = Convert.ToByte(eventBytes.ToArray()[Offset.RecordType]);

                RecordType = GetRecordType(recordTypeCode);

                // An empty name from GetRecordType is the only marker of an unknown type code.
                if (RecordType == string.Empty)
                {
                    // For an unknown type, the 6 undecoded bytes from offset 11 are kept as text.
                    // The embedded comma makes this value span two CSV columns.
                    GlucoseValue = "Invalid Event - " + Convert.ToString(recordTypeCode) + "," +
                                   Helper.FormatBytesToString(eventBytes.GetRange(Offset.GlucoseValue, Size.GlucoseValue+Size.GlucoseRateValue+Size.AlertThreshold).ToArray(), ' ');

                    GlucoseRateValue = string.Empty;

                    AlertThreshold = string.Empty;
                }
                else
                {
                     GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                     var glucoseRate = BitConverter.ToInt16(eventBytes.ToArray(), Offset.GlucoseRateValue);

                    // The rate is stored in signed tenths. For example, -25 is shown as -2.5.
                    var realGlucoseRate = Convert.ToSingle(glucoseRate) / 10;

                    GlucoseRateValue = realGlucoseRate.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);

                    AlertThreshold = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AlertThreshold));
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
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

        public string GetGlobalCounter()
        {
            return GlobalCounter;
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
            return ("READERALARM");
        }

        public virtual string GetEventValue()
        {
            return (GlucoseValue);
        }

        public virtual string GetEventTypeHeader()
        {
            string header = "";
            // The header's column order must stay aligned with GetCSVLine. "Alarm Type" holds
            // RecordType and "Information" holds AlertThreshold.
            header = "READERALARM,MM/DD/YYYY,HH:MM:SS,Global Counter,Alarm Type,Sensor Glucose Value (mg/dL),Sensor Glucose Rate Value (mg/dL/min),Information,Record#" + "\r\n";
            return header;
        }

        /// <summary>
        /// This table uses different names for codes 6 to 9 and 248 to 249 than AlarmEventEx does.
        /// Unlisted codes return an empty string, which the constructor treats as invalid.
        /// </summary>
        private string GetRecordType(ushort recordType)
        {
            var alarmRecordType = string.Empty;

            switch (recordType)
            {
                case 0:
                    alarmRecordType = "Low Glucose Alarm Asserted";
                    break;
                case 1:
                    alarmRecordType = "High Glucose Alarm Asserted";
                    break;
                case 2:
                    alarmRecordType = "Low Glucose Alert Asserted";
                    break;
                case 3:
                    alarmRecordType = "High Glucose Alert Asserted";
                    break;
                case 4:
                    alarmRecordType = "Falling Rate Alert Asserted";
                    break;
                case 5:
                    alarmRecordType = "Rising Rate Alert Asserted";
                    break;
                case 6:
                    alarmRecordType = "Predictive Low Glucose Alert Asserted";
                    break;
                case 7:
                    alarmRecordType = "Predictive High Glucose Alert Asserted";
                    break;
                case 8:
                    alarmRecordType = "Sensor Calibration Due Alarm Asserted";
                    break;
                case 9:
                    alarmRecordType = "Sensor Calibration Notification Asserted";
                    break;
                case 10:
                    alarmRecordType = "Calibration Grace Period Alarm Asserted";
                    break;
                case 11:
                    alarmRecordType = "Calibration Expired Alarm Asserted";
                    break;
                case 12:
                    alarmRecordType = "Invalid Low Glucose Asserted";
                    break;
                case 13:
                    alarmRecordType = "Invalid High Glucose Asserted";
                    break;
                case 14:
                    alarmRecordType = "Sensor Aged Out asserted";
                    break;
                case 240:
                    alarmRecordType = "Low Glucose Alarm Cleared";
                    break;
                case 241:
                    alarmRecordType = "High Glucose Alarm Cleared";
                    break;
                case 242:
                    alarmRecordType = "Low Glucose Alert Cleared";
                    break;
                case 243:
                    alarmRecordType = "High Glucose Alert Cleared";
                    break;
                case 244:
                    alarmRecordType = "Falling Rate Alert Cleared";
                    break;
                case 245:
                    alarmRecordType = "Rising Rate Alert Cleared";
                    break;
                case 246:
                    alarmRecordType = "Predictive Falling Rate Alert Cleared";
                    break;
                case 247:
                    alarmRecordType = "Predictive Rising Rate Alert Cleared";
                    break;
                case 248:
                    alarmRecordType = "Sensor Calibration Due Alarm Cleared";
                    break;
                case 249:
                    alarmRecordType = "Sensor Calibration Notification Cleared";
                    break;
                case 250:
                    alarmRecordType = "Calibration Grace Period Alarm Cleared";
                    break;
                case 251:
                    alarmRecordType = "Calibration Expired Alarm Cleared";
                    break;
                case 252:
                    alarmRecordType = "Invalid Low Glucose Cleared";
                    break;
                case 253:
                    alarmRecordType = "Invalid High Glucose Cleared";
                    break;
                case 254:
                    alarmRecordType = "Sensor Aged Out cleared";
                    break;
                default:
                    alarmRecordType = "";
                    break;
            }
            return alarmRecordType;
        }

        public virtual string GetEventDetails()
        {
            return (" Glucose Value " + GlucoseValue);
        }

        /// <summary>
        /// Puts the header and its CRLF in front only when headerStatus is false. The row has no
        /// trailing newline.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            var eventLine = string.Empty;

            try
            {
                if (!headerStatus) // Check if header being called for first time if not add it.
                {
                    var headerLine = GetEventTypeHeader();
                    eventLine = headerLine;

                }
                // Values are written unquoted in header order. A comma inside any value shifts the
                // later columns.
                eventLine += "READERALARM,";
                eventLine = eventLine + GetDateEvent() + ",";
                eventLine = eventLine + GetTimeEvent() + ",";
                eventLine = eventLine + GetGlobalCounter() + ",";
                eventLine = eventLine + RecordType + ",";
                eventLine = eventLine + GetGlucoseValue() + ",";
                eventLine = eventLine + GetGlucoseRateValue() + ",";
                eventLine += AlertThreshold;
                eventLine = eventLine + "," + GetRecordNumber();
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return eventLine;
        }

        /// <summary>
        /// Gets total size in bytes of this object
        /// </summary>
        /// <returns></returns>
        public ushort GetSize()
        {           

            // 17 bytes in total, the same value as GetMaxRecordSize, because the record length is
            // fixed.
            return
                (ushort)(Size.RecordNumber + Size.DateEvent + Size.TimeEvent + Size.GlobalCounter +
                 Size.RecordType + Size.GlucoseValue + Size.GlucoseRateValue +Size.AlertThreshold);
        }

        /// <summary>
        /// Gets max size in bytes of this instance.
        /// </summary>
        /// <returns></returns>
        public static ushort GetMaxRecordSize()
        {            
            return
                (ushort)(Size.RecordNumber + Size.DateEvent + Size.TimeEvent + Size.GlobalCounter +
                 Size.RecordType + Size.GlucoseValue + Size.GlucoseRateValue + Size.AlertThreshold);
        }       
    }
}
