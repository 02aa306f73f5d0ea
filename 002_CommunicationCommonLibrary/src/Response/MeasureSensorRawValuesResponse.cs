/*
 * Decodes a 30-byte sensor measurement into display strings and numeric fields. The constructor
 * reads the 32-bit sensor ID and converts the reading date and time through DateUtil. It then
 * splits the 16-byte raw block into eight 11-bit readings, each with one flag bit, and formats the
 * accelerometer, temperature, field current and battery values with helper classes. The
 * throwException flag chooses between failing fast and keeping a partly filled object: when it is
 * false, errors are logged and any field not yet reached keeps its default.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class MeasureSensorRawValuesResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Body layout: ID in bytes 0-3, date 4-5, time 6-7, raw block 8-23, accelerometer 24-25,
        /// accelerometer temperature 26, field current 27-28 and battery 29, which makes 30 bytes
        /// in all.
        /// </summary>
        private static class Offset
        {
            public const ushort SensorID = 0;
            public const ushort ReadingDate = 4;
            public const ushort ReadingTime = 6;
            public const ushort RawSensorData = 8;
            public const ushort Accelerometer = 24;
            public const ushort AccelerometerTemperature = 26;
            public const ushort SensorFieldCurrent = 27;
            public const ushort BatteryVoltageIndicator = 29;
        }

        private static class Size
        {
            public const ushort SensorID = 4;
            public const ushort ReadingDate = 2;
            public const ushort ReadingTime = 2;
            public const ushort RawSensorData = 16;
            public const ushort Accelerometer = 2;
            public const ushort AccelerometerTemperature = 1;
            public const ushort SensorFieldCurrent = 2;
            public const ushort BatteryVoltageIndicator = 1;
        }

        /// <summary>
        /// Holds "N/A" for an all-ones ID; otherwise it holds the version and serial text built by
        /// GetFormattedSensorID.
        /// </summary>
        public string SensorID = string.Empty;
        public UInt32 Sensor_ID_int = 0;
        public string ReadingDate = string.Empty;
        public string ReadingTime = string.Empty;
        public string RawSensorData = string.Empty;
        /// <summary>
        /// The 16-byte raw slice. The eight decoding methods each read one 16-bit word from it, at
        /// offsets 0, 2, 4 and so on up to 14.
        /// </summary>
        public byte[] RawSensorDataBitArray = null;

        public string Accelerometer = string.Empty;
        public string AccelerometerTemperature = string.Empty;
        public string SensorFieldCurrent = string.Empty;
        public UInt16 SensorFieldCurrent_int = 0;
        public string BatteryVoltageIndicator = string.Empty;

        /// <summary>
        /// Each reading keeps bits 0-10 of its word (0 to 2047), and the matching _Flag field keeps
        /// bit 11; bits 12-15 are dropped.
        /// </summary>
        public int RawSensor_Temperature = 0;
        public UInt16 RawSensor_Temperature_Flag = 0;
        public int RawSensor_SignalOn = 0;
        public UInt16 RawSensor_SignalOn_Flag = 0;
        public int RawSensor_ReferenceOn = 0;
        public UInt16 RawSensor_ReferenceOn_Flag = 0;
        public int RawSensor_LEDVoltage = 0;
        public UInt16 RawSensor_LEDVoltage_Flag = 0;
        public int RawSensor_FieldCurrent = 0;
        public UInt16 RawSensor_FieldCurrent_Flag = 0;
        public int RawSensor_Diagnostic = 0;
        public UInt16 RawSensor_Diagnostic_Flag = 0;
        public int RawSensor_SignalOff = 0;
        public UInt16 RawSensor_SignalOff_Flag = 0;
        public int RawSensor_ReferenceOff = 0;
        public UInt16 RawSensor_ReferenceOff_Flag = 0;

        /// <summary>
        /// Splits the ID into a top-byte version shown as two hex digits and a 24-bit serial shown
        /// in decimal, so 0x0201E240 gives "(0x02) 123456". An ID of 0xFFFFFFFF gives "N/A".
        /// </summary>
        private string GetFormattedSensorID(UInt32 sensorID)
        {
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
            {
                return "N/A";
            }
            else
            {
                Byte versionNo = Convert.ToByte((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);

                string theVersion = string.Format("{0:D2}", versionNo.ToString("X").PadLeft(2, '0'));
                return "(0x" + theVersion + ") " + (Convert.ToUInt32(sensorID) & 0x00FFFFFF).ToString();
            }
        }


        /// <summary>
        /// Returns the low 24 bits, or 0 for an all-ones ID, so the constructor's zero test treats
        /// that ID as empty too.
        /// </summary>
        private UInt32 GetSensorIDOnly(UInt32 sensorID)
        {
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
            {
                return 0;
            }
            else
            {
                Byte versionNo = Convert.ToByte((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);
                string theVersion = string.Format("{0:D2}", versionNo.ToString("X").PadLeft(2, '0'));
                return (Convert.ToUInt32(sensorID) & 0x00FFFFFF);
            }
        }

        /// <summary>
        /// Returns the top byte, or 0 for an all-ones ID.
        /// </summary>
        private Byte GetVersionNoOnly(UInt32 sensorID)
        {
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
            {
                return 0;
            }
            else
            {
                Byte versionNo = Convert.ToByte((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);
                return versionNo;
            }
        }

        /// <summary>
        /// Word 0 of the raw block. With bytes 34 0A on little-endian hardware the word is 0x0A34,
        /// which gives a value of 0x0234 = 564 and a flag of 1. The seven methods below do the same
        /// for words 1 to 7.
        /// </summary>
        private void GetRawData_Temperature(Byte[] RawSensorDataBitArray)
        {
            RawSensor_Temperature = BitConverter.ToUInt16(RawSensorDataBitArray, 0) & 0x07FF;
            RawSensor_Temperature_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 0) & 0x0800) >> 11);
        }

        private void GetRawSensor_SignalOn(Byte[] RawSensorDataBitArray)
        {
            RawSensor_SignalOn = BitConverter.ToUInt16(RawSensorDataBitArray, 2) & 0x07FF;
            RawSensor_SignalOn_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 2) & 0x0800) >> 11);
        }

        private void GetRawSensor_ReferenceOn(Byte[] RawSensorDataBitArray)
        {
            RawSensor_ReferenceOn = BitConverter.ToUInt16(RawSensorDataBitArray, 4) & 0x07FF;
            RawSensor_ReferenceOn_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 4) & 0x0800) >> 11);
        }

        private void GetRawSensor_LEDVoltage(Byte[] RawSensorDataBitArray)
        {
            RawSensor_LEDVoltage = BitConverter.ToUInt16(RawSensorDataBitArray, 6) & 0x07FF;
            RawSensor_LEDVoltage_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 6) & 0x0800) >> 11);
        }

        private void GetRawSensor_FieldCurrent(Byte[] RawSensorDataBitArray)
        {
            RawSensor_FieldCurrent = BitConverter.ToUInt16(RawSensorDataBitArray, 8) & 0x07FF;
            RawSensor_FieldCurrent_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 8) & 0x0800) >> 11);
        }

        private void GetRawSensor_Diagnostic(Byte[] RawSensorDataBitArray)
        {
            RawSensor_Diagnostic = BitConverter.ToUInt16(RawSensorDataBitArray, 10) & 0x07FF;
            RawSensor_Diagnostic_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 10) & 0x0800) >> 11);
        }

        private void GetRawSensor_SignalOff(Byte[] RawSensorDataBitArray)
        {
            RawSensor_SignalOff = BitConverter.ToUInt16(RawSensorDataBitArray, 12) & 0x07FF;
            RawSensor_SignalOff_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 12) & 0x0800) >> 11);
        }

        private void GetRawSensor_ReferenceOff(Byte[] RawSensorDataBitArray)
        {
            RawSensor_ReferenceOff = BitConverter.ToUInt16(RawSensorDataBitArray, 14) & 0x07FF;
            RawSensor_ReferenceOff_Flag = Convert.ToUInt16((BitConverter.ToUInt16(RawSensorDataBitArray, 14) & 0x0800) >> 11);
        }

        /// <summary>
        /// With throwException true, any decoding error propagates after it is logged. With it
        /// false, only the date and time fall back to "N/A"; any other failure stops decoding, and
        /// the only trace is the log.
        /// </summary>
        public MeasureSensorRawValuesResponse(TCPMessage tcpMessage, bool throwException)
            : base(tcpMessage)
        {
            try
            {
                // Read first, because the empty-record check and the formatted ID both depend on
                // it.
                Sensor_ID_int = BitConverter.ToUInt32(responseMessageBytes.ToArray(), Offset.SensorID);

                if (throwException)
                {
                    // A version byte of 0 or a serial of 0 means no record. This includes the
                    // all-ones ID, since both helpers return 0 for it.
                    if (GetVersionNoOnly(Sensor_ID_int) == 0 || GetSensorIDOnly(Sensor_ID_int) == 0)
                    {
                        throw new Exception("No record available");
                    }
                }

                SensorID = GetFormattedSensorID(Sensor_ID_int);

                try
                {
                    // The sensor date and time words are turned into display strings and passed
                    // with true to DateUtil.GMTToDisplayDateTime. The resulting DateTime then
                    // overwrites both strings as MM/dd/yyyy and HH:mm:ss.
                    ReadingDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingDate));
                    ReadingTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingTime));

                    DateTime dateTimeConverted = DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime, true);

                    ReadingDate = dateTimeConverted.ToString("MM/dd/yyyy");
                    ReadingTime = dateTimeConverted.ToString("HH:mm:ss");
                }
                catch (Exception exception)
                {
                    // Only in lenient mode does a bad date or time become "N/A" in both fields
                    // while decoding carries on.
                    if (throwException)
                    {
                        throw exception;
                    }
                    ReadingDate = "N/A";
                    ReadingTime = "N/A";
                }

                // Needs at least 24 body bytes. The same array feeds the text summary, the debug
                // trace and the eight word decoders.
                RawSensorDataBitArray = responseMessageBytes.GetRange(Offset.RawSensorData, Size.RawSensorData).ToArray();
                RawSensorData = CommonSensorGlucose.GetRawSensorData(RawSensorDataBitArray);

                System.Diagnostics.Debug.WriteLine("Raw Sensor Data Bit Array:" + Helper.FormatBytesToString(RawSensorDataBitArray, ' '));

                // Each call writes only its own value and flag pair, so the order of these calls
                // does not matter.
                GetRawData_Temperature(RawSensorDataBitArray);
                GetRawSensor_SignalOn(RawSensorDataBitArray);
                GetRawSensor_ReferenceOn(RawSensorDataBitArray);
                GetRawSensor_LEDVoltage(RawSensorDataBitArray);
                GetRawSensor_FieldCurrent(RawSensorDataBitArray);
                GetRawSensor_Diagnostic(RawSensorDataBitArray);
                GetRawSensor_SignalOff(RawSensorDataBitArray);
                GetRawSensor_ReferenceOff(RawSensorDataBitArray);

                Accelerometer = CommonSensorGlucose.GetAccelerometer(responseMessageBytes.GetRange(Offset.Accelerometer, Size.Accelerometer).ToArray());
                // The single temperature byte is shown as its unsigned decimal value; for example,
                // 0x1E becomes "30".
                AccelerometerTemperature = Convert.ToString(responseMessageBytes.ToArray()[Offset.AccelerometerTemperature]);
                SensorFieldCurrent_int = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorFieldCurrent);
                // Shows the raw 16-bit value followed by the text that
                // CommonSensorGlucose.GetSensorCurrent returns for that same number, in
                // parentheses.
                SensorFieldCurrent = Convert.ToString(SensorFieldCurrent_int) + " (" + CommonSensorGlucose.GetSensorCurrent(Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorFieldCurrent))) + ")";
                // Byte 29 is the last field read, so a 30-byte body covers the whole layout.
                BatteryVoltageIndicator = QuickCommands.GetBatteryVoltageIndicator(responseMessageBytes.ToArray()[Offset.BatteryVoltageIndicator]);

            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                System.Diagnostics.Debug.WriteLine("--Response.cs Exception:" + exception.Message);

                // In lenient mode the exception is swallowed here after logging, and every later
                // field keeps its initial value.
                if (throwException)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Delegates unchanged to ResponseBase.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
