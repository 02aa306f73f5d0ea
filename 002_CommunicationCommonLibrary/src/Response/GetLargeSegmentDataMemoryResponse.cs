/*
 * Keeps the whole response body as a single byte array.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class GetLargeSegmentDataMemoryResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort memoryBytes = 0;
        }

        public static class Size
        {
            public const ushort memoryBytes = 4096;
        }

        public byte[] memoryBytes = new byte[4096];

        public GetLargeSegmentDataMemoryResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                // The initial 4096-byte array is replaced by a copy sized to the body actually
                // received, whatever its length. Size.memoryBytes plays no part here. Errors from
                // the copy are logged and rethrown.
                memoryBytes = responseMessageBytes.ToArray();
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }
    }
}
