/*
 * Reads a one-byte block number at byte 0 and a two-byte block value at byte 1. The value is kept
 * both as a number and as its raw bytes.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadWriteSingleEEPROMBlockResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public readonly static ushort EEPROMBlockNo = 0;
            public readonly static ushort EEPROMValue = 1;
        }

        private static class Size
        {
            public readonly static ushort EEPROMBlockNo = 1;
            public readonly static ushort EEPROMValue = 2;
        }


        public byte EEPROMBlockNo = 0;
        public ushort EEPROMValue = 0;
        public byte[] EEPROMValueArray = new byte[2];

        public ReadWriteSingleEEPROMBlockResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            EEPROMBlockNo = responseMessageBytes.ToArray()[Offset.EEPROMBlockNo]; // for readonly values, must use the static class to get the variable
            // The literal 1 matches Offset.EEPROMValue. On little-endian hardware the bytes 10 00
            // give 16, while EEPROMValueArray keeps 10 00 unchanged. A body shorter than three
            // bytes throws, with no catch.
            EEPROMValue = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), 1);
            EEPROMValueArray = responseMessageBytes.GetRange(Offset.EEPROMValue, Size.EEPROMValue).ToArray(); // must use the static class to get the variable
        }
    }
}
