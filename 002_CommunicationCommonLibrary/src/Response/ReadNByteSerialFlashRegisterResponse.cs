/*
 * Decodes a variable-length register read: a raw three-byte address at byte 0, a 16-bit byte count
 * at byte 3, and that many value bytes starting at byte 5.
 */
using System;
using System.Linq;
using System.Diagnostics;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadNByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {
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

        public byte[] RegAddress = new byte[3];
        private ushort NoOfBytes = 0;
        public byte[] RegValue = null;

        public ReadNByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegAddress = responseMessageBytes.GetRange(0, 3).ToArray();
                // With count bytes 04 00 on little-endian hardware, NoOfBytes is 4 and RegValue
                // takes bytes 5 through 8. If the body is shorter than 5 + NoOfBytes, GetRange
                // throws, and the error is logged and rethrown.
                NoOfBytes = BitConverter.ToUInt16(responseMessageBytes.GetRange(3, 2).ToArray(), 0);
                RegValue = responseMessageBytes.GetRange(5, NoOfBytes).ToArray();

                // Both traces go to debug output only and do not change any field.
                Debug.WriteLine("ReadNByteSerialFlashRegisterResponse: byte: " + Helper.FormatBytesToString(responseMessageBytes.ToArray()));
                Debug.WriteLine("ReadNByteSerialFlashRegisterResponse: regValue: " + Helper.FormatBytesToString(RegValue));
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }
    }
}
