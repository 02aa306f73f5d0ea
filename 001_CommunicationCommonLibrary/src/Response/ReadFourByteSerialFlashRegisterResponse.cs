/*
 * Splits a register-read reply into a 3-byte register address and a 4-byte value. If the payload
 * is too short, the error is logged and then rethrown.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadFourByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
        public uint RegValue;
        /// <summary>
        /// The constructor swaps this initial array for a fresh copy of payload bytes 0–2.
        /// </summary>
        public byte[] RegAddress = new byte[3];

        public ReadFourByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegAddress = (responseMessageBytes.GetRange(0, 3)).ToArray();
                // Bytes 3–6 are copied out first so that ToUInt32 reads from index 0. For example,
                // 78 56 34 12 becomes 0x12345678 on a little-endian host.
                RegValue = BitConverter.ToUInt32((responseMessageBytes.GetRange(3, 4)).ToArray(), 0);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        public static class Offset
        {
            public const ushort RegAddress = 0;
            public const ushort RegValue = 3;
        }

        public static class Size
        {
            public const ushort RegAddress = 3;
            public const ushort RegValue = 4;
        }
    }
}
