/*
 * Decodes a short-format sensor glucose reply of at least 17 bytes into display strings plus a
 * trend angle. The constructor reads each field at a fixed offset from the base payload and
 * converts the date and time from GMT to display time. It hands the trend, alarm, alert and
 * current bytes to CommonSensorGlucose for conversion to text. The algorithmFormatVersion argument
 * only decides how the alert flag byte is decoded.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.AppResx;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public  class ReadMostRecentSensorGlucoseMeasShortResponse : ResponseBase, IResponse
    {
        #region Offsets
        /// <summary>
        /// The offsets follow from the sizes: 0+3=3 for the date, 3+2=5 for the time, 5+2=7 for the
        /// units, and so on up to SensorCurrent at 15. The payload must therefore hold at least 17
        /// bytes, or the reads throw.
        /// </summary>
        private static class Offset
        {
            public const UInt16 recordNo = 0;
            public const UInt16 ReadingDate = 3;
            public const UInt16 ReadingTime = 5;
            public const UInt16 SensorUnits = 7;
            public const UInt16 SensorValue = 8;
            public const UInt16 SensorTrendValue = 10;
            public const UInt16 SensorTrendDirection = 12;
            public const UInt16 GlucoseAlarmFlags = 13;
            public const UInt16 GlucoseAlertFlags = 14;
            public const UInt16 SensorCurrent = 15;
        }
        #endregion
        #region Private Members
            #region Begin Private Members
        #endregion End Private Members
        #endregion Private Members
        #region Public Members
            #region Properties
                #region Begin Properties
        /// <summary>
        /// These are public fields rather than properties, set only in the constructor. All of them
        /// except DirectionAngle hold text ready for display.
        /// </summary>
        public string recordNo;
        public string ReadingDate;
        public string ReadingTime;
        public string SensorUnits;
        public string SensorValue;
        public string SensorTrendValue;
        public string SensorTrendDirection;
        public string GlucoseAlarmFlags;
        public string GlucoseAlertFlags;
        public string SensorCurrent;
        public float DirectionAngle;
        #endregion End Properties
            #endregion Public Members
        #endregion Public 
        #region Size
            #region Begin Size
        private static class Size
        {
            public const UInt16 recordNo = 3;
            public const UInt16 ReadingDate = 2;
            public const UInt16 ReadingTime = 2;
            public const UInt16 SensorUnits = 1;
            public const UInt16 SensorValue = 2;
            public const UInt16 SensorTrendValue = 2;
            public const UInt16 SensorTrendDirection = 1;
            public const UInt16 GlucoseAlarmFlags = 1;
            public const UInt16 GlucoseAlertFlags = 1;
            public const UInt16 SensorCurrent = 2;
        }
        #endregion End Size
        #endregion Size
        #region Constructors
            #region Begin Constructors
        /// <summary>
        /// Parses every field eagerly. A short or malformed payload throws, the exception is logged
        /// and rethrown, and so no partly filled instance is returned.
        /// </summary>
        public ReadMostRecentSensorGlucoseMeasShortResponse(TCPMessage tcpMessage, UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {
                // The 3 record-number bytes are turned into text by Helper.BytesToString, parsed
                // as hexadecimal, and then rendered again in decimal. For example, the text
                // "00012C" becomes "300".
                recordNo = Convert.ToString(UInt32.Parse(Helper.BytesToString(responseMessageBytes.GetRange(Offset.recordNo, Size.recordNo).ToArray()), System.Globalization.NumberStyles.HexNumber)); // record No number
                // BitConverter reads in the host's byte order, which is little-endian on common
                // .NET platforms.
                ReadingDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingDate)); // sensor glucose reading device date
                ReadingTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingTime)); // sensor glucose reading device time

                // Converts the device's GMT date and time to display time before reformatting
                // them. The time is rendered as 24-hour HH:mm:ss.
                DateTime dt = DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime, true);
                ReadingDate = dt.ToString("MM/dd/yyyy");
                ReadingTime = dt.ToString("HH:mm:ss");
 
                SensorUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[Offset.SensorUnits]);  // sensor glucose reading unit: 0x00 mg/dL, 0x01 mmol/L
                // The raw unsigned value is shown as it is, with no unit conversion; SensorUnits
                // records which unit it is in.
                SensorValue = Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorValue)); // sensor glucose value from the sensor calibration curve
                // The value is a signed 16-bit count of tenths. For example, raw -25 becomes -2.5f
                // and is shown as "-2.50".
                float trend = BitConverter.ToInt16(responseMessageBytes.ToArray(), Offset.SensorTrendValue) / 10.0f; // the sensor glucose trending computation
                SensorTrendValue = string.Format("{0:f2}", trend); // sensor glucose trending value             
                SensorTrendDirection = CommonSensorGlucose.GetSensorTrendDirection(responseMessageBytes.ToArray()[Offset.SensorTrendDirection]);
                // The same direction byte feeds both the text and the angle. The angle helper
                // receives the byte as a decimal string, for example byte 3 as "3".
                DirectionAngle = CommonSensorGlucose.GetDirectionAngle(Convert.ToString(responseMessageBytes.ToArray()[Offset.SensorTrendDirection]));
                
                GlucoseAlarmFlags = CommonSensorGlucose.GetGlucoseAlarmFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlarmFlags]); // Glucose alarm flags
                // Version 5 or higher uses the Gen16 alert decoding with an extra argument of 100;
                // older versions use the original decoder.
                if (algorithmFormatVersion >= 5) 
                {
                    GlucoseAlertFlags = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlertFlags], 100);  // Glucose alert flags
                }
                else 
                {
                    GlucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlertFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlertFlags]);  // Glucose alert flags
                }
                // The raw current is passed to GetSensorCurrent as a decimal string, for example
                // 1234 as "1234".
                SensorCurrent = CommonSensorGlucose.GetSensorCurrent(Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorCurrent)));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }
            #endregion End Constructors
        #endregion Constructors
        #region Methods
            #region Begin Methods
        #region Begin GetResponseBytes method
        /// <summary>
        /// Adds nothing to ResponseBase.GetResponseBytes.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion End GetResponseBytes method
        #endregion End Methods
        #endregion Methods
    }
}
