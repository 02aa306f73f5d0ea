/*
 * Reads the 3-byte register address and the one value byte at offset 3 from a single-byte write
 * reply. No catch surrounds either read.
 */
using System.Linq;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WriteSingleByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
        public byte RegValue;
        public byte[] RegAddress = new byte[3];

        public WriteSingleByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            RegAddress = (responseMessageBytes.GetRange(0, 3)).ToArray();
            // Takes byte 3 of a full payload copy. With fewer than four bytes, the index throws
            // IndexOutOfRangeException.
            RegValue = responseMessageBytes.ToArray()[(ushort)Offset.RegValue];
        }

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
    }
}
