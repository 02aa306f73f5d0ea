/*
 * Reads the first and last miscellaneous event record numbers as two 16-bit values from a 4-byte
 * reply. Errors propagate unlogged.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{ 
    public class ReadFirstandLastMiscEventRecordNumbersResponse : ResponseBase, IResponse
    {
        public ushort firstRecordNo;
        public ushort lastRecordNo;

        public ReadFirstandLastMiscEventRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // With the payload 0A 00 0F 00 on a little-endian host, the first record is 10 and the
            // last is 15. A short payload throws here.
            firstRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.firstRecordNo);
            lastRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset.lastRecordNo);
        }
        private static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = 2;
        }

        private static class Size
        {
            public const ushort firstRecordNo = 2;
            public const ushort lastRecordNo = 2;
        }
    }
}
