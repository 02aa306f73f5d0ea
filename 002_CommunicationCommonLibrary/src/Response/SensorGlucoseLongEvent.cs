/*
 * Decodes one fixed 27-byte binary log record of a sensor reading into string fields and writes it
 * as a CSV row, filling with N/A the header columns this record has no data for. Size lists each
 * field's width in bytes, and Offset chains those widths in declaration order to find each start.
 * The bool constructor decodes every field, while the culture constructor reads only date, time
 * and glucose value. GetCSVLine uses whatever the chosen constructor filled, and GetSize reports
 * the same fixed size in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class SensorGlucoseLongEvent : ILogEvent
    {

        /// <summary>
        /// Values are kept as display strings. A constructor that skips a field leaves its empty
        /// default, which later shows up as an empty CSV cell.
        /// </summary>
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string GlucoseValue = string.Empty;
        public string GlucoseAlertFlag = string.Empty;
        public string SensorID = string.Empty;
        public string SensorTemperature = string.Empty;
        public string SigOn = string.Empty;
        public string RefOn = string.Empty;
        public string SigOff = string.Empty;
        public string RefOff = string.Empty;
        public string AccelerometerValue = string.Empty;
        public double AccelerometerTemperature = 0;
        public int firmware_version = 0;


        /// <summary>
        /// Field widths in bytes; GetMaxRecordSize adds them up to 27.
        /// </summary>
        private static class Size
        {

            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int GlucoseValue = 2;
            public static readonly int GlucoseAlertFlag = 1;
            public static readonly int SensorID = 4;
            public static readonly int SensorTemperature = 2;
            public static readonly int SigOn = 2;
            public static readonly int RefOn = 2;
            public static readonly int SigOff = 2;
            public static readonly int RefOff = 2;
            public static readonly int AccelerometerValue = 2;
            public static readonly int AccelerometerTemperature = 1;


        }

        /// <summary>
        /// Initialized top to bottom, so each start is the previous start plus that field's width:
        /// RecordNo 0, date 3, time 5, glucose 7, alert flag 9, SensorID 10, temperature 14, SigOn
        /// 16, RefOn 18, SigOff 20, RefOff 22, accelerometer 24, accelerometer temperature 26.
        /// </summary>
        private static class Offset
        {

            public static readonly int RecordNo = 0;
            public static readonly int SensorReadDate = Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Size.SensorReadDate + SensorReadDate;
            public static readonly int GlucoseValue = Size.SensorReadTime + SensorReadTime;
            public static readonly int GlucoseAlertFlag = Size.GlucoseValue + GlucoseValue;
            public static readonly int SensorID = Size.GlucoseAlertFlag + GlucoseAlertFlag;
            public static readonly int SensorTemperature = Size.SensorID + SensorID;
            public static readonly int SigOn = Size.SensorTemperature + SensorTemperature;
            public static readonly int RefOn = Size.SigOn + SigOn;
            public static readonly int SigOff = Size.RefOn + RefOn;
            public static readonly int RefOff = Size.SigOff + SigOff;
            public static readonly int AccelerometerValue = Size.RefOff + RefOff;
            public static readonly int AccelerometerTemperature = Size.AccelerometerValue + AccelerometerValue;
        }

        /// <summary>
        /// Full decode. Null input returns and leaves every default in place. Input shorter than 27
        /// bytes makes a GetRange or BitConverter call throw, which is logged and rethrown. The
        /// flag reverses only the record-number bytes.
        /// </summary>
        public SensorGlucoseLongEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {

                if (eventBytes == null)
                    return;

                IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");

                var recordNoBytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    recordNoBytes.Reverse();
                }
                // A zero is added as the fourth byte so the 3-byte number fits ToUInt32; on
                // little-endian hardware it is the high byte, so 10 00 00 reads as 16 and,
                // reversed to 00 00 10 00, as 1048576.
                recordNoBytes.Add(0);
                RecordNo = Convert.ToString(BitConverter.ToUInt32(recordNoBytes.ToArray(), 0));


                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                // The alert byte is turned into its display string by the shared helper and
                // written later as the Alert Flags column.
                GlucoseAlertFlag = CommonSensorGlucose.GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag]);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                // Temperature and the four signal and reference readings are unsigned 16-bit words
                // printed in decimal.
                SensorTemperature = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorTemperature));
                SigOn = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SigOn));
                RefOn = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.RefOn));
                SigOff = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SigOff));
                RefOff = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.RefOff));
                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));
                // Signed byte in half-degree steps from 24: 0x00 gives 24.0, and 0xF6, read as
                // -10, gives 19.0.
                AccelerometerTemperature = 24 + 0.5 * ((sbyte)eventBytes.ToArray()[Offset.AccelerometerTemperature]);
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
                // A bare throw rethrows with the original stack trace after logging.
                throw;
            }

        }

        /// <summary>
        /// Reads only date, time and glucose value; RecordNo, SensorID and the readings stay empty.
        /// A null culture defaults to en-US.
        /// </summary>
        public SensorGlucoseLongEvent(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {

                if (eventBytes == null)
                    return;

                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");

                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
                throw;
            }

        }

        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return SensorReadDate;
        }

        public string GetTimeEvent()
        {
            return SensorReadTime;
        }
        /// <summary>
        /// Returns an empty string as the global counter.
        /// </summary>
        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        public virtual string GetEventType()
        {
            return "RAWSENSOR";
        }

        public virtual string GetEventValue()
        {
            return GlucoseValue;
        }

        public virtual string GetEventTypeHeader()
        {
            string headerCSV = "";

            headerCSV = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,ADC Meas1,ADC Meas2,ADC Meas3,ADC Meas4,ADC Meas5,ADC Meas6,ADC Meas7,ADC Meas8,NumBlinks,0-255,Trend,Drift,AccelX,AccelY,AccelZ,AccelTemp,Calculated Sensor Glucose,Sensor Glucose Units,Alert Flags,Sensor ID,Record#\r\n";

            return headerCSV;
        }
        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue;
        }

        /// <summary>
        /// When headerStatus is false, the header text, ending in CRLF, comes first. Exceptions are
        /// logged, and the partial line is returned rather than thrown.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";

            try
            {
                if (!headerStatus)
                {
                    string eventTypeHeader = GetEventTypeHeader();
                    csvLine = eventTypeHeader;
                }

                csvLine += "RAWSENSOR,";
                csvLine += GetDateEvent() + ",";
                csvLine += GetTimeEvent() + ",";
                // These ten values fill the header's eight ADC Meas columns plus NumBlinks and
                // 0-255, in order, with N/A where this record carries no value.
                csvLine += SensorTemperature + ",";
                csvLine += SigOn + ",";
                csvLine += RefOn + ",";
                csvLine += "N/A,";
                csvLine += "N/A,";
                csvLine += "N/A,";
                csvLine += SigOff + ",";
                csvLine += RefOff + ",";
                csvLine += "N/A,";
                csvLine += "N/A,";
                // The stored decimal string is passed back through Helper.ToByteArray with width 2
                // for the shared accelerometer formatter.
                csvLine += CommonSensorGlucose.GetMultiPurposeAccelerometerField(CommunicationCommonLibrary.Util.Helper.ToByteArray(AccelerometerValue,2)) + ",";
                // Invariant culture keeps a dot decimal separator, so no comma can enter this
                // cell.
                csvLine += Convert.ToString(AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                csvLine += Convert.ToString(GlucoseValue) + ",";
                csvLine += "mg/dL,";
                csvLine += GlucoseAlertFlag + ",";
                // All-ones IDs print N/A. Otherwise the top byte is written as two hex digits,
                // padded by PadLeft, and the low 24 bits in decimal: 0x05000064 gives (0x05) 100.
                // An empty SensorID makes the conversion throw, which is caught below.
                if (Convert.ToUInt32(SensorID) == 0xffffffff)
                {
                    csvLine += "N/A";
                }
                else
                {
                    var sensorCustomerCode = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xff000000) >> 24);
                    var sensorCustomerCodeStr = string.Format("{0:D2}", (sensorCustomerCode.ToString("X")).PadLeft(2, '0'));
                    var sensorSerialNumber = (Convert.ToUInt32(SensorID) & 0x00ffffff).ToString();
                    csvLine += "(0x" + sensorCustomerCodeStr + ") " + sensorSerialNumber;
                }

                csvLine += "," + GetRecordNumber();

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csvLine;
        }

        public static UInt16 GetMaxRecordSize()
        {
            // Total of the field widths: 27 bytes.
            return (UInt16)(Size.RecordNo
            + Size.SensorReadDate
            + Size.SensorReadTime
            + Size.GlucoseValue
            + Size.GlucoseAlertFlag
            + Size.SensorID
            + Size.SensorTemperature
            + Size.SigOn
            + Size.RefOn
            + Size.SigOff
            + Size.RefOff
            + Size.AccelerometerValue
            + Size.AccelerometerTemperature
            );
        }

        /// <summary>
        /// Fixed record size, the same for both constructors.
        /// </summary>
        public UInt16 GetSize()
        {
            return GetMaxRecordSize();
        }
    }
}
