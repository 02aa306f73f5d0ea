/*
 * Parses miscellaneous event log records for a record range. After a 4-byte header of start and
 * end numbers, each MiscellaneousEvent is read from the head of the list, collected, and then
 * removed. Failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogMiscEventInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        private ushort _StartRecordNo;
        private ushort _EndRecordNo;

        public List<ILogEvent> EventCollection
        {
            get
            {
                return (_eventCollection);
            }

            set
            {
                _eventCollection = value;
            }
        }

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        /// <summary>
        /// Returns the 4-byte header size: start and end record numbers of 2 bytes each.
        /// </summary>
        public static int GetSize()
        {
            return (4);
        }

        public ReadLogMiscEventInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {

                _StartRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset._StartRecordNo);
                _EndRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset._EndRecordNo);
                // This is the base's own list, so after parsing, responseMessageBytes no longer
                // holds the header or the parsed records.
                List<byte> message = responseMessageBytes;
                message.RemoveRange(0, 4);

                // For example, start 20 and end 22 read three records. If the end is smaller than
                // the start, the int result is not positive and nothing is read.
                for (uint i = 0; i < (_EndRecordNo - _StartRecordNo + 1); i++)
                {
                    MiscellaneousEvent tempEvent = new MiscellaneousEvent(message, false);
                    _eventCollection.Add(tempEvent);
                    // Advancing by the event's GetSize keeps the list aligned on the next record's
                    // first byte.
                    message.RemoveRange(0, (int)tempEvent.GetSize());
                }
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        private static class Offset
        {
            public const ushort _StartRecordNo = 0;
            public const ushort _EndRecordNo = 2;
            public const ushort _eventCollection = 4;
        }

        private static class Size
        {
            public const ushort _StartRecordNo = 2;
            public const ushort _EndRecordNo = 2;
        }
    }
}
