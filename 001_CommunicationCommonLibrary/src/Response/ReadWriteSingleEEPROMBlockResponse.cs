/*
 * Decodes a one-block EEPROM reply: a block number in payload byte 0, followed by a two-byte value
 * at bytes 1 and 2.
 */
using System;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Driver;
using CommunicationCommonLibrary.Interface;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadWriteSingleEEPROMBlockResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const UInt16 EEPROMBlockNo = 0;
            public const UInt16 EEPROMValue = 1;
        }
        private static class Size
        {
            public const UInt16 EEPROMBlockNo = 1;
            public const UInt16 EEPROMValue = 2;
        }
       
       
        public byte   EEPROMBlockNo;
        public UInt16 EEPROMValue;
        public byte[] EEPROMValueArray = new byte[Size.EEPROMValue];


        public ReadWriteSingleEEPROMBlockResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // Each ToArray call copies the whole payload; a payload under three bytes throws
            // uncaught.
            EEPROMBlockNo = responseMessageBytes.ToArray()[Offset.EEPROMBlockNo];
            // The same two bytes are kept both as a number and raw, so bytes 34 12 give 0x1234 on
            // little-endian hosts while the array stays {0x34, 0x12}.
            EEPROMValue = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.EEPROMValue);
            EEPROMValueArray = responseMessageBytes.GetRange(Offset.EEPROMValue, Size.EEPROMValue).ToArray();
            
        }     
    }
}
