/*
 * Takes a raw three-byte register address from byte 0 and an unsigned 16-bit value from byte 3, so
 * at least five body bytes are needed. Shorter input makes GetRange throw, and the exception is
 * logged before it is rethrown.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WriteTwoByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort RegAddress = 0;
            public const ushort RegValue = 3;
        }

        public static class Size
        {
            public const ushort RegAddress = 3;
            public const ushort RegValue = 2;
        }

        public byte[] RegAddress = new byte[3];
        public ushort RegValue = 0;

        public WriteTwoByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegAddress = responseMessageBytes.GetRange(0, 3).ToArray();
                // The value uses machine byte order, so on little-endian hardware the bytes 00 01
                // give 0x0100 = 256.
                RegValue = BitConverter.ToUInt16(responseMessageBytes.GetRange(3, 2).ToArray(), 0);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }
    }
}
