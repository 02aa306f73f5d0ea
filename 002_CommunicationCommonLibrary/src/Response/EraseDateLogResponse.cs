/*
 * Takes two raw three-byte addresses from the body, the start at byte 0 and the end at byte 3.
 * Both stay as byte arrays and any later bytes are ignored. If the body has fewer than six bytes,
 * GetRange throws, and the exception is logged and then rethrown to the caller.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class EraseDateLogResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort RegStartAddress = 0;
            public const ushort RegEndAddress = 3;
        }

        public static class Size
        {
            public const ushort RegStartAddress = 3;
            public const ushort RegEndAddress = 3;
        }

        public byte[] RegStartAddress = new byte[3];
        public byte[] RegEndAddress = new byte[3];

        public EraseDateLogResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                RegStartAddress = responseMessageBytes.GetRange(0, 3).ToArray();
                RegEndAddress = responseMessageBytes.GetRange(3, 3).ToArray();
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }
    }

}
