/*
 * Decodes a single alarm or alert record: a 16-bit record number, sensor date and time, a one-byte
 * alert type, glucose value, signed glucose rate and alert threshold. These are read from payload
 * offsets 0 to 12 in host byte order. Date and time become text through DateUtil but, unlike in
 * ReadSingleSensorGluDataRecordResponse, are not passed through GMTToDisplayDateTime.
 */
using System;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadSingleAlarmAlertRecordResponse : ResponseBase, IResponse
    {
        public ushort recordNo = 0;
        public string date = string.Empty;  // 07/16/2013
        public string time = string.Empty; // 08:00:00
        public byte alertType = 0;
        public ushort glucoseValue = 0;
        /// <summary>
        /// Signed, so it can carry negative values; the other 16-bit fields are unsigned.
        /// </summary>
        public short glucoseRateValue = 0;
        public ushort alertThreshold = 0;

        static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 2;
            public const ushort time = 4;
            public const ushort alertType = 6;
            public const ushort glucoseValue = 7;
            public const ushort glucoseRateValue = 9;
            public const ushort alertThreshold = 11;
        }

        static class Size
        {
            public const ushort recordNo = 2;
            public const ushort date = 2;
            public const ushort time = 2;
            public const ushort alertType = 1;
            public const ushort glucoseValue = 2;
            public const ushort glucoseRateValue = 2;
            public const ushort alertThreshold = 2;
        }

        /// <summary>
        /// The last field ends at byte 12, so the payload needs at least 13 bytes. alertType and
        /// the numeric fields are stored raw, without any decoding.
        /// </summary>
        public ReadSingleAlarmAlertRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            recordNo = BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.recordNo);
            date = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.date), false);
            time = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.time), false);
            alertType = this.responseMessageBytes.ToArray()[Offset.alertType];
            glucoseValue = BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.glucoseValue);
            glucoseRateValue = BitConverter.ToInt16(this.responseMessageBytes.ToArray(), Offset.glucoseRateValue);
            alertThreshold = BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.alertThreshold);
        }

    }
}
