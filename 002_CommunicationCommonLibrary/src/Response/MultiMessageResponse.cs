/*
 * Splits a body into a 32-bit offset at byte 0, a 32-bit message number at byte 4, and a payload
 * made of every byte from 8 onward. Parse failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class MultiMessageResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort _messageOffset = 0;
            public const ushort _messageNumber = 4;
            /// <summary>
            /// There is no Size entry for the payload, because its length is whatever follows the
            /// eight header bytes.
            /// </summary>
            public const ushort _messageBytes = 8;
        }

        public static class Size
        {
            public const ushort _messageOffset = 4;
            public const ushort _messageNumber = 4;
        }

        private UInt32 _messageOffset = 0;
        private UInt32 _messageNumber = 0;
        private List<byte> _messageBytes = new List<byte>();

        /// <summary>
        /// The constructor replaces this with a new list of the payload bytes, separate from
        /// responseMessageBytes.
        /// </summary>
        public List<byte> MessageBytes
        {
            set { _messageBytes = value; }
            get { return _messageBytes; }
        }

        public UInt32 MessageOffset
        {
            set { _messageOffset = value; }
            get { return _messageOffset; }
        }

        public UInt32 MessageNumber
        {
            set { _messageNumber = value; }
            get { return _messageNumber; }
        }

        public MultiMessageResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                _messageOffset = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageOffset, Size._messageOffset).ToArray(), 0);
                _messageNumber = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageNumber, Size._messageNumber).ToArray(), 0);
                // The payload length is Count - 8. A 20-byte body yields 12 payload bytes, and a
                // body of exactly 8 yields an empty list. With fewer than 8 bytes the count is
                // negative, so GetRange throws.
                _messageBytes = responseMessageBytes.GetRange(Offset._messageBytes, responseMessageBytes.Count - Offset._messageBytes);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
