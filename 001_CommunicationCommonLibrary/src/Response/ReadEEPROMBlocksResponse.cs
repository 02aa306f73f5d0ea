/*
 * Copies a fixed 52-byte EEPROM block from the start of the reply payload into a byte array,
 * undecoded.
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
    public class ReadEEPROMBlocksResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const UInt16 EEPROM = 0;
        }
        private static class Size
        {
            public const UInt16 EEPROM = 52;
        }

        public byte[] EEPROM = new byte[Size.EEPROM];
       
        public ReadEEPROMBlocksResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // The copy length is fixed, so extra payload bytes are ignored, and fewer than 52 make
            // GetRange throw uncaught.
            EEPROM = responseMessageBytes.GetRange(Offset.EEPROM, Size.EEPROM).ToArray();
         }         
    }
}
