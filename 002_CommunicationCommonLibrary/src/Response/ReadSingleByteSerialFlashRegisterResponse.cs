/*
 * Reads a raw three-byte register address, followed by the one-byte value at byte 3.
 */
using System.Linq;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadSingleByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort RegAddress = 0;
            public const ushort RegValue = 3;
        }

        public static class Size
        {
            public const ushort RegAddress = 3;
            public const ushort RegValue = 1;
        }

        public byte[] RegAddress = new byte[3];
        public byte RegValue = 0;

        public ReadSingleByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // A body shorter than four bytes throws from GetRange or from the indexer. There is no
            // catch, so the exception reaches the caller unlogged.
            RegAddress = responseMessageBytes.GetRange(0, 3).ToArray();
            RegValue = responseMessageBytes.ToArray()[3];
        }
    }
}
