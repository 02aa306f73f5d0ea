/*
 * Decodes the most recent long-format sensor glucose measurement into display strings. The
 * constructor reads a fixed 47-byte layout from responseMessageBytes at positions taken from the
 * nested Offset table. The fields are sensor ID, reading date and time, units and value, 16 raw
 * sensor bytes, accelerometer data, trend value and direction, eleven flag bytes, sensor field
 * current and a battery voltage indicator. Most fields are handed to CommonSensorGlucose or other
 * helpers that turn raw bytes into text. A zero sensor ID aborts construction with an exception,
 * and any failure is logged and rethrown.
 */
using System;
using System.Linq;

using System.Xml.Serialization;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System.Diagnostics;


namespace CommunicationCommonLibrary.Response
{
    public class ReadMostRecentSensorGlucoseMeasLongResponse : ResponseBase, IResponse
    {
        #region helpers
        /// <summary>
        /// Formats a 32-bit sensor ID as the top byte in two-digit hex followed by the low 24 bits
        /// in decimal: 0x0A000064 gives "(0x0A) 100". The all-ones value 0xFFFFFFFF is shown as
        /// "N/A" instead.
        /// </summary>
        private string GetFormattedSensorID(UInt32 sensorID)
        {

            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
            {

                return "N/A";
            }
            else
            {
                // The mask and shift isolate bits 24 to 31. ToString("X") gives one or two
                // uppercase hex digits and PadLeft keeps the result at two, so 0x05 becomes "05".
                // The string.Format call leaves that text unchanged.
                Byte upperByte = Convert.ToByte((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);
                string upperPart = string.Format("{0:D2}", upperByte.ToString("X").PadLeft(2, '0'));
                return "(0x" + upperPart + ") " + (Convert.ToUInt32(sensorID) & 0x00FFFFFF).ToString();
            }

        }
        #endregion

        #region private - offsets
        /// <summary>
        /// Positions within responseMessageBytes. Each equals the previous offset plus that field's
        /// Size, so the layout is contiguous from 0 to 46, and changing one width shifts every
        /// later offset.
        /// </summary>
        static class Offset
        {
            public const ushort SensorID = 0;
            public const ushort ReadingDate = 4;
            public const ushort ReadingTime = 6;
            public const ushort SensorUnits = 8;
            public const ushort SensorValue = 9;
            public const ushort RawSensorData = 11;
            public const ushort Accelerometer = 27;
            public const ushort AccelerometerTemperature = 29;
            public const ushort SensorTrendValue = 30;
            public const ushort SensorTrendDirection = 32;
            public const ushort GlucoseAlarmFlags = 33;
            public const ushort GlucoseAlertFlags = 34;
            public const ushort RateAlertFlags = 35;
            public const ushort PredictiveAlertFlags = 36;
            public const ushort HardwareStatusFlags = 37;
            public const ushort ReadAlertFlags = 38;
            public const ushort ReplacementStatusFlags = 39;
            public const ushort CalibrationStatusFlags = 40;
            public const ushort ReaderStatusFlags = 41;
            public const ushort ReaderBatteryFlags = 42;
            public const ushort SnoozeStatusFlags = 43;
            public const ushort SensorFieldCurrent = 44;
            public const ushort BatteryVoltageIndicator = 46;
        }
        #endregion

        #region private - sizes
        /// <summary>
        /// Byte widths matching Offset. Only RawSensorData and Accelerometer are read through these
        /// widths; the other fields are read by BitConverter or single-byte indexing at their
        /// offset.
        /// </summary>
        static class Size
        {
            public const ushort SensorID = 4;
            public const ushort ReadingDate = 2;
            public const ushort ReadingTime = 2;
            public const ushort SensorUnits = 1;
            public const ushort SensorValue = 2;
            public const ushort RawSensorData = 16;
            public const ushort Accelerometer = 2;
            public const ushort AccelerometerTemperature = 1;
            public const ushort SensorTrendValue = 2;
            public const ushort SensorTrendDirection = 1;
            public const ushort GlucoseAlarmFlags = 1;
            public const ushort GlucoseAlertFlags = 1;
            public const ushort RateAlertFlags = 1;
            public const ushort PredictiveAlertFlags = 1;
            public const ushort HardwareStatusFlags = 1;
            public const ushort ReadAlertFlags = 1;
            public const ushort ReplacementStatusFlags = 1;
            public const ushort CalibrationStatusFlags = 1;
            public const ushort ReaderStatusFlags = 1;
            public const ushort ReaderBatteryFlags = 1;
            public const ushort SnoozeStatusFlags = 1;
            public const ushort SensorFieldCurrent=2;
            public const ushort BatteryVoltageIndicator = 1;
        }
        #endregion

        #region Public

        /// <summary>
        /// All outputs are strings produced by helpers. Empty is also what ReadingDate and
        /// ReadingTime hold when the reading carries no date or time.
        /// </summary>
        public string SensorID = string.Empty;
        public string ReadingDate = string.Empty;
        public string ReadingTime = string.Empty;
        public string SensorUnits = string.Empty;
        public string SensorValue = string.Empty;
        public string RawSensorData = string.Empty;
        public string Accelerometer = string.Empty;
        public string AccelerometerTemperature = string.Empty;
        public string SensorTrendValue = string.Empty;
        public string SensorTrendDirection = string.Empty;
        public string GlucoseAlarmFlags = string.Empty;
        public string GlucoseAlertFlags = string.Empty;
        public string RateAlertFlags = string.Empty;
        public string PredictiveAlertFlags = string.Empty;
        public string HardwareStatusFlags = string.Empty;
        public string ReadAlertFlags = string.Empty;
        public string ReplacementStatusFlags = string.Empty;
        public string CalibrationStatusFlags = string.Empty;
        public string ReaderStatusFlags = string.Empty;
        public string ReaderBatteryFlags = string.Empty;
        public string SnoozeStatusFlags = string.Empty;
        public string SensorFieldCurrent = string.Empty;
        public string BatteryVoltageIndicator = string.Empty;

        /// <summary>
        /// algorithmFormatVersion only selects which glucose alert decoder is used. The reads are
        /// independent of each other, except that the ReadingTime display conversion also needs
        /// ReadingDate.
        /// </summary>
        public ReadMostRecentSensorGlucoseMeasLongResponse(TCPMessage tcpMessage, UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {
                UInt32 sensorID = BitConverter.ToUInt32(responseMessageBytes.ToArray(), Offset.SensorID);
                // A zero ID is treated as no stored measurement. The thrown exception goes through
                // the catch below, where it is logged and rethrown, so callers must expect an
                // exception rather than an empty object.
                if (sensorID == 0x00000000)
                {
                    throw new Exception("No record available");
                }
                this.SensorID = GetFormattedSensorID(sensorID);

                UInt16 readingDate = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingDate);
                UInt16 readingTime = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingTime);
                Debug.WriteLine("date: " + readingDate + " time:" + readingTime);
                // If either half is zero, both strings stay empty, so callers see date and time
                // together or neither.
                if (readingDate == 0 || readingTime == 0)
                {
                    ReadingDate = string.Empty;
                    ReadingTime = string.Empty;
                }
                else
                {
                    // DateUtil first formats the sensor date and time. GMTToDisplayDateTime then
                    // reparses them into a display DateTime, which is reformatted so the final
                    // text is month/day/year and 24-hour time.
                    ReadingDate = DateUtil.SensorDateToDisplayDate(readingDate, false);
                    ReadingTime = DateUtil.SensorTimeToDisplayTime(readingTime, false);
                    // Translate the history datetime to display datetime
                    DateTime displayDateTime = DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime);
                    ReadingDate = displayDateTime.ToString("MM/dd/yyyy");
                    ReadingTime = displayDateTime.ToString("HH:mm:ss");
                }                
                
                SensorUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[Offset.SensorUnits]); ;
                SensorValue = System.Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorValue));
                RawSensorData = CommonSensorGlucose.GetRawSensorData(this.responseMessageBytes.GetRange(Offset.RawSensorData, Size.RawSensorData).ToArray());
                Accelerometer = CommonSensorGlucose.GetAccelerometer(this.responseMessageBytes.GetRange(Offset.Accelerometer, Size.Accelerometer).ToArray());
                AccelerometerTemperature = System.Convert.ToString(responseMessageBytes.ToArray()[Offset.AccelerometerTemperature]);

                // The value is signed and in tenths: a raw -25 becomes -2.5 and is shown with two
                // decimals as "-2.50", while a raw 123 gives "12.30". The current culture's
                // decimal separator is used.
                Int16 trendMeasurement = BitConverter.ToInt16(responseMessageBytes.ToArray(), Offset.SensorTrendValue);
				float trendVal = trendMeasurement / 10f;

                string display_tmp = string.Format("{0:f2}", trendVal);

                SensorTrendValue = display_tmp;

                SensorTrendDirection = CommonSensorGlucose.GetSensorTrendDirection(responseMessageBytes.ToArray()[Offset.SensorTrendDirection]);
                GlucoseAlarmFlags = CommonSensorGlucose.GetGlucoseAlarmFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlarmFlags]);
                // Format version 5 and above decode the alert byte with Gen16GetGlucoseAlertFlags;
                // earlier versions use GetGlucoseAlertFlags on the same byte.
                if (algorithmFormatVersion >= 5)
                {
                    GlucoseAlertFlags = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlertFlags], 100);
                }
                else
                {
                    GlucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlertFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlertFlags]);
                }

                RateAlertFlags = CommonSensorGlucose.GetRateAlertStatus(responseMessageBytes.ToArray()[Offset.RateAlertFlags]);
                PredictiveAlertFlags = CommonSensorGlucose.GetPredictiveStatus(responseMessageBytes.ToArray()[Offset.PredictiveAlertFlags]);
                HardwareStatusFlags = CommonSensorGlucose.GetSensorHardwareStatus(responseMessageBytes.ToArray()[Offset.HardwareStatusFlags]);
                ReadAlertFlags = CommonSensorGlucose.GetAlertStatus(responseMessageBytes.ToArray()[Offset.ReadAlertFlags]);
                ReplacementStatusFlags = CommonSensorGlucose.GetReplacementStatus(responseMessageBytes.ToArray()[Offset.ReplacementStatusFlags]);
                CalibrationStatusFlags = CommonSensorGlucose.GetCalibrationStatus(responseMessageBytes.ToArray()[Offset.CalibrationStatusFlags]);
                ReaderStatusFlags = CommonSensorGlucose.GetReaderStatus(responseMessageBytes.ToArray()[Offset.ReaderStatusFlags]);
                ReaderBatteryFlags = CommonSensorGlucose.GetReaderBattery(responseMessageBytes.ToArray()[Offset.ReaderBatteryFlags]);
                SnoozeStatusFlags = CommonSensorGlucose.GetSnoozeStatus(responseMessageBytes.ToArray()[Offset.SnoozeStatusFlags]);
                // The two current bytes are read as an unsigned 16-bit value and passed to
                // GetSensorCurrent as decimal text, not as a number.
                SensorFieldCurrent = CommonSensorGlucose.GetSensorCurrent(Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorFieldCurrent)));
                // Offset 46 is the last byte read, so a payload under 47 bytes fails at one of
                // these reads and the object is not created.
                BatteryVoltageIndicator = CommunicationCommonLibrary.Command.QuickCommands.GetBatteryVoltageIndicator(responseMessageBytes.ToArray()[Offset.BatteryVoltageIndicator]);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Defers to the base class unchanged.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

        #endregion
    }
}
