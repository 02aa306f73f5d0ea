/*
 * Parses a range of reader battery charging log records. The layout is a 4-byte header with start
 * and end record numbers, followed by BatteryChargingEvent records packed back to back. The
 * message constructor and the raw-array constructor both run ParseEvents, which fills
 * EventCollection. Every failure is logged, both inside ParseEvents and again in the calling
 * constructor, before it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogReaderBatteryEventsInRecordNumberRangeResponse : ResponseBase, IResponse
    {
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

        private string _StartRecordNumber = string.Empty;
        private string _EndRecordNumber = string.Empty;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        /// <summary>
        /// Returns 4, the header length ParseEvents skips through Offset.EventCollection.
        /// </summary>
        public static int GetSize()
        {
            return (4);
        }

        public ReadLogReaderBatteryEventsInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray());
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        /// <summary>
        /// Parses a bare byte array with the same rules as the message constructor.
        /// </summary>
        public ReadLogReaderBatteryEventsInRecordNumberRangeResponse(byte[] responseByteArray)
        {
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                throw exception;
            }
        }

        /// <summary>
        /// Records are appended, not replaced, so calling it twice on one instance doubles the
        /// collection.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _StartRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, (ushort)Offset._StartRecordNumber));
                _EndRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, (ushort)Offset._EndRecordNumber));

                // A copied list is trimmed here, so responseByteArray keeps its header and
                // records.
                List<byte> message = responseByteArray.ToList();
                message.RemoveRange(0, (int)Offset.EventCollection);

                // Start 1 and end 4 give 4 records. A reversed range yields zero or less, and the
                // loop body never runs.
                int noOfRecords = Convert.ToUInt16(_EndRecordNumber) - Convert.ToUInt16(_StartRecordNumber) + 1;

                for (uint i = 0; i < noOfRecords; ++i)
                {
                    BatteryChargingEvent tempEvent = new BatteryChargingEvent(message, false);
                    _eventCollection.Add(tempEvent);
                    // Moves past the bytes this record reports. Too few remaining bytes make the
                    // event constructor or RemoveRange throw.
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
            public const ushort _StartRecordNumber = 0;
            public const ushort _EndRecordNumber = 2;
            public const ushort EventCollection = 4;
        }

        private static class Size
        {
            public const ushort _StartRecordNumber = 2;
            public const ushort _EndRecordNumber = 2;
        }
    }
}
