/*
 * Parses a reply listing the dates for which sensor glucose values are stored. The payload starts
 * with a 16-bit count, followed by that many GlucoseDateEvent records back to back. Each record is
 * built from the head of the byte list, and its GetSize tells how many bytes to drop before the
 * next one is read. Any failure is logged through CommLibraryLogger and rethrown with its original
 * stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogSensorGluValuesStoredDatesResponse : ResponseBase, IResponse
    {
        static class Offset
        {
            public const ushort _TotalNumberRecordsRequested = 0;
            public const ushort _EventCollection = 2;
        }

        static class Size
        {
            public const ushort _TotalNumberRecordsRequested = 2;
        }

        /// <summary>
        /// Count taken from the first two payload bytes. It alone decides how many records are
        /// read, so bytes beyond that many records are ignored.
        /// </summary>
        private UInt16 totalNumberofDatesStored = 0;

        public List<GlucoseDateEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        private List<GlucoseDateEvent> _eventCollection = new List<GlucoseDateEvent>();

        public ReadLogSensorGluValuesStoredDatesResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                totalNumberofDatesStored = BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset._TotalNumberRecordsRequested);

                var events = responseMessageBytes;

                // Remove the bytes up to eventcollection
                events.RemoveRange(0, Offset._EventCollection);

                for (uint i = 0; i < totalNumberofDatesStored; i++)
                {
                    GlucoseDateEvent dateRecord = new GlucoseDateEvent(events);
                    _eventCollection.Add(dateRecord);
                    events.RemoveRange(0, (int)(dateRecord.GetSize()));
                }

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }

        }
    }
}
