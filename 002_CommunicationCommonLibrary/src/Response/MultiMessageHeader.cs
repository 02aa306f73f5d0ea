/*
 * Reads an eight-byte header made of two unsigned 32-bit numbers in machine byte order: the total
 * message count at byte 0 and this message's number at byte 4.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class MultiMessageHeader : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort _totalMessages = 0;
            public const ushort _messageNumber = 4;
        }

        private static class Size
        {
            public const ushort _totalMessages = 4;
            public const ushort _messageNumber = 4;
        }

        private UInt32 _totalMessages = 0;
        private UInt32 _messageNumber = 0;

        /// <summary>
        /// Settable, so callers can change the value after parsing; the constructor fills it only
        /// once.
        /// </summary>
        public UInt32 TotalMessages
        {
            set { _totalMessages = value; }
            get { return _totalMessages; }
        }

        public UInt32 MessageNumber
        {
            set { _messageNumber = value; }
            get { return _messageNumber; }
        }

        /// <summary>
        /// A body shorter than eight bytes makes GetRange throw. There is no catch, so the error
        /// reaches the caller without being logged.
        /// </summary>
        public MultiMessageHeader(TCPMessage tcpMessage) : base(tcpMessage)
        {
            _totalMessages = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._totalMessages, Size._totalMessages).ToArray(), 0);
            _messageNumber = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset._messageNumber, Size._messageNumber).ToArray(), 0);
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
