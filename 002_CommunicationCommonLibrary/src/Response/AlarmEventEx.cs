using System;
using CommunicationCommonLibrary.Util;
using System.Collections.Generic;
using System.Globalization;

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
    ////          6- Predictive Falling Rate Alert Asserted
    ////          7- Predictive Rising Rate Alert Asserted
    ////          8- Calibration 60 Minute Required Alarm Asserted
    ////          9- Calibrate Now Alarm Asserted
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
    ////          248- Calibration 60 Minute Reminder Alarm Cleared
    ////          249- Calibrate Now Alarm Cleared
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

    public class AlarmEventEx : ILogEvent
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
        /// 6, 10, 11, 13 and 15, and depends on Size being initialised first, which holds because
        /// Size is a separate class.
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
        /// Decodes one 17-byte alarm record into display strings. A null list returns early and
        /// leaves every field empty. A list shorter than 17 bytes makes GetRange or BitConverter
        /// throw, and that exception is logged and rethrown.
        /// </summary>
        public AlarmEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null)
                    return;

               // Only the record number is copied out separately, so that its two bytes can be
               // swapped without touching the other fields.
               List<byte> bytes = eventBytes.GetRange(Offset.RecordNumber, Size.RecordNumber);

                // The flag reverses only the record number's bytes. Every other field is read in
                // the host byte order that BitConverter uses.
                if (needReverseRecordNo)
                {
                    bytes.Reverse();
                }

                RecordNumber = Convert.ToString(BitConverter.ToUInt16(bytes.ToArray(), 0));

                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.DateEvent));
                
                TimeEvent =
                    DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.TimeEvent));

                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));

                // Record type is a single byte at offset 10. It widens to ushort when passed to
                // GetRecordType.
                var recordTypeCode = Convert.ToByte(eventBytes.ToArray()[Offset.RecordType]);

                RecordType = GetRecordType(recordTypeCode);

                // An empty name is the only signal for an unknown type code. GetRecordType must
                // therefore keep returning empty for unlisted codes.
                if (RecordType == string.Empty)
                {
                    // For an unknown type, the raw 6 bytes from offset 11 (glucose, rate and
                    // threshold) are kept as text instead of decoded. The comma after the code
                    // means this value takes up two CSV columns.
                    GlucoseValue = "Invalid Event - " + Convert.ToString(recordTypeCode) + "," +
                                   Helper.FormatBytesToString(eventBytes.GetRange(Offset.GlucoseValue, Size.GlucoseValue+Size.GlucoseRateValue+Size.AlertThreshold).ToArray(), ' ');

                    GlucoseRateValue = string.Empty;

                    AlertThreshold = string.Empty;
                }
                else
                {
                     GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                     var glucoseRate = BitConverter.ToInt16(eventBytes.ToArray(), Offset.GlucoseRateValue);

                    // The rate is stored in signed tenths. For example, -25 becomes -2.5 and 13
                    // becomes 1.3, and "0.0" always prints one decimal place.
                    var realGlucoseRate = Convert.ToSingle(glucoseRate) / 10;

                    GlucoseRateValue = realGlucoseRate.ToString("0.0", CultureInfo.InvariantCulture);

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

        /// <summary>
        /// Every instance reports the same type tag. GetCSVLine writes this tag as a literal, so it
        /// does not call this method.
        /// </summary>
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
            // The column order here must match the field order written by GetCSVLine. In that
            // output, "Alarm Type" holds RecordType and "Information" holds AlertThreshold.
            header = "READERALARM,MM/DD/YYYY,HH:MM:SS,Global Counter,Alarm Type,Sensor Glucose Value (mg/dL),Sensor Glucose Rate Value (mg/dL/min),Information,Record#" + "\r\n";
            return header;
        }

        /// <summary>
        /// Maps the type code to its display name. Codes 0 to 14 are asserted events and 240 to 254
        /// are the matching cleared events. Any other code returns an empty string.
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
                    alarmRecordType = "Predictive Falling Rate Alert Asserted";
                    break;
                case 7:
                    alarmRecordType = "Predictive Rising Rate Alert Asserted";
                    break;
                case 8:
                    alarmRecordType = "Calibration 60 Minute Required Alarm Asserted";
                    break;
                case 9:
                    alarmRecordType = "Calibrate Now Alarm Asserted";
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
                    alarmRecordType = "Calibration 60 Minute Reminder Alarm Cleared";
                    break;
                case 249:
                    alarmRecordType = "Calibrate Now Alarm Cleared";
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
        /// Builds one CSV row. When headerStatus is false, the header and its CRLF are put in front
        /// of the row. The row itself has no line ending, so the caller must add one between
        /// records.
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
                // Fields are written in header order. Values are not quoted, so any value
                // containing a comma shifts the columns that follow it.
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

            // 2+2+2+4+1+2+2+2 = 17 bytes. The record is fixed length, so this equals
            // GetMaxRecordSize.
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
