/*
 * Decodes a raw sensor-measurement reply into numbers and display strings. The constructor reads
 * the payload in order: a four-byte sensor ID, a packed reading date and time, sixteen bytes
 * holding eight 16-bit raw channels, then accelerometer, accelerometer temperature, field current
 * and battery indicator. Each channel helper splits its word into an 11-bit value and a one-bit
 * flag. The throwException argument chooses strict parsing, where an empty record or any failure
 * propagates, or lenient parsing, where failures are logged and fields keep their defaults or N/A.
 */
using System;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Driver;
using CommunicationCommonLibrary.Interface;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MeasureSensorRawValuesResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const UInt16 SensorID = 0;
            public const UInt16 ReadingDate = 4;
            public const UInt16 ReadingTime = 6;
            public const UInt16 RawSensorData = 8;
            public const UInt16 Accelerometer = 24;
            public const UInt16 AccelerometerTemperature = 26;
            public const UInt16 SensorFieldCurrent = 27;
            public const UInt16 BatteryVoltageIndicator = 29;
        }
        private static class Size
        {
            public const UInt16 SensorID = 4;
            public const UInt16 ReadingDate = 2;
            public const UInt16 ReadingTime = 2;
            public const UInt16 RawSensorData = 16;
            public const UInt16 Accelerometer = 2;
            public const UInt16 AccelerometerTemperature = 1;
            public const UInt16 SensorFieldCurrent = 2;
            public const UInt16 BatteryVoltageIndicator = 1;
        }        
        /// <summary>
        /// Raw ID as read; the helpers below split it into the top byte and the low 24 bits.
        /// </summary>
        public UInt32 Sensor_ID_int;
        public string SensorID = String.Empty;
        public string ReadingDate = String.Empty;
        public string ReadingTime = String.Empty;
        public string RawSensorData = String.Empty; 
        
        /// <summary>
        /// Each channel pair holds a value of 0..2047 and a flag of 0 or 1, set by the matching
        /// helper.
        /// </summary>
        public int RawSensor_Temperature;
        public UInt16 RawSensor_Temperature_Flag;
        public int RawSensor_SignalOn;
        public UInt16 RawSensor_SignalOn_Flag;
        public int RawSensor_ReferenceOn;
        public UInt16 RawSensor_ReferenceOn_Flag;
        public int RawSensor_LEDVoltage;
        public UInt16 RawSensor_LEDVoltage_Flag;
        public int RawSensor_FieldCurrent;
        public UInt16 RawSensor_FieldCurrent_Flag;
        public int RawSensor_Diagnostic;
        public UInt16 RawSensor_Diagnostic_Flag;
        public int RawSensor_SignalOff;
        public UInt16 RawSensor_SignalOff_Flag;
        public int RawSensor_ReferenceOff;
        public UInt16 RawSensor_ReferenceOff_Flag;
        public byte[] RawSensorDataBitArray;
        public string Accelerometer = String.Empty;         
        public string AccelerometerTemperature = String.Empty;
        public UInt16 SensorFieldCurrent_int;        
        public string SensorFieldCurrent = String.Empty;        
        public string BatteryVoltageIndicator = String.Empty;
        
        /// <summary>
        /// Shows the top byte as two hex digits in parentheses, then the low 24 bits in decimal, so
        /// 0x0A00012C gives "(0x0A) 300"; an all-ones ID gives N/A.
        /// </summary>
        private string GetFormattedSensorID(UInt32 sensorID)
        {
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
                return "N/A";

            Byte FC = Convert.ToByte(((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24));
            string fcBin = String.Format("{0:D2}", FC.ToString("X").PadLeft(2, '0'));
            return "(0x" + fcBin + ") " + (Convert.ToUInt32(sensorID) & 0x00FFFFFF).ToString();
        }
       
        /// <summary>
        /// Returns the low 24 bits of the ID, or 0 for an all-ones ID, so that value also fails the
        /// constructor's record check.
        /// </summary>
        private uint GetSensorIDOnly(UInt32 sensorID)
        {
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
                return 0;

            return (Convert.ToUInt32(sensorID) & 0x00FFFFFF); 
        }

        /// <summary>
        /// retun field current bits portion from sensor id        
        /// </summary>        
        private Byte GetVersionNoOnly(UInt32 sensorID)
        {           
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
                return 0;
          
            // Masking and then shifting by 24 leaves 0..255, so the byte conversion cannot
            // overflow; 0x0A00012C gives 0x0A.
            Byte FC = Convert.ToByte(((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24));           
            return FC;
        }
             
        /// <summary>
        /// Bits 0-10 of the first word are the value and bit 11 is the flag; bits 12-15 are
        /// dropped. A word of 0x0A05 gives 517 with flag 1.
        /// </summary>
        private void GetRawData_Temperature(byte[] RawSensorDataBitArray)
        {
            RawSensor_Temperature = BitConverter.ToUInt16(RawSensorDataBitArray, 0x00) & 0x7FF;
            RawSensor_Temperature_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x00) & 0x0800) >> 11);     
        }
       
        /// <summary>
        /// Same split for the word at byte 2; the later helpers use bytes 4 through 14, so together
        /// they cover all sixteen raw bytes.
        /// </summary>
        private void GetRawSensor_SignalOn(byte[] RawSensorDataBitArray)
        {
            RawSensor_SignalOn = BitConverter.ToUInt16(RawSensorDataBitArray, 0x02) & 0x7FF;
            RawSensor_SignalOn_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x02) & 0x0800) >> 11);
        }
          
        private void GetRawSensor_ReferenceOn(byte[] RawSensorDataBitArray)
        {
            RawSensor_ReferenceOn = BitConverter.ToUInt16(RawSensorDataBitArray, 0x04) & 0x7FF;
            RawSensor_ReferenceOn_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x04) & 0x0800) >> 11);
        }
       
        private void GetRawSensor_LEDVoltage(byte[] RawSensorDataBitArray)
        {
            RawSensor_LEDVoltage = BitConverter.ToUInt16(RawSensorDataBitArray, 0x06) & 0x7FF;
            RawSensor_LEDVoltage_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x06) & 0x0800) >> 11);
        }
      
        private void GetRawSensor_FieldCurrent(byte[] RawSensorDataBitArray)
        {         
            RawSensor_FieldCurrent = BitConverter.ToUInt16(RawSensorDataBitArray, 0x08) & 0x7FF;
            RawSensor_FieldCurrent_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x08) & 0x0800) >> 11);
        }
        
        private void GetRawSensor_Diagnostic(byte[] RawSensorDataBitArray)
        {        
            RawSensor_Diagnostic = BitConverter.ToUInt16(RawSensorDataBitArray, 0x0A) & 0x7FF;
            RawSensor_Diagnostic_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x0A) & 0x0800) >> 11);
        }

        private void GetRawSensor_SignalOff(byte[] RawSensorDataBitArray)
        {
            RawSensor_SignalOff = BitConverter.ToUInt16(RawSensorDataBitArray, 0x0C) & 0x7FF;
            RawSensor_SignalOff_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x0C) & 0x0800) >> 11);
        }

        private void GetRawSensor_ReferenceOff(byte[] RawSensorDataBitArray)
        {
            RawSensor_ReferenceOff = BitConverter.ToUInt16(RawSensorDataBitArray, 0x0E) & 0x7FF;
            RawSensor_ReferenceOff_Flag = (UInt16)((BitConverter.ToUInt16(RawSensorDataBitArray, 0x0E) & 0x0800) >> 11);
        }

        /// <summary>
        /// In strict mode, an ID whose top byte or low 24 bits is zero throws "No record
        /// available", and every later error is logged and rethrown. In lenient mode, a bad date
        /// becomes N/A and any other error stops parsing at that point, leaving later fields at
        /// their defaults.
        /// </summary>
        public MeasureSensorRawValuesResponse(TCPMessage tcpMessage, bool throwException)
            : base(tcpMessage)
        {
            try
            {
                Sensor_ID_int = BitConverter.ToUInt32(responseMessageBytes.ToArray(), Offset.SensorID);
                if (throwException)
                {
                    if (GetVersionNoOnly(Sensor_ID_int) == 0x00 || GetSensorIDOnly(Sensor_ID_int) == 0)
                    {
                        throw new Exception("No record available");
                    }
                }

                    // Runs in both modes, so a lenient caller gets "(0x00) 0" for a zero ID rather
                    // than an exception.
                    SensorID = GetFormattedSensorID(Sensor_ID_int);
                
                /// raw sensor data and date and time
                try
                {                    
                    // Date and time are 16-bit packed words at bytes 4 and 6. DateUtil turns them
                    // into strings, GMTToDisplayDateTime combines them, and the result is
                    // reformatted as MM/dd/yyyy and HH:mm:ss.
                    ReadingDate = CommunicationCommonLibrary.Util.DateUtil.
                        SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingDate), false);
                    
                    ReadingTime = CommunicationCommonLibrary.Util.DateUtil.
                        SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingTime), false);

                    DateTime GMTDateTime =
                    CommunicationCommonLibrary.Util.
                        DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime, true);

                    ReadingDate = GMTDateTime.ToString("MM/dd/yyyy");
                    ReadingTime = GMTDateTime.ToString("HH:mm:ss");
                }
                catch (Exception ex)
                {
                    // This inner catch lets lenient parsing carry on to the raw data after a bad
                    // date or time.
                    if (throwException)
                        throw ex;

                    ReadingDate = "N/A";
                    ReadingTime = "N/A";
                }
                // Copies bytes 8..23; a shorter payload throws here, which leaves every channel at
                // zero in lenient mode.
                RawSensorDataBitArray = responseMessageBytes.
                    GetRange(Offset.RawSensorData, Size.RawSensorData).ToArray();

                RawSensorData = CommonSensorGlucose.GetRawSensorData(RawSensorDataBitArray);

                // The helpers only read the copy, so they must follow it but may run in any order.
                GetRawData_Temperature(RawSensorDataBitArray);
                GetRawSensor_SignalOn(RawSensorDataBitArray);
                GetRawSensor_ReferenceOn(RawSensorDataBitArray);
                GetRawSensor_LEDVoltage(RawSensorDataBitArray);
                GetRawSensor_FieldCurrent(RawSensorDataBitArray);
                GetRawSensor_Diagnostic(RawSensorDataBitArray);
                GetRawSensor_SignalOff(RawSensorDataBitArray);
                GetRawSensor_ReferenceOff(RawSensorDataBitArray);
                /// end raw sensor data
                Accelerometer = CommonSensorGlucose.GetAccelerometer(responseMessageBytes.GetRange(Offset.Accelerometer, Size.Accelerometer).ToArray());
                // One byte at offset 26 is shown in decimal, so 0x19 becomes "25".
                AccelerometerTemperature = Convert.ToString(responseMessageBytes.ToArray()[Offset.AccelerometerTemperature]);

                // Bytes 27-28 form the current; the string is the raw number followed by
                // GetSensorCurrent's text in parentheses.
                SensorFieldCurrent_int = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorFieldCurrent);
                SensorFieldCurrent = Convert.ToString(SensorFieldCurrent_int) + " (" + CommonSensorGlucose.GetSensorCurrent(Convert.
                    ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorFieldCurrent))) + ")";

                // Byte 29 is the last field, so a complete reply needs at least 30 payload bytes.
                BatteryVoltageIndicator = QuickCommands.
                    GetBatteryVoltageIndicator(responseMessageBytes.ToArray()[Offset.BatteryVoltageIndicator]);

            }
            catch (Exception ex)
            {
                // Logging happens in both modes; in lenient mode the caller gets a partly filled
                // object instead of an exception.
                CommLibraryLogger.ErrorDump(ex, "");
                if (throwException)
                {
                    throw ex;
                }
            }
        }

        // Encode the response bytes 
        public override byte[] GetResponseBytes()
        {
            // Adds no encoding of its own; the base class supplies the bytes.
            return base.GetResponseBytes();

        }

    }
}
