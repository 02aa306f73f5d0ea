/*
 * Decodes the alarm and alert status reply in a twelve-byte layout. It shares the first ten flag
 * bytes, offsets 0 to 9, with ReadAlarmAlertStatusResponse. Offset 10 holds TransmitterAlertFlags
 * instead of SnoozeStatusFlags, and offset 11 adds SensorReplaceAlarmFlags2. The base constructor
 * supplies responseMessageBytes from the TCPMessage, and this constructor copies each byte
 * unchanged into its property. The caller must choose between the two classes, since both accept
 * the same TCPMessage and neither checks the payload length.
 */
using System;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadAlarmAlertStatusResponse60400 : ResponseBase, IResponse
    {
        /// <summary>
        /// Raw flag bytes that default to 0 and are all replaced in the constructor. No bits are
        /// decoded here.
        /// </summary>
        public Byte GlucoseLevelAlarmFlags { get; set; } = 0;
        public Byte GlucoseLevelAlertFlags { get; set; } = 0;
        public Byte RateAlertFlags { get; set; } = 0;
        public Byte PredictiveAlertFlags { get; set; } = 0;
        public Byte SensorHardwareStatusAlarmandAlertFlags { get; set; } = 0;
        public Byte SensorReadAlertFlags { get; set; } = 0;
        public Byte SensorReplacementStatusAlarmandAlertFlags { get; set; } = 0;
        public Byte SensorCalibrationStatusAlarmandAlertFlags { get; set; } = 0;
        public Byte ReaderStatusAlertFlags { get; set; } = 0;
        public Byte ReaderBatteryAlertFlags { get; set; } = 0;
        /// <summary>
        /// TransmitterAlertFlags reads offset 10, the byte the eleven-byte class reads as
        /// SnoozeStatusFlags. Parsing a reply with the other class raises no error; it only yields
        /// differently named values.
        /// </summary>
        public Byte TransmitterAlertFlags { get; set; } = 0;
        public Byte SensorReplaceAlarmFlags2 { get; set; } = 0;

        /// <summary>
        /// Offsets are relative to responseMessageBytes, not the full message, and run from 0 to 11
        /// without gaps.
        /// </summary>
        static class Offset
        {
            public const ushort GlucoseLevelAlarmFlags = 0;
            public const ushort GlucoseLevelAlertFlags = 1;
            public const ushort RateAlertFlags = 2;
            public const ushort PredictiveAlertFlags = 3;
            public const ushort SensorHardwareStatusAlarmandAlertFlags = 4;
            public const ushort SensorReadAlertFlags = 5;
            public const ushort SensorReplacementStatusAlarmandAlertFlags = 6;
            public const ushort SensorCalibrationStatusAlarmandAlertFlags = 7;
            public const ushort ReaderStatusAlertFlags = 8;
            public const ushort ReaderBatteryAlertFlags = 9;
            public const ushort TransmitterAlertFlags = 10;
            public const ushort SensorReplaceAlarmFlags2 = 11;
        }

        /// <summary>
        /// All twelve fields are one byte wide, hence the consecutive offsets.
        /// </summary>
        static class Size
        {
            public const ushort GlucoseLevelAlarmFlags = 1;
            public const ushort GlucoseLevelAlertFlags = 1;
            public const ushort RateAlertFlags = 1;
            public const ushort PredictiveAlertFlags = 1;
            public const ushort SensorHardwareStatusAlarmandAlertFlags = 1;
            public const ushort SensorReadAlertFlags = 1;
            public const ushort SensorReplacementStatusAlarmandAlertFlags = 1;
            public const ushort SensorCalibrationStatusAlarmandAlertFlags = 1;
            public const ushort ReaderStatusAlertFlags = 1;
            public const ushort ReaderBatteryAlertFlags = 1;
            public const ushort TransmitterAlertFlags = 1;
            public const ushort SensorReplaceAlarmFlags2 = 1;
        }

        /// <summary>
        /// Needs at least twelve payload bytes. With only eleven, the read at offset 11 throws
        /// IndexOutOfRangeException after the first eleven properties are already set, and the
        /// object is never returned.
        /// </summary>
        public ReadAlarmAlertStatusResponse60400 (TCPMessage tcpMessage): base(tcpMessage)
        {

            this.GlucoseLevelAlarmFlags = this.responseMessageBytes.ToArray()[Offset.GlucoseLevelAlarmFlags];
            this.GlucoseLevelAlertFlags = this.responseMessageBytes.ToArray()[Offset.GlucoseLevelAlertFlags];
            this.RateAlertFlags = this.responseMessageBytes.ToArray()[Offset.RateAlertFlags];
            this.PredictiveAlertFlags = this.responseMessageBytes.ToArray()[Offset.PredictiveAlertFlags];
            this.SensorHardwareStatusAlarmandAlertFlags = this.responseMessageBytes.ToArray()[Offset.SensorHardwareStatusAlarmandAlertFlags];
            this.SensorReadAlertFlags = this.responseMessageBytes.ToArray()[Offset.SensorReadAlertFlags];
            this.SensorReplacementStatusAlarmandAlertFlags = this.responseMessageBytes.ToArray()[Offset.SensorReplacementStatusAlarmandAlertFlags];
            this.SensorCalibrationStatusAlarmandAlertFlags = this.responseMessageBytes.ToArray()[Offset.SensorCalibrationStatusAlarmandAlertFlags];
            this.ReaderStatusAlertFlags = this.responseMessageBytes.ToArray()[Offset.ReaderStatusAlertFlags];
            this.ReaderBatteryAlertFlags = this.responseMessageBytes.ToArray()[Offset.ReaderBatteryAlertFlags];
            this.TransmitterAlertFlags = this.responseMessageBytes.ToArray()[Offset.TransmitterAlertFlags];
            this.SensorReplaceAlarmFlags2 = this.responseMessageBytes.ToArray()[Offset.SensorReplaceAlarmFlags2];

        }

        #region public
        /// <summary>
        /// Passes straight through to the base implementation.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion
    }
}
