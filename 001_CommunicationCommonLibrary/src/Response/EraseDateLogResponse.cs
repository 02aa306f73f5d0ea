/*
 * Copies the start and end register addresses out of the reply to a date-log erase, three raw
 * bytes each at payload offsets 0 and 3, using the same layout as the block-erase reply.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class EraseDateLogResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const UInt16 RegStartAddress = 0;
            public const UInt16 RegEndAddress = 3;
        }
        public static class Size
        {
            public const UInt16 RegStartAddress = 3;
            public const UInt16 RegEndAddress = 3;
        }

        /// <summary>
        /// These initialisers only give default arrays; the constructor replaces both with copies
        /// from the payload.
        /// </summary>
        public byte[] RegStartAddress = new byte[Size.RegStartAddress];
        public byte[] RegEndAddress = new byte[Size.RegEndAddress];
    
        public EraseDateLogResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

            // Any failure, such as a payload shorter than six bytes, is logged and then rethrown
            // to the caller.
            try
            {
                RegStartAddress = responseMessageBytes.GetRange(Offset.RegStartAddress, Size.RegStartAddress).ToArray();
                RegEndAddress = responseMessageBytes.GetRange(Offset.RegEndAddress, Size.RegEndAddress).ToArray();
                

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }
    }
}
