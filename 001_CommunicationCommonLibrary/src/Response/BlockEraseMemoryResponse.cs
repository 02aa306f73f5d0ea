/*
 * Reads two three-byte register addresses from an erase-memory reply: a start at payload byte 0
 * and an end at byte 3. The Offset and Size tables give each field's position. The constructor
 * copies the raw bytes without decoding them into numbers.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
   public class BlockEraseMemoryResponse : ResponseBase, IResponse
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

        public byte[] RegStartAddress = new byte[Size.RegStartAddress];
        public byte[] RegEndAddress = new byte[Size.RegEndAddress];
        
        public BlockEraseMemoryResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
           
                // A payload under six bytes makes GetRange throw; the error is logged and
                // rethrown, so no half-built object reaches the caller.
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
