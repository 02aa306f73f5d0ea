/*
 * Parses the framing of a reply split across several messages. MultiMessageHeader reads a total
 * message count and the current message number as two 32-bit values at payload bytes 0 and 4. Each
 * MultiMessageResponse carries a 32-bit offset at byte 0 and a message number at byte 4, and takes
 * everything from byte 8 onward as its chunk of data. The properties let callers read or overwrite
 * these values after parsing.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MultiMessageHeader : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const UInt16 _totalMessages = 0;
            public const UInt16 _messageNumber = 4;            
        }

        private static class Size
        {
            public const UInt16 _totalMessages = 4;
            public const UInt16 _messageNumber = 4;
        }

        private UInt32 _totalMessages;
        private UInt32 _messageNumber;
        
        public UInt32 TotalMessages
        {
            get
            {
                return _totalMessages;
            }
            set
            {
                _totalMessages = value;
            }
        }
        
        public UInt32 MessageNumber
        {
            get
            {
                return _messageNumber;
            }
            set
            {
                _messageNumber = value;
            }
        }

        /// <summary>
        /// There is no try/catch here, so a payload under eight bytes throws to the caller without
        /// being logged.
        /// </summary>
        public MultiMessageHeader(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // GetRange copies four bytes into a new array, so BitConverter reads from index 0 of
            // that array; bytes 03 00 00 00 give a total of 3 on little-endian hosts.
            _totalMessages = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._totalMessages, Size._totalMessages).ToArray(), 0);
            _messageNumber = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageNumber, Size._messageNumber).ToArray(), 0);   
        }

        // Encode the response bytes 
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

    }

    public class MultiMessageResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const UInt16 _messageOffset = 0;
            public const UInt16 _messageNumber = 4;
            public const UInt16 _messageBytes  = 8;
        }

        public static class Size
        {
            public const UInt16 _messageOffset = 4;
            public const UInt16 _messageNumber = 4;
        }
        
        private UInt32 _messageOffset;
        private UInt32 _messageNumber;
        private List<byte> _messageBytes = new List<byte>(); 

        public List<byte> MessageBytes
        {
            get
            {
                return _messageBytes;
            }
            set
            {
                _messageBytes = value;
            }
        }
        
        public UInt32 MessageOffset
        {
            get
            {
                return _messageOffset;
            }
            set
            {
                _messageOffset = value;
            }
        }
        
        public UInt32 MessageNumber
        {
            get
            {
                return _messageNumber;
            }
            set
            {
                _messageNumber = value;
            }
        }

        public MultiMessageResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                _messageOffset = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageOffset, 4).ToArray(), 0);
                _messageNumber = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageNumber, 4).ToArray(), 0);
                // The chunk length is Count minus 8, so a 20-byte payload yields a 12-byte chunk
                // and exactly 8 bytes yields an empty list; with fewer than 8 bytes the earlier
                // reads throw first.
                _messageBytes = responseMessageBytes.GetRange(Offset._messageBytes, responseMessageBytes.Count - Offset._messageBytes);

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                // The error is logged, then rethrown with its original stack trace.
                throw;
            }
        }

        // Encode the response bytes 
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
           
        }  
        
    }
}
