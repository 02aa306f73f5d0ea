/*
 * Decodes a 27-byte long-form sensor reading into text fields plus one numeric temperature, then
 * lays them out as a RAWSENSOR CSV row. The reading covers glucose, alert flags, sensor ID, signal
 * and reference values, and accelerometer data. The constructor does all the decoding. GetCSVLine
 * maps the stored fields onto the header's ADC and accelerometer columns and formats the sensor
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class SensorGlucoseLongEvent : ILogEvent
    {

        private static class Size
        {
            public const UInt16 RecordNo = 3;
            public const UInt16 SensorReadDate = 2;
            public const UInt16 SensorReadTime = 2;
            public const UInt16 GlucoseValue = 2;
            public const UInt16 GlucoseAlertFlag = 1;
            public const UInt16 SensorID = 4;
            public const UInt16 SensorTemperature = 2;
            public const UInt16 SigOn = 2;
            public const UInt16 RefOn = 2;
            public const UInt16 SigOff = 2;
            public const UInt16 RefOff = 2;
            public const UInt16 AccelerometerValue = 2;
            public const UInt16 AccelerometerTemperature = 1;

        }

        /// <summary>
        /// Positions follow Size back to back, so AccelerometerTemperature at 26 with width 1 ends
        /// the record at 27.
        /// </summary>
        private static class Offset
        {
            public const UInt16 RecordNo = 0;
            public const UInt16 SensorReadDate = 3;
            public const UInt16 SensorReadTime = 5;
            public const UInt16 GlucoseValue = 7;
            public const UInt16 GlucoseAlertFlag = 9;
            public const UInt16 SensorID = 10;
            public const UInt16 SensorTemperature = 14;
            public const UInt16 SigOn = 16;
            public const UInt16 RefOn = 18;
            public const UInt16 SigOff = 20;
            public const UInt16 RefOff = 22;
            public const UInt16 AccelerometerValue = 24;
            public const UInt16 AccelerometerTemperature = 26;
        }

        public string RecordNo = System.String.Empty;
        public string SensorReadDate = System.String.Empty;
        public string SensorReadTime = System.String.Empty;
        public string GlucoseValue = System.String.Empty;
        public string GlucoseAlertFlag = System.String.Empty;
        public string SensorID = System.String.Empty;
        public string SensorTemperature = System.String.Empty;
        public string SigOn = System.String.Empty;
        public string RefOn = System.String.Empty;
        public string SigOff = System.String.Empty;
        public string RefOff = System.String.Empty;
        public string AccelerometerValue = System.String.Empty;
        /// <summary>
        /// This is the only numeric field; it holds the converted temperature rather than the raw
        /// byte.
        /// </summary>
        public double AccelerometerTemperature;

        /// <summary>
        /// Needs at least 27 bytes; shorter input throws, and the exception is logged and rethrown.
        /// </summary>
        public SensorGlucoseLongEvent(List<Byte> eventBytes,Boolean needReverseRecordNo=false)
        {
            try
            {
                // The 3-byte record number, optionally reversed, gets a zero high byte so it can
                // be read as a UInt32. On a little-endian host, 01 00 02 gives 131073, and the
                // reversed 02 00 01 gives 65538.
                List<Byte> tempRecordNo = eventBytes.GetRange(0, 3);
                 if (needReverseRecordNo)
                {
                    tempRecordNo.Reverse();
                }
                tempRecordNo.Add(0);
                RecordNo = Convert.ToString(BitConverter.ToUInt32(tempRecordNo.ToArray(), 0));
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
                // This record decodes the flag byte with GetGlucoseAlertFlags, while the short
                // record uses GetGlucoseAlarmAlertFlags for its flag byte.
                GlucoseAlertFlag = CommonSensorGlucose.GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag]);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                SensorTemperature = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorTemperature));
                SigOn = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SigOn));
                RefOn = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.RefOn));
                SigOff = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SigOff));
                RefOff = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.RefOff));
                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));
                // The byte is read as signed and scaled to 24 plus half a unit per count: 0x04
                // gives 26.0, and 0xFC (-4) gives 22.0.
                AccelerometerTemperature =  (24.0 )+ (0.5 * (SByte)(eventBytes.ToArray()[Offset.AccelerometerTemperature]));
            }
            catch(Exception ee)
            {

	            CommLibraryLogger.ErrorDump(ee,"");
                throw;
            }
        }

        public string GetRecordNumber()
        {
            return (RecordNo);
        }
        public string GetDateEvent()
        {
            return (SensorReadDate);
        }
        public string GetTimeEvent()
        {
            return (SensorReadTime);
        }
        public virtual string GetEventType()
        {
            return ("RAWSENSOR");
        }
        public virtual string GetEventTypeHeader()
        {
            //Header for columns in .csv for this event
            string csvLine = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,ADC Meas1,ADC Meas2,ADC Meas3,ADC Meas4,ADC Meas5,ADC Meas6,ADC Meas7,ADC Meas8,NumBlinks,0-255,Trend,Drift,AccelX,AccelY,AccelZ,AccelTemp,Calculated Sensor Glucose,Sensor Glucose Units,Alert Flags,Sensor ID,Record#\r\n";
            return (csvLine);
        }
        public virtual string GetEventDetails()
        {
            return (" Glucose Value " + GlucoseValue);
        }

        /// <summary>
        /// Passing false prefixes the header. The eight ADC columns carry SensorTemperature, SigOn,
        /// RefOn, three N/A, SigOff and RefOff in that order, followed by N/A for NumBlinks and for
        /// 0-255. The accelerometer helper's output comes next, before AccelTemp. An exception is
        /// logged and the partial line is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";
            try
            {
                if (!headerStatus)
                {
                    //Header for columns in .csv for this event
                    string thisRowHeader = GetEventTypeHeader();
                    csvLine = thisRowHeader;
                }

                csvLine += "RAWSENSOR,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + SensorTemperature + ",";
                csvLine = csvLine + SigOn + ",";
                csvLine = csvLine + RefOn + ",";
                csvLine += "N/A,";
                csvLine += "N/A,";
                csvLine += "N/A,";
                csvLine = csvLine + SigOff + ",";
                csvLine = csvLine + RefOff + ",";
                csvLine += "N/A,";
                csvLine += "N/A,";
                // The constructor kept only the decimal text, so it is turned back into
                // Size.AccelerometerValue bytes before the helper decodes it.
                csvLine = csvLine + CommonSensorGlucose.GetMultiPurposeAccelerometerField(Helper.ToByteArray(AccelerometerValue,Size.AccelerometerValue)) + ",";
                csvLine = csvLine + AccelerometerTemperature + ",";
                csvLine = csvLine + Convert.ToString(GlucoseValue) + ",";
                csvLine += "mg/dL,";
                csvLine = csvLine + GlucoseAlertFlag + ",";

                // A sensor ID with all bits set is written as N/A. Otherwise the top byte prints
                // as two hex digits and the low 24 bits print in decimal, e.g. 0x1A00012C gives
                // "(0x1A) 300".
                if (Convert.ToUInt32(SensorID) == 0xFFFFFFFF)
	            {
                    csvLine += "N/A";
	            }
                else
	            {
                    Byte uiTemp = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xFF000000) >> 24);
                    // PadLeft gives single-digit values two characters, so 0x05 prints as 05.
                    string hex = string.Format("{0:D2}", uiTemp.ToString("X").PadLeft(2,'0'));
                    string dec = Convert.ToString(Convert.ToUInt32(SensorID) & 0x00FFFFFF);

                    csvLine = csvLine + "(0x" + hex+ ") " + dec ;
                }

                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }
            return (csvLine);
        }

        /// <summary>
        /// This is the sum of Size's widths. GetSize returns the same value, and both must follow
        /// any change to Offset.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            //Log event size = 3 + 2 + 2 + 2 + 1 + 4 + 2 + 2 + 2 + 2 + 2 + 2 + 1 = 27
            return (27);

        }
        public UInt16 GetSize()
        {
            //Log event size = 3 + 2 + 2 + 2 + 1 + 4 + 2 + 2 + 2 + 2 + 2 + 2 + 1= 27 
            return (27);
        }


    }
}
