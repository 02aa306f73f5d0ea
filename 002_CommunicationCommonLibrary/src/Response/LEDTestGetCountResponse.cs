/*
 * Reads a single unsigned 32-bit count from the first four body bytes.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class LEDTestGetCountResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// offset of our param.
        /// </summary>
        private static class Offset
        {
            public const ushort LEDBlinkCount = 0;
        }

        /// <summary>
        /// sizeof our param.
        /// </summary>
        private static class Size
        {
            public const ushort LEDBlinkCount = 4;
        }

        public uint LEDBlinkCount = 0;

        public LEDTestGetCountResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // BitConverter uses the machine's byte order, so on little-endian hardware the bytes
            // 05 00 00 00 give 5. A body shorter than four bytes throws here, with no catch and no
            // logging.
            LEDBlinkCount = BitConverter.ToUInt32(responseMessageBytes.ToArray(), 0);
        }

    }
}
