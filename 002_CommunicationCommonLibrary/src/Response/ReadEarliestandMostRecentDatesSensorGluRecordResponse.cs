/*
 * Reads the earliest and most recent sensor glucose record dates as two 16-bit values at payload
 * offsets 0 and 2, using BitConverter in host byte order. Each value is turned into a display
 * string through DateUtil.SensorDateToDisplayDate. Unlike the single-record replies, no
 * GMTToDisplayDateTime step is applied.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadEarliestandMostRecentDatesSensorGluRecordResponse : ResponseBase, IResponse
    {
        static class Offset
        {
            public const ushort earliestDate = 0;
            public const ushort mostRecentDate = 2;
        }

        static class Size
        {
            public const ushort earliestDate = 2;
            public const ushort mostRecentDate = 2;
        }

        /// <summary>
        /// Empty until the constructor runs; afterwards they hold the text that DateUtil returns.
        /// </summary>
        public string earliestDate = string.Empty;
        public string mostRecentDate = string.Empty;

        public ReadEarliestandMostRecentDatesSensorGluRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            earliestDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.earliestDate), true);
            mostRecentDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.mostRecentDate), true);
        }
    }
}
