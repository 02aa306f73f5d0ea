/*
 * Decodes reader responses for miscellaneous event records: one record, the first and last record
 * numbers, a write acknowledgement, and a batch over a record range. The batch response strips a
 * four-byte header of start and end record numbers. It then asks LogEventFactory for one MISC
 * event at a time from the front of the remaining bytes and removes that event's size. Failures in
 * the batch parse are logged through CommLibraryLogger before being thrown again.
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
    /// Response to Read a Single Miscellaneous Data Event Record.
    /// </summary>
    public class ReadSingleMiscEventRecordResponse : ResponseBase, IResponse
    {
        public MiscellaneousEvent miscEvent = null;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadSingleMiscEventRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // The entire payload, with no header stripped, is handed to MiscellaneousEvent.
            miscEvent = new MiscellaneousEvent(responseMessageBytes, false);
        }

    }

    /// <summary>
    /// Response to Read First and Last Misc Event Data Record Numbers
    /// </summary>
    public class ReadFirstandLastMiscEventRecordNumbersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The first record number is at offset 0 and the last at 2.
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
        public ushort firstRecordNo = 0;
        public ushort lastRecordNo = 0;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadFirstandLastMiscEventRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            lastRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 2);
        }       

    }

    /// <summary>
    /// Response to Write a Single Miscellaneous Event Record
    /// </summary>
    public class WriteSingleMiscEventRecordResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public WriteSingleMiscEventRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // no members expected
        }
    }

    /// <summary>
    /// A batch of MISC events over a record range; the header is the two record-number words, four
    /// bytes in all.
    /// </summary>
    public class ReadLogMiscEventInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort _StartRecordNo = 0;
            public const ushort _EndRecordNo = _StartRecordNo + Size._StartRecordNo;
            public const ushort _eventCollection = _EndRecordNo + Size._EndRecordNo; 
        }

        private static class Size
        {
            public const ushort _StartRecordNo = sizeof(UInt16);
            public const ushort _EndRecordNo = sizeof(UInt16);
        }

        private UInt16 _StartRecordNo = 0;
        private UInt16 _EndRecordNo = 0;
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
        public ReadLogMiscEventInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {

                    _StartRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._StartRecordNo);
                    _EndRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._EndRecordNo);

                    // This is an alias of the base list rather than a copy, so the parse consumes
                    // responseMessageBytes itself.
                    List<byte> clonedList = responseMessageBytes;
                    clonedList.RemoveRange(0, ReadLogMiscEventInRecordNumberRangeResponse.GetSize());

                    int selectedCGMMathFirmwareVer = Helper.GetFullFirmwareVersion();

                    // The count is inclusive and computed in int, so start 1 and end 1 parse one
                    // record. Remaining bytes are not checked, so when the payload holds fewer
                    // records than the header claims, RemoveRange throws once an event's size
                    // exceeds what is left, unless parsing fails earlier.
                    for (UInt32 i = 0; i < (_EndRecordNo - _StartRecordNo + 1); i++)
                    {
                        ILogEvent selectedEvent = LogEventFactory.GetEvent(Util.LogType.MISC, clonedList, false, selectedCGMMathFirmwareVer, 0, "");
                        _eventCollection.Add(selectedEvent);

                        clonedList.RemoveRange(0, (int)selectedEvent.GetSize());
                    }                    
            }
            catch (Exception ex)
            {
                // The exception is logged here before it leaves the constructor.
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }
    }
}
