/*
 * Takes a raw three-byte register address from byte 0 and an unsigned 32-bit value from byte 3, so
 * at least seven body bytes are needed. Shorter input makes GetRange throw, and the exception is
 * logged and then rethrown.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WriteFourByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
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

        public byte[] RegAddress = new byte[3];
        public uint RegValue = 0;

        public WriteFourByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegAddress = responseMessageBytes.GetRange(0, 3).ToArray();
                // The value uses machine byte order, so on little-endian hardware the bytes FF 00
                // 00 00 give 255.
                RegValue = BitConverter.ToUInt32(responseMessageBytes.GetRange(3, 4).ToArray(), 0);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }
    }
}
