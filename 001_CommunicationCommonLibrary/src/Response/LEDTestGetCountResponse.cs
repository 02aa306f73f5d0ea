/*
 * Reads a single four-byte blink count from the start of an LED-test reply.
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
    public class LEDTestGetCountResponse : ResponseBase, IResponse
    {
        private static class Offset
        {            
            public const ushort LEDBlinkCount       = 0;
        }
        private static class Size
        {            
            public const ushort LEDBlinkCount       = 4;
        }
                      
        public uint LEDBlinkCount;

        public LEDTestGetCountResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // BitConverter reads in the machine's byte order, so payload bytes 01 00 00 00 give 1
            // on little-endian hosts; a payload under four bytes throws, and nothing here catches
            // it.
            LEDBlinkCount = BitConverter.ToUInt32(responseMessageBytes.ToArray(), Offset.LEDBlinkCount);            
        }
    }
}
