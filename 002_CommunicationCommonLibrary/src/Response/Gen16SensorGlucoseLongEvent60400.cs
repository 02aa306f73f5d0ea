/*
 * Decodes one fixed-layout binary glucose log record into display strings and renders it as a
 * comma-separated line. The nested Size and Offset tables define the byte layout. The constructors
 * read fields from the byte list at those offsets and store them as strings. GetCSVLine later
 * reads those strings back, reformats some of them and concatenates them in the same column order
 * as GetEventTypeHeader. One constructor decodes every field. The culture-aware one fills only
 * date, time, glucose and global counter.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;
using System.Runtime;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16SensorGlucoseLongEvent60400 : ILogEvent // 0x60400
    {
        /// <summary>
        /// Byte width of each field in the record. The sum of these widths is the 41 bytes returned
        /// by GetMaxRecordSize.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            public static readonly int NumBlinks = 4;
            public static readonly int ADCs = 16;
            public static readonly int GlucoseValue = 2;
            public static readonly int TrendValue = 2;
            public static readonly int AlertFlagLed0to255 = 1;
            public static readonly int CalibrationManagerBlindingCause = 1;
        }

        /// <summary>
        /// Each offset is the previous field's offset plus that field's width, giving 0, 3, 5, 7,
        /// 11, 15, 19, 35, 37, 39 and 40 in declaration order. Static fields initialize in textual
        /// order, so each earlier value is already set when the next one reads it.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int SensorReadDate = Gen16SensorGlucoseLongEvent60400.Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Gen16SensorGlucoseLongEvent60400.Size.SensorReadDate + SensorReadDate;
            public static readonly int GlobalCounter = Gen16SensorGlucoseLongEvent60400.Size.SensorReadTime + SensorReadTime;
            public static readonly int SensorID = Gen16SensorGlucoseLongEvent60400.Size.GlobalCounter + GlobalCounter;
            public static readonly int NumBlinks = Gen16SensorGlucoseLongEvent60400.Size.SensorID + SensorID;
            public static readonly int ADCs = Gen16SensorGlucoseLongEvent60400.Size.NumBlinks + NumBlinks;
            public static readonly int GlucoseValue = Gen16SensorGlucoseLongEvent60400.Size.ADCs + ADCs;
            public static readonly int TrendValue = Gen16SensorGlucoseLongEvent60400.Size.GlucoseValue + GlucoseValue;
            public static readonly int AlertFlagLed0to255 = Gen16SensorGlucoseLongEvent60400.Size.TrendValue + TrendValue;
            public static readonly int CalibrationManagerBlindingCause = Gen16SensorGlucoseLongEvent60400.Size.AlertFlagLed0to255 + AlertFlagLed0to255;
        }

        /// <summary>
        /// Eight 2-byte ADC readings, which together fill the 16 bytes of Size.ADCs.
        /// </summary>
        private const ushort NUM_OF_ADC_PARAMETER = 8;
        private const ushort ADC_PARAMETER_EACH_SIZE = 2;

        public int firmware_version = 0;
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string GlobalCounter = string.Empty;
        public string SensorID = string.Empty;
        public string NumBlinks = string.Empty;
        public List<string> ADCs = new List<string>();
        public string GlucoseValue = string.Empty;
        public string TrendValue = string.Empty;
        public string AlertFlagLed0to255 = string.Empty;
        public string GlucoseAlertFlag = string.Empty;//  Number decoded from AlertFlagLed0to255
        public string GlucoseAlertFlagDesc = string.Empty;
        public string CalibrationManagerBlindingCause = string.Empty;// Number from the last record of type 60409

        /// <summary>
        /// Full decode of every field. A null list leaves all defaults in place. Any exception,
        /// such as GetRange or BitConverter running past the end of a short list, is logged and
        /// rethrown.
        /// </summary>
        public Gen16SensorGlucoseLongEvent60400(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null)
                    return;
                // The record number is only 3 bytes wide. It is copied out, optionally reversed,
                // then padded with a zero high byte so it can be read as a 4-byte unsigned value.
                List<byte> recordNoByteArray = eventBytes.GetRange(Gen16SensorGlucoseLongEvent60400.Offset.RecordNo,
                    Gen16SensorGlucoseLongEvent60400.Size.RecordNo);

                if (needReverseRecordNo)
                {
                    recordNoByteArray.Reverse();
                }
                recordNoByteArray.Add(0);

                // On a little-endian machine, bytes 01 02 03 give 0x00030201 = 197121. With
                // needReverseRecordNo set, they give 0x00010203 = 66051.
                this.RecordNo = Convert.ToString(BitConverter.ToUInt32(recordNoByteArray.ToArray(), 0));

                this.SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, null);
                this.SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, null);

                this.GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));

                this.SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));

                // NumBlinks is read as a signed 32-bit value, unlike the unsigned counter and
                // sensor ID before it.
                this.NumBlinks = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.NumBlinks));

                // Reads the eight ADC values at offsets 19, 21, … 33. The list order matches the
                // eight ADC columns in the CSV header.
                for (int iCount = 0; iCount < NUM_OF_ADC_PARAMETER; ++iCount)
                {
                    string adcVal = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCs + (iCount * ADC_PARAMETER_EACH_SIZE)));
                    this.ADCs.Add(adcVal);
                }

                this.GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                // TrendValue is signed, and GetCSVLine later scales it down by 10.
                this.TrendValue = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), Offset.TrendValue));

                this.AlertFlagLed0to255 = Convert.ToString(eventBytes.ToArray()[Offset.AlertFlagLed0to255]);

                // This is the input byte for the flag.
                byte flagByte = 100; // 100 will cause the function to output No Alert.
                // The blinding-cause byte at offset 40 is optional, so a 40-byte record is still
                // accepted. When it is absent, the flag functions receive 100 and the blinding
                // cause stays empty.
                if (eventBytes.Count > Offset.CalibrationManagerBlindingCause)
                    flagByte = eventBytes.ToArray()[Offset.CalibrationManagerBlindingCause];
                // This is the function to convert flag input to Number
                this.GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlagTwoBytes(eventBytes.ToArray()[Offset.AlertFlagLed0to255], flagByte);
                this.GlucoseAlertFlagDesc = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.AlertFlagLed0to255], flagByte);
                if (eventBytes.Count > Offset.CalibrationManagerBlindingCause)
                    this.CalibrationManagerBlindingCause = CommonSensorGlucose.GetCalibrationManagerBlindingCause(eventBytes.ToArray()[Offset.CalibrationManagerBlindingCause]);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Partial decode used for display. It sets only the date, time, glucose value and global
        /// counter, and leaves the record number, sensor ID, ADCs and flags at their empty
        /// defaults. A null culture is replaced by en-US before the date and time are formatted.
        /// </summary>
        public Gen16SensorGlucoseLongEvent60400(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {
                if (eventBytes == null)
                    return;
                if (culture == null)
                    culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US"); // set default to United States

                this.SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                this.SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);

                this.GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
                this.GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        public string GetRecordNumber() { return RecordNo; }

        public string GetDateEvent() { return SensorReadDate; }

        public string GetTimeEvent() { return SensorReadTime; }

        public string GetGlobalCounter() { return GlobalCounter; }

        /// <summary>
        /// Matches the first column written by GetCSVLine and the first header column.
        /// </summary>
        public virtual string GetEventType()
        {
            return "RAWSENSOR";
        }

        /// <summary>
        /// For Delta, this will be displayed
        /// </summary>
        public virtual string GetEventValue()
        {
            return this.GlucoseValue;
        }
        
        public virtual string GetEventTypeHeader()
        {
            string eventHeader = "";
            // The column order here must stay in step with the concatenation order in GetCSVLine.
            // The header ends with CRLF, so the data row starts on its own line.
            eventHeader = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Global Counter,"
                + "Temperature ADCs,Signal On ADCs,Reference On ADCs,Signal On 2 ADCs,Field Current ADCs,Diagnostic ADCs,Signal Off ADCs,Reference Off ADCs,"
                + "NumBlinks,0-255,Displayed Blood Glucose,Sensor Glucose Units,Alert Flags,Alert Flags Description,CalMgr blinding reason,TrendValue,Sensor ID,Record#\r\n";
            return eventHeader;
        }

        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue;
        }
        
        /// <summary>
        /// Get the CSV line for the event 
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";

            try
            {
                if (headerStatus == false)
                {
                    string eventHeader = GetEventTypeHeader();
                    csvLine = eventHeader;
                }

                csvLine += "RAWSENSOR,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + GetGlobalCounter() + ",";
                ADCs.ForEach(x => { csvLine = csvLine + x + ","; });
                csvLine = csvLine + NumBlinks + ",";
                byte _AlertFlags = Convert.ToByte(this.AlertFlagLed0to255);
                // The "0-255" column holds only bit 2 of the alert byte. For example, 0x06 gives
                // (0x06 & 0x04) >> 2 = 1.
                csvLine = csvLine + string.Format("{0}", (_AlertFlags & 0x04) >> 2) + ",";
                csvLine = csvLine + Convert.ToString(this.GlucoseValue) + ",";

                // The units column is fixed text. The glucose value is written unconverted.
                csvLine += "mg/dL,";

                csvLine = csvLine + this.GlucoseAlertFlag + ",";
                csvLine = csvLine + this.GlucoseAlertFlagDesc + ",";
                csvLine = csvLine + this.CalibrationManagerBlindingCause + ",";

                // The stored trend is in tenths and is written with two decimals in invariant
                // culture. For example, "-15" becomes -1.50.
                float temptrendValue = Convert.ToSingle(TrendValue) / 10;

                csvLine = csvLine + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:f2}", temptrendValue) + ",";
                // An all-ones sensor ID is shown as N/A.
                if (Convert.ToUInt32(SensorID) == 0xFFFFFFFF)
                {
                    csvLine += "N/A";
                }
                else
                {
                    // Otherwise the top byte is shown as two hex digits and the low 24 bits as a
                    // decimal serial. For example, 0x0A00012C prints "(0x0A) 300". The two-digit
                    // padding comes from PadLeft.
                    byte summaryByte = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xFF000000) >> 24);
                    string displaySummaryByte = string.Format("{0:D2}", summaryByte.ToString("X").PadLeft(2, '0'));
                    string realSerialNum = ((Convert.ToUInt32(SensorID) & 0x00FFFFFF)).ToString();

                    csvLine = csvLine + "(0x" + displaySummaryByte + ") " + realSerialNum;
                }
                csvLine = csvLine + "," + GetRecordNumber();

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return csvLine;
        }

        #region ILogEvent Members
        /// <summary>
        /// Sums every field width. The fields add up to 41 bytes, which includes the optional
        /// blinding-cause byte.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(Size.RecordNo + Size.SensorReadDate + Size.SensorReadTime + Size.GlobalCounter +
                    Size.SensorID + Size.ADCs + Size.NumBlinks + Size.AlertFlagLed0to255 + Size.TrendValue + Size.GlucoseValue + Size.CalibrationManagerBlindingCause);
        }

        /// <summary>
        /// Every record of this type reports the same fixed size.
        /// </summary>
        public ushort GetSize()
        {
            return GetMaxRecordSize();
        }
        #endregion
    }
}
