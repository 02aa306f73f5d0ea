/*
 * Parses a glucose-algorithm log reply, which holds a three-byte start record number, a three-byte
 * end record number and then event records placed back to back. Both constructors lead into
 * ParseEvents. It adds one ILogEvent per record to EventCollection, in the order the records
 * appear in the bytes. Any parsing failure is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogGlucoseAlgoLogResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort _StartRecordNo = 0;
            public const ushort _EndRecordNo = 3;
            public const ushort _eventCollection = 6;
        }

        public static class Size
        {
            public const ushort _StartRecordNo = 3;
            public const ushort _EndRecordNo = 3;
        }

        private string _StartRecordNo = string.Empty;
        private string _EndRecordNo = string.Empty;

        public List<ILogEvent> EventCollection
        {
            set { _eventCollection = value; }
            get { return _eventCollection; }
        }

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        /// <summary>
        /// Builds from a received TCPMessage. algorithmFormatVersion is handed on unchanged to
        /// LogEventFactory.GetEvent for every record.
        /// </summary>
        public ReadLogGlucoseAlgoLogResponse(TCPMessage tcpMessage, ushort algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray(), algorithmFormatVersion);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }

        }

        /// <summary>
        /// Parses a raw byte array directly; the array must start with the two three-byte record
        /// numbers.
        /// </summary>
        public ReadLogGlucoseAlgoLogResponse(byte[] responseByteArray, ushort algorithmFormatVersion)
        {
            try
            {
                // making this public to allow it to be called w/o having to construct a TCPMessage
                ParseEvents(responseByteArray, algorithmFormatVersion);
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Because this method is public, calling it again on the same instance adds to the
        /// existing EventCollection instead of replacing it.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray, ushort algorithmFormatVersion)
        {
            try
            {
                // added "startRecord" and "endRecord" to the response
                _StartRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange(0, 3).ToArray()));
                _EndRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange(3, 3).ToArray()));

                List<byte> eventData = responseByteArray.ToList();
                eventData.RemoveRange(0, 6); // remove the first six bytes, which aren't a part of the    
                // the event's data

                UInt32 recordNum = Convert.ToUInt32(_EndRecordNo) - Convert.ToUInt32(_StartRecordNo) + 1;

                // The record count is inclusive, so a start of 10 and an end of 14 give 14 - 10 +
                // 1 = 5 events. The firmware version is read once and used for every event.
                int fullFirmwareVersion = Helper.GetFullFirmwareVersion();
                // Each pass lets the factory parse from the head of eventData and then removes
                // exactly GetSize() bytes. If the size an event reports differs from the bytes it
                // used, every later event is misaligned.
                for (uint i = 0; i < recordNum; i++)
                {
                    ILogEvent newEvent = LogEventFactory.GetEvent(LogType.GLUCOSEALGO, eventData, false, fullFirmwareVersion, (int)algorithmFormatVersion);
                    _eventCollection.Add(newEvent);
                    // remove this event from the eventData so the next event can be parsed.
                    eventData.RemoveRange(0, (int)newEvent.GetSize());
                } // end for
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                throw exception;
            }
        }


        /// <summary>
        /// Gets the size of the message
        /// </summary>
        /// <returns>Int of the size</returns>
        public static new int GetSize()
        {
            // Returns 3 + 3 = 6, the length of the record-number header alone; event bytes are not
            // counted.
            return Size._StartRecordNo + Size._EndRecordNo;
        }
    }
}
