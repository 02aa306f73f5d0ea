/*
 * Decodes one blood glucose record from fixed offsets into public fields. The raw 16-bit date and
 * time words are passed to DateUtil with false to get display strings, and the last record number
 * is widened from 3 bytes to 32 bits. There is no catch, so a short payload throws straight to the
 * caller.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{ 
    /// <summary>
    /// Reply to reading one blood glucose record; the payload must be at least 14 bytes or
    /// BitConverter throws.
    /// </summary>
    public class ReadSingleBloodGlucoseDataRecordResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Taken from payload bytes 0–1 in host byte order.
        /// </summary>
        public ushort recordNo;
        public String date_entry;
        public String time_entry;
        public String date_sample;
        public String time_sample;
        /// <summary>
        /// Raw 16-bit reading from bytes 6–7, stored without any unit conversion.
        /// </summary>
        public ushort glucoseValue;
        public ushort meterIdentifier;
        public byte calibrationFlag;
        /// <summary>
        /// Filled from three bytes, so on a little-endian host it never exceeds 16777215.
        /// </summary>
        public uint recordNoSensorGlucoseData;

        public ReadSingleBloodGlucoseDataRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // Each field calls ToArray again, copying the whole payload once per read.
            recordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.recordNo);
            // The 16-bit word at offset 2 is handed to DateUtil unchanged, and the string format
            // is whatever DateUtil returns.
            date_entry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.date), false);
            time_entry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.time), false);
            date_sample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.date), false);
            time_sample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.time), false);
            // On a little-endian host, bytes 2C 01 at offsets 6–7 give a glucoseValue of 300.
            glucoseValue = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.glucoseValue);
            meterIdentifier = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.meterIdentifier);
            // A single raw byte at offset 10, with no interpretation applied.
            calibrationFlag = responseMessageBytes.ToArray()[(ushort)Offset.calibrationFlag];
            // The three bytes the Size table lists get a zero high byte so ToUInt32 can read them.
            recordNoSensorGlucoseData = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset.recordNoSensorGlucoseData, Size.recordNoSensorGlucoseData).Concat(new byte[] { 0 }).ToArray(), 0);
        }

        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 2;
            public const ushort time = 4;
            public const ushort glucoseValue = 6;
            public const ushort meterIdentifier = 8;
            public const ushort calibrationFlag = 10;
            public const ushort recordNoSensorGlucoseData = 11;
        }

        private static class Size
        {
            public const ushort recordNo = 2;
            public const ushort date = 2;
            public const ushort time = 2;
            public const ushort glucoseValue = 2;
            public const ushort meterIdentifier = 2;
            public const ushort calibrationFlag = 1;
            public const ushort recordNoSensorGlucoseData = 3;
        }
    }
}
