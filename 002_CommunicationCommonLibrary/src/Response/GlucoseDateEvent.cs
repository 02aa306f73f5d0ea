/*
 * Decodes a six-byte record that holds a reading date and the first and last record numbers
 * belonging to it. Offset and Size are compile-time constants that place the fields at bytes 0, 2
 * and 4, and each field is read as a 16-bit value in the machine's byte order. Most other
 * ILogEvent members return empty text. GetCSVLine returns nothing, so this event adds no row to a
 * CSV export.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Logging Glucose Date of Readings Event
    /// </summary>
    public class GlucoseDateEvent : ILogEvent
    {
        private string dateofReading = string.Empty;
        public string GetDateEvent()
        { return dateofReading; }

        private string firstRecordNo = string.Empty;
        public string FirstRecordNo
        {
            get { return firstRecordNo; }
            set { firstRecordNo = value; }
        }

        private string lastRecordNo = string.Empty;
        public string LastRecordNo
        {
            get { return lastRecordNo; }
            set { lastRecordNo = value; }
        }
        public int firmware_version = 0;

        private static class Offset
        {
            public const ushort dateofReading = 0;
            public const ushort firstRecordNo = dateofReading + Size.dateofReading;
            public const ushort lastRecordNo = firstRecordNo + Size.firstRecordNo;
        }

        /// <summary>
        /// Size (in bytes) of each portion of the event data
        /// </summary>
        private static class Size
        {
            public const ushort dateofReading = 2;
            public const ushort firstRecordNo = 2;
            public const ushort lastRecordNo = 2;
        }

        public GlucoseDateEvent(List<byte> eventBytes)
        {
            try
            {
                                
                // There is no null check here. A null list, or one shorter than six bytes, throws,
                // and the exception is logged and rethrown.
                dateofReading = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.dateofReading), false);
                firstRecordNo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.firstRecordNo));
                lastRecordNo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.lastRecordNo));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }
        public string GetRecordNumber()
        {
            return string.Empty;
        }

        public string GetTimeEvent()
        {
            return string.Empty;
        }

        public string GetGlobalCounter()
        {
            // A fixed marker string, unlike the empty counter that the other event types here
            // return.
            return "_GlobalCounter";
        }



        public virtual string GetEventType()
        {
            return string.Empty;
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string csvLine = string.Empty;
            return csvLine;
        }

        public virtual string GetEventDetails()
        {
            return string.Empty;
        }

        public string GetCSVLine(bool headerStatus)
        {
            // Returns empty whatever headerStatus is, so neither a header nor a row is written.
            return string.Empty;
        }

        public virtual ushort GetSize()
        {
            // 2 + 2 + 2 = 6 bytes.
            return Size.dateofReading + 
                   Size.firstRecordNo +
                   Size.lastRecordNo;
        }
    }
}
