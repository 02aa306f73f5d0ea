/*
 * Parses a reply listing error log records: a 4-byte header with the start and end record numbers,
 * followed by that many ErrorEvent records back to back, gathered in EventCollection. Any failure
 * is logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogErrorInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        private string StartRecordNo = string.Empty;
        private string EndRecordNo = string.Empty;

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
        /// Returns the 4-byte header length, made up of two 2-byte record numbers.
        /// </summary>
        public static int GetSize()
        {
            return (4);
        }

        public ReadLogErrorInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                StartRecordNo = Convert.ToString(BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset.StartRecordNo));
                EndRecordNo = Convert.ToString(BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset.EndRecordNo));
                // This is the same list as responseMessageBytes, not a copy. The removals below
                // therefore strip the header and records from the base's payload, which is why the
                // header is read first.
                List<byte> message = responseMessageBytes;
                message.RemoveRange(0, 4);

                // Start 3 and end 7 give 5 records to read.
                int noOfRecords = Convert.ToUInt16(EndRecordNo) - Convert.ToUInt16(StartRecordNo) + 1;

                for (uint i = 0; i < noOfRecords; i++)
                {
                    ErrorEvent tempEvent = new ErrorEvent(message, false);
                    _eventCollection.Add(tempEvent);
                    // Advances by the size the parsed ErrorEvent reports, so the next record
                    // starts right after it.
                    message.RemoveRange(0, (int)tempEvent.GetSize());
                }
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return (base.GetResponseBytes());
        }

        private static class Offset
        {
            public const ushort StartRecordNo = 0;
            public const ushort EndRecordNo = 2;
            public const ushort eventCollection = 4;
        }

        private static class Size
        {
            public const ushort StartRecordNo = 2;
            public const ushort EndRecordNo = 2;
        }
    }

}
