/*
 * Reads a variable-length register reply made of 3 address bytes, a 16-bit byte count, and then
 * that many value bytes. Errors are logged and rethrown.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadNByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
        private ushort NoOfBytes;
        public byte[] RegValue;
        public byte[] RegAddress = new byte[3];

        public ReadNByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegAddress = (responseMessageBytes.GetRange(0, 3)).ToArray ();
                // Bytes 3–4 are copied out so ToUInt16 can read from index 0. On a little-endian
                // host, 04 00 gives 4.
                NoOfBytes = BitConverter.ToUInt16((responseMessageBytes.GetRange(3, 2)).ToArray (),0);
                // A count of 4 takes bytes 5–8, and a count of 0 gives an empty array. A count
                // past the payload's end makes GetRange throw.
                RegValue = (responseMessageBytes.GetRange(5, NoOfBytes)).ToArray();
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
            public const ushort NoOfBytes = 3;
            public const ushort RegValue = 5;
        }

        public static class Size
        {
            public const ushort RegAddress = 3;
            public const ushort NoOfBytes = 2;
        }
    }
}
