/*
 * Parses a range of blood glucose log records. The layout is a 5-byte header (start record, end
 * record, units byte) followed by records packed back to back. Both constructors feed ParseEvents,
 * and each BloodGlucoseEvent is appended to EventCollection. Records are taken off the front of a
 * working list, and each one advances it by its own reported size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogBloodGlucoseRecordRangeResponse : ResponseBase, IResponse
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

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        private string _StartRecordNumber;
        private string _EndRecordNumber;
        private string _BloodGlucoseUnits;

        /// <summary>
        /// Returns the header length in front of the first record, which is 2 + 2 + 1 bytes.
        /// </summary>
        public static int GetSize()
        {
            return (5);
        }

        public ReadLogBloodGlucoseRecordRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray());
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public ReadLogBloodGlucoseRecordRangeResponse(byte[] responseByteArray)
        {
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Appends to EventCollection without clearing it, so a second call on the same instance
        /// keeps the earlier records as well.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _StartRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, (ushort)Offset._StartRecordNumber));
                _EndRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, (ushort)Offset._EndRecordNumber));
                _BloodGlucoseUnits = Convert.ToString(responseByteArray[(ushort)Offset._BloodGlucoseUnits]);

                // Works on a copy, so the caller's array stays intact while the header and records
                // are removed from the front of this list.
                List<byte> message = responseByteArray.ToList();
                message.RemoveRange(0, (int)Offset._GlucoseDataCollection);

                // Start 10 and end 12 give 3 records. If the end is below the start, the count is
                // zero or negative and the loop adds nothing.
                int noOfRecords = Convert.ToUInt16(_EndRecordNumber) - Convert.ToUInt16(_StartRecordNumber) + 1;

                for (uint i = 0; i < noOfRecords; ++i)
                {
                    // The false flag is passed through to BloodGlucoseEvent, which reads its
                    // record from the current head of the list.
                    BloodGlucoseEvent tempEvent = new BloodGlucoseEvent(message, false);
                    _eventCollection.Add(tempEvent);
                    // Moves past exactly the bytes this record reports, so the next record starts
                    // immediately after it. A payload that runs out makes the read or RemoveRange
                    // throw.
                    message.RemoveRange(0, (int)tempEvent.GetSize());
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        private static class Offset
        {
            public const ushort _StartRecordNumber = 0;
            public const ushort _EndRecordNumber = 2;
            public const ushort _BloodGlucoseUnits = 4;
            public const ushort _GlucoseDataCollection = 5;
        }

        private static class Size
        {
            public const ushort _StartRecordNumber = 2;
            public const ushort _EndRecordNumber = 2;
            public const ushort _BloodGlucoseUnits = 1;
        }
    }
}
