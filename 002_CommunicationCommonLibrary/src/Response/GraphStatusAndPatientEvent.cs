/*
 * Decodes reader responses for patient event records: write and delete acknowledgements, a single
 * event, the first and last record numbers, and a batch of events over a record range. Single and
 * batch parsing both read each record twice. First a generic PatientEvent reads the front bytes to
 * learn the event type, then LogEventFactory or InvalidPatientEvent builds the object that is
 * kept. In the batch response the byte list is consumed from the front, each event's GetSize
 * deciding where the next one begins, and the firmware version from Helper is fetched once per
 * response.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
#endregion

namespace CommunicationCommonLibrary.Response 
{
    /// <summary>
    /// Response to HostPatientEventMarkerWriteCmd
    /// </summary>
    public class WritePatientEventintoReaderLogResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public WritePatientEventintoReaderLogResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
            {
                // no members expected
            }
    }

    /// <summary>
    /// Response to read Patient Event
    /// </summary>
    public class ReadSinglePatientEventRecordResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Record header layout: record number at 0, date at 2 and time at 4, two bytes each.
        /// </summary>
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = recordNo + Size.recordNo;
            public const ushort time = date + Size.date;
        }

        private static class Size
        {
            public const ushort recordNo = sizeof(UInt16);
            public const ushort date = sizeof(UInt16);
            public const ushort time = sizeof(UInt16);
        }
        public string recordNo;
        public string date;
        public string time;
        public string eventType;
        public string eventSubType;
        public string eventSubTypeQty;

        /// <param name="tcpMessage"></param>
        public ReadSinglePatientEventRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // A generic PatientEvent is built first, only to read the shared header fields and the
            // event type code.
            PatientEvent patientEvt = new PatientEvent(responseMessageBytes, false, Helper.GetFullFirmwareVersion());
            recordNo = patientEvt.RecordNo;
            date = patientEvt.GetDateEvent();
            time = patientEvt.GetTimeEvent();

            // The same bytes are parsed again by the class the factory chooses for that event
            // type. The cast throws InvalidCastException if the factory returns something that is
            // not a PatientEvent.
            PatientEvent selectedEvent = (PatientEvent)LogEventFactory.GetEvent(patientEvt.EventType, responseMessageBytes, false, Helper.GetFullFirmwareVersion());
            eventType = selectedEvent.GetEventType();
            eventSubType = selectedEvent.GetEventSubType();
            eventSubTypeQty = selectedEvent.GetEventSubTypeQty();
        }
    }

    /// <summary>
    /// Response to Read First and Last Patient Event Data Record Numbers
    /// </summary>
    public class ReadFirstandLastPatientEventDataRecordNumbersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The first record number is at offset 0 and the last at 2; the constructor reads those
        /// positions with literals.
        /// </summary>
        private static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = firstRecordNo + Size.firstRecordNo;
        }

        private static class Size
        {
            public const ushort firstRecordNo = sizeof(UInt16);
            public const ushort lastRecordNo = sizeof(UInt16);
        }
        public ushort firstRecordNo;
        public ushort lastRecordNo;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadFirstandLastPatientEventDataRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            lastRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 2);
        }       
    }

    /// <summary>
    /// Response to HostMarkPatientEventRecordasDeletedCmd
    /// </summary>
    public class MarkPatientEventRecordasDeletedResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort _RecordNo = 0;
        }

        private static class Size
        {
            public const ushort _RecordNo = sizeof(UInt16);
        }

        private UInt16 _RecordNo;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>            
        public MarkPatientEventRecordasDeletedResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                // The record number comes from the first two payload bytes; an empty or one-byte
                // payload makes BitConverter throw.
                _RecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }

    /// <summary>
    /// Repsonse to Read Log Data for a range of Patient Events.
    /// </summary>
    public class ReadLogPatientEventsResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The header is two words, the start and end record numbers, followed by the event records
        /// from offset 4.
        /// </summary>
        private static class Offset
        {
            public const ushort _StartRecordNo = 0;
            public const ushort _EndRecordNo = _StartRecordNo + Size._StartRecordNo;
            public const ushort _eventCollection = _EndRecordNo +  Size._EndRecordNo;
        }
      
        private static class Size
        {
            public const ushort _StartRecordNo = sizeof(UInt16);
            public const ushort _EndRecordNo = sizeof(UInt16);
        }

        private UInt16 _StartRecordNo;
        private UInt16 _EndRecordNo;
        /// <summary>
        /// Holds recognised events and invalid ones other than the end marker; a record whose type
        /// is 0xFF is skipped, not stored.
        /// </summary>
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        public static int GetSize()
        {
            return Size._StartRecordNo + Size._EndRecordNo;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadLogPatientEventsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
             
                    _StartRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._StartRecordNo);
                    _EndRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._EndRecordNo);
                    
                    // This is the base class's own list, not a copy. The RemoveRange calls below
                    // consume responseMessageBytes, so after construction it no longer holds the
                    // header or any parsed record.
                    List<byte> clonedList = responseMessageBytes;
                    clonedList.RemoveRange(0, ReadLogPatientEventsResponse.GetSize());

                    int selectedCGMMathFirmwareVer = Helper.GetFullFirmwareVersion();
                     PatientEvent patientEvt;
                    // The loop bound is computed in int on each pass: start 3 and end 6 run 4
                    // times, and an end below the start runs none.
                    for (UInt32 i = 0; i < (_EndRecordNo - _StartRecordNo + 1); i++)
                    {
                        // Re-parsing the front of the list on each pass gives the event type of
                        // the next record before the code chooses how to build it.
                        patientEvt = new PatientEvent(clonedList, false, selectedCGMMathFirmwareVer);
                        ILogEvent selectedEvent = null;
                        // Event types defined in the EventType enum go to the factory, and the
                        // result is kept.
                        if (Enum.IsDefined(typeof(CommunicationCommonLibrary.Util.EventType), patientEvt.EventType))
                        {// covering valid patient events                                
                            selectedEvent = LogEventFactory.GetEvent(patientEvt.EventType, clonedList, false/*for a batch*/, selectedCGMMathFirmwareVer);
                            _eventCollection.Add(selectedEvent);
                        }
                        else if ((byte)patientEvt.EventType == 0xFF)   // end of event data
                        { selectedEvent = new InvalidPatientEvent(clonedList); }
                        else// covering any other invalid patient event
                        {
                            // A type code that is neither defined nor 0xFF is kept as an
                            // InvalidPatientEvent, so the caller still gets one entry for such a
                            // record.
                            selectedEvent = new InvalidPatientEvent(clonedList);
                            _eventCollection.Add(selectedEvent);

                        }
                        // Every branch advances by the parsed event's size, including the 0xFF
                        // marker, which is built but not stored. Without this step the next pass
                        // would parse the same bytes again.
                        clonedList.RemoveRange(0, (int)selectedEvent.GetSize());

                    }
                }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
