/*
 * Copies the whole reply payload into memoryBytes as a plain byte array. Any failure is logged
 * through CommLibraryLogger and then rethrown.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class GetLargeSegmentDataMemoryResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The constructor replaces this 4096-byte buffer, so its final length is the payload's
        /// length rather than Size.memoryBytes.
        /// </summary>
        public byte[] memoryBytes = new byte[4096];

        public GetLargeSegmentDataMemoryResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                memoryBytes = responseMessageBytes.ToArray();
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        public static class Offset
        {
            public const ushort memoryBytes = 0;
        }

        public static class Size
        {
            public const ushort memoryBytes = 4096;
        }
    }
}
