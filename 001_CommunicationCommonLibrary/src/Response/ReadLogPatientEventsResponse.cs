/*
 * Parses a range of patient event log records after a 4-byte header of start and end record
 * numbers. For each record, it first reads a generic PatientEvent to learn its type. It then
 * builds the matching event through LogEventFactory or falls back to InvalidPatientEvent, and
 * advances by that object's size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogPatientEventsResponse : ResponseBase, IResponse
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

        public static int GetSize()
        {
            return (4);
        }

        public ReadLogPatientEventsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                _StartRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset._StartRecordNo);
                _EndRecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()),
                    (ushort)Offset._EndRecordNo);
                // This is the same list object as responseMessageBytes, so the header and each
                // consumed record are removed from the base's payload as parsing goes.
                List<byte> message = responseMessageBytes;
                message.RemoveRange(0, 4);
                for (uint i = 0; i < (_EndRecordNo - _StartRecordNo + 1); i++)
                {
                    // Used only to read EventType from the head of the list. Nothing is removed
                    // yet, so the event chosen below parses the same bytes.
                    PatientEvent tempEvent = new PatientEvent(message, false);
                    ILogEvent eventLog = null;
                    if (Enum.IsDefined(typeof(EventType), tempEvent.EventType))
                    {
                        eventLog = LogEventFactory.GetEvent(tempEvent.EventType, message,false);
                        _eventCollection.Add(eventLog);
                    }
                    else if (tempEvent.EventType ==(byte)EventType.PEVTYPEERASED)
                    {
                        // Built only to learn how many bytes to skip; it is not added to
                        // EventCollection.
                        eventLog = new InvalidPatientEvent(message);
                    }
                    else
                    {
                        // Unknown types are still kept, wrapped as InvalidPatientEvent, so the
                        // collection reflects every non-erased record.
                        eventLog = new InvalidPatientEvent(message);
                        _eventCollection.Add(eventLog);
                    }
                    // Uses the size of whichever object was built, so the type-specific event
                    // decides how far parsing moves.
                    message.RemoveRange(0, (int)eventLog.GetSize());
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return (base.GetResponseBytes());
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
