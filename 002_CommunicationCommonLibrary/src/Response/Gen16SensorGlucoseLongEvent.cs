/*
 * Decodes one fixed-layout 92-byte binary log record of a sensor reading into string fields and
 * renders it as a CSV row. The nested Size table gives each field's byte width. Offset derives
 * each field's start by chaining the previous offset and size, so fields sit back to back in
 * declaration order. The bool constructor fills every field, while the culture constructor fills
 * only date, time and glucose value. GetCSVLine reads those fields, so its output depends on which
 * constructor built the instance, and GetSize reports the fixed layout size either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16SensorGlucoseLongEvent : ILogEvent
    {
        /// <summary>
        /// Loop bound for the ADC values; 8 × ADC_PARAMETER_EACH_SIZE (2) must stay equal to
        /// Size.ADCs (16), because the loop and the offset table are not linked in code.
        /// </summary>
        private const UInt16 NUM_OF_ADC_PARAMETER = 8;
        private const UInt16 ADC_PARAMETER_EACH_SIZE = 2;  // 2 bytes per one ADC parameters

        /// <summary>
        /// Loop bound for the algorithm values; 13 × 4 = 52 must stay equal to Size.AlgoParameters,
        /// or the loop and the later offsets would read different bytes.
        /// </summary>
        private const UInt16 NUM_OF_ALGO_PARAMETER = 13;
        private const UInt16 ALGO_PARAMETER_EACH_SIZE = 4;  // 4 bytes per one algorithm parameter

        /// <summary>
        /// Decoded values are kept as strings ready for CSV output; any field a constructor does
        /// not set keeps its empty default.
        /// </summary>
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string SensorID = string.Empty;
        public List<string> ADCs = new List<string>();
        public string NumBlinks = string.Empty;
        public string Led0to255 = string.Empty;
        public string GlucoseAlertFlag = string.Empty;
        public string TrendValue = string.Empty;
        public string GlucoseValue = string.Empty;
        public List<string> AlgoParameters = new List<string>();
        public string AccelerometerValue = string.Empty;
        public double AccelerometerTemperature = 0;
        public int firmware_version = 0;


        /// <summary>
        /// Byte width of each field in the record, chained by Offset and summed by
        /// GetMaxRecordSize.
        /// </summary>
        private static class Size
        {

            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int SensorID = 4;
            public static readonly int ADCs = 16; //(2* NUM_OF_ADC_PARAMETER)
            public static readonly int NumBlinks = 4;
            public static readonly int Led0to255 = 1;
            public static readonly int GlucoseAlertFlag = 1;
            public static readonly int TrendValue = 2;
            public static readonly int GlucoseValue = 2;
            public static readonly int AlgoParameters = 52; //(4* NUM_OF_ALGO_PARAMETER)
            public static readonly int AccelerometerValue = 2;
            public static readonly int AccelerometerTemperature = 1;


        }
        /// <summary>
        /// Static readonly fields initialize in textual order, so each line reads the previous
        /// start already set; this gives RecordNo 0, date 3, time 5, SensorID 7, ADCs 11, NumBlinks
        /// 27, Led0to255 31, alert flag 32, trend 33, glucose 35, algorithm values 37,
        /// accelerometer 89, accelerometer temperature 91. Reordering these lines moves fields in
        /// the layout.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int SensorReadDate = Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Size.SensorReadDate + SensorReadDate;
            public static readonly int SensorID = Size.SensorReadTime + SensorReadTime;
            public static readonly int ADCs = Size.SensorID + SensorID;
            public static readonly int NumBlinks = Size.ADCs + ADCs;
            public static readonly int Led0to255 = Size.NumBlinks + NumBlinks;
            public static readonly int GlucoseAlertFlag = Size.Led0to255 + Led0to255;
            public static readonly int TrendValue = Size.GlucoseAlertFlag + GlucoseAlertFlag;
            public static readonly int GlucoseValue = Size.TrendValue + TrendValue;
            public static readonly int AlgoParameters = Size.GlucoseValue + GlucoseValue;
            public static readonly int AccelerometerValue = Size.AlgoParameters + AlgoParameters;
            public static readonly int AccelerometerTemperature = Size.AccelerometerValue + AccelerometerValue;
        }

        /// <summary>
        /// Full decode. A null list returns at once with every field at its default. A list shorter
        /// than the layout makes GetRange or BitConverter throw, which is logged and rethrown.
        /// needReverseRecordNo flips only the record number's byte order.
        /// </summary>
        public Gen16SensorGlucoseLongEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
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
                // The 3-byte record number gets a zero fourth byte so ToUInt32 can read it, and on
                // a little-endian machine that zero is the high byte: bytes 01 02 03 give
                // 0x00030201 = 197121, or reversed to 03 02 01 00 they give 0x00010203 = 66051.
                recordNoBytes.Add(0);
                RecordNo = Convert.ToString(BitConverter.ToUInt32(recordNoBytes.ToArray(), 0));


                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);

                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));

                for (int i = 0; i < NUM_OF_ADC_PARAMETER; i++)
                {
                    // Each ADC value is an unsigned 16-bit word, read at offsets 11, 13, … up to
                    // 25.
                    string ADCParameters = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCs + i * ADC_PARAMETER_EACH_SIZE));
                    ADCs.Add(ADCParameters);
                }
                // NumBlinks is read as a signed 32-bit value and printed in decimal.
                NumBlinks = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.NumBlinks));
                Led0to255 = Convert.ToString(eventBytes.ToArray()[Offset.Led0to255]);
                // Trend is a signed 16-bit count of tenths: raw -25 becomes -2.5, printed as -2.50
                // with the en-US decimal point.
                var ftrendValue = BitConverter.ToInt16(eventBytes.ToArray(), Offset.TrendValue) / 10.0f;
                TrendValue = string.Format(culture, "{0:f2}", ftrendValue);

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                for (int i = 0; i < NUM_OF_ALGO_PARAMETER; i++)
                {
                    // Each parameter is a 4-byte float, converted with the en-US number format.
                    string AlgoParameter = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.AlgoParameters + i * ALGO_PARAMETER_EACH_SIZE), culture);
                    AlgoParameters.Add(AlgoParameter);
                }
                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));
                // Signed byte in half-degree steps from 24: 0x04 gives 26.0, and 0xFE, read as -2,
                // gives 23.0.
                AccelerometerTemperature = 24 + 0.5 * ((sbyte)eventBytes.ToArray()[Offset.AccelerometerTemperature]);

                // Only the single alert byte and the value 100 go to the shared helper; its
                // returned string is written as-is to the Alert Flags column.
                GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], 100);
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
                // A bare throw keeps the original stack trace, so callers still see the parse
                // failure after it is logged.
                throw;
            }

        }

        /// <summary>
        /// Light decode that reads only date, time and glucose value, leaving RecordNo, SensorID,
        /// both lists and the other fields at their defaults. A null culture falls back to en-US.
        /// </summary>
        public Gen16SensorGlucoseLongEvent(List<byte> eventBytes, IFormatProvider culture = null)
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

            headerCSV = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Temperature,Signal On,Reference On,LED Voltage,Field Current,Diagnostic,Signal Off,Reference Off,NumBlinks,0-255,Trend Value,Trend,Drift,AccelX,AccelY,AccelZ,AccelTemp,2Param ISF Glucose,2Param Blood Glucose,2Param Unaltered Blood Glucose,2Param Diffusion Time Seconds,Ratio ISF Glucose,Ratio Blood Glucose,Ratio Unaltered Blood Glucose,Ratio Diffusion Time Seconds,MEP,MEP RefChannelInstability,MEP Drift,MEP LowRef,MEP Spike,Displayed Blood Glucose,Sensor Glucose Units,Alert Flags,Sensor ID,Record#\r\n";
            return headerCSV;
        }

        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue;
        }

        /// <summary>
        /// headerStatus true means a header is already written; false puts the header, which ends
        /// in CRLF, in front of the row. Any exception is logged and the text built so far is
        /// returned instead of thrown.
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
                // Every list value is followed by a comma, so an empty list adds no columns.
                ADCs.ForEach(x => { csvLine += x + ","; });
                csvLine += NumBlinks + ",";
                csvLine += Led0to255 + ",";
                csvLine += TrendValue + ",";
                // The accelerometer word, stored as a decimal string, is passed back through
                // Helper.ToByteArray with a width of 2 for the shared formatter.
                csvLine += CommonSensorGlucose.GetMultiPurposeAccelerometerField(CommunicationCommonLibrary.Util.Helper.ToByteArray(AccelerometerValue,2)) + ",";
                // Invariant culture keeps a dot as the decimal separator, so the value cannot add
                // a stray comma to the row.
                csvLine += Convert.ToString(AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                AlgoParameters.ForEach(x => { csvLine += x + ","; });
                csvLine += Convert.ToString(GlucoseValue) + ",";
                csvLine += "mg/dL,";
                csvLine += GlucoseAlertFlag + ",";
                // An all-ones ID prints N/A. Otherwise the top byte is printed as hex and the low
                // 24 bits in decimal: 0x0A00012C gives (0x0A) 300. An empty SensorID makes
                // Convert.ToUInt32 throw, which ends the row in the catch.
                if (Convert.ToUInt32(SensorID) == 0xffffffff)
                {
                    csvLine += "N/A";
                }
                else
                {
                    var sensorCustomerCode = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xff000000) >> 24);
                    // The two-digit width comes from PadLeft, so a code of 0x5 prints as 05.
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

        /// <summary>
        /// Sum of all field widths: 3+2+2+4+16+4+1+1+2+2+52+2+1 = 92 bytes.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo
            + Size.SensorReadDate
            + Size.SensorReadTime
            + Size.SensorID
            + Size.ADCs
            + Size.NumBlinks
            + Size.Led0to255
            + Size.GlucoseAlertFlag
            + Size.TrendValue
            + Size.GlucoseValue
            + Size.AlgoParameters
            + Size.AccelerometerValue
            + Size.AccelerometerTemperature
            );
        }

        /// <summary>
        /// Returns the fixed layout size whichever constructor built the instance.
        /// </summary>
        public UInt16 GetSize()
        {
            return GetMaxRecordSize();
        }

        /// <summary>
        /// Always reports the constant 0 as the global counter.
        /// </summary>
        public string GetGlobalCounter()
        {
            return "0";
        }
    }
}
