/*
 * Decodes the most recent short-format sensor glucose reading from a 17-byte payload into display
 * strings and a trend angle. Date and time are converted from GMT for display, and the flag,
 * direction and current bytes are translated by CommonSensorGlucose. Any decoding failure is
 * logged and rethrown.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    public class ReadMostRecentSensorGlucoseMeasShortResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Fields are packed with no gaps: the three-byte record number at 0, date and time at 3
        /// and 5, then one- and two-byte fields up to the sensor current ending at byte 16.
        /// </summary>
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort ReadingDate = 3;
            public const ushort ReadingTime = 5;
            public const ushort SensorUnits = 7;
            public const ushort SensorValue = 8;
            public const ushort SensorTrendValue = 10;
            public const ushort SensorTrendDirection = 12;
            public const ushort GlucoseAlarmFlags = 13;
            public const ushort GlucoseAlertFlags = 14;
            public const ushort SensorCurrent = 15;
        }

        private static class Size
        {
            public const ushort recordNo = 3;
            public const ushort ReadingDate = 2;
            public const ushort ReadingTime = 2;
            public const ushort SensorUnits = 1;
            public const ushort SensorValue = 2;
            public const ushort SensorTrendValue = 2;
            public const ushort SensorTrendDirection = 1;
            public const ushort GlucoseAlarmFlags = 1;
            public const ushort GlucoseAlertFlags = 1;
            public const ushort SensorCurrent = 2;
        }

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

        /// <summary>
        /// DirectionAngle comes from the same trend direction byte as SensorTrendDirection.
        /// </summary>
        public float DirectionAngle;
        public ReadMostRecentSensorGlucoseMeasShortResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            try
            {
                // The three record-number bytes become text that is parsed as hexadecimal, e.g.
                // text 00012C gives 300; text that is not hex throws a FormatException.
                recordNo = Convert.ToString(uint.Parse(Helper.BytesToString(responseMessageBytes.GetRange(Offset.recordNo, Size.recordNo).ToArray()), System.Globalization.NumberStyles.HexNumber));
                ReadingDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingDate), false);
                ReadingTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.ReadingTime), false);

                // The true argument is passed through to DateUtil; the result is then formatted
                // with a 24-hour clock.
                DateTime date = DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime, true);
                ReadingDate = date.ToString("MM/dd/yyyy");
                ReadingTime = date.ToString("HH:mm:ss");

                SensorUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[Offset.SensorUnits]);
                SensorValue = Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorValue));

                // The trend is a signed 16-bit value in tenths, e.g. raw -15 gives -1.5 and is
                // formatted as -1.50.
                float value = BitConverter.ToInt16(responseMessageBytes.ToArray(), Offset.SensorTrendValue)
                    / 10f;
                   
                SensorTrendValue = string.Format("{0:f2}", value);
                SensorTrendDirection = CommonSensorGlucose.GetSensorTrendDirection(responseMessageBytes.ToArray()[Offset.SensorTrendDirection]);
                // The direction byte is passed as its decimal text, e.g. byte 3 as 3, unlike the
                // previous line, which passes the byte itself.
                DirectionAngle = CommonSensorGlucose.GetDirectionAngle(Convert.ToString(responseMessageBytes.ToArray()[Offset.SensorTrendDirection]));
                GlucoseAlarmFlags = CommonSensorGlucose.GetGlucoseAlarmFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlarmFlags]);
                GlucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlertFlags(responseMessageBytes.ToArray()[Offset.GlucoseAlertFlags]);
                // The sensor current is read as an unsigned 16-bit number and passed to
                // CommonSensorGlucose as decimal text.
                SensorCurrent = CommonSensorGlucose.GetSensorCurrent(Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.SensorCurrent)));

            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
