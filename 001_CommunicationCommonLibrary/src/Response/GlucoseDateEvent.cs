/*
 * Decodes a 6-byte record holding one date and two record numbers, exposed through GetDateEvent,
 * FirstRecordNo and LastRecordNo. It implements ILogEvent but produces no CSV output, type, header
 * or details: those members all return empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class GlucoseDateEvent:ILogEvent
    {
        private static class Size
        {
            public const UInt16 dateofReading = 2;
            public const UInt16 firstRecordNo = 2;
            public const UInt16 lastRecordNo = 2;
        }

        /// <summary>
        /// Three 2-byte fields sit back to back, so a record spans bytes 0 to 5, matching the 6
        /// from GetSize.
        /// </summary>
        private static class Offset
        {
            public const UInt16 dateofReading = 0;
            public const UInt16 firstRecordNo = 2;
            public const UInt16 lastRecordNo = 4;
        }
        
        private String dateofReading= String.Empty ;
        private String firstRecordNo = String.Empty;
        private String lastRecordNo = String.Empty;

        /// <summary>
        /// Needs at least 6 bytes; shorter input throws, and the exception is logged and rethrown.
        /// Values are read in host byte order and kept as decimal text.
        /// </summary>
        public GlucoseDateEvent(List<Byte> eventBytes)
        {
            try
            {
                dateofReading = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.dateofReading), false);
                firstRecordNo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.firstRecordNo));
                lastRecordNo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.lastRecordNo)); 
            }
            catch(Exception ee)
            {
                CommunicationCommonLibrary.Util.CommLibraryLogger.ErrorDump(ee, "");
                throw;
            }

        }

        public String GetDateEvent()
        {
            return (dateofReading);
        }
        /// <summary>
        /// Unlike the date, the two record numbers can be overwritten after decoding through these
        /// setters.
        /// </summary>
        public string FirstRecordNo
        {
            get { return firstRecordNo; }
            set { firstRecordNo = value; }
        }
        public string LastRecordNo
        {
            get { return lastRecordNo; }
            set { lastRecordNo = value; }
        }
        public String GetRecordNumber()
        {
            return (String.Empty);
        }
        public string GetTimeEvent()
        {
            return (String.Empty);
        }
        public virtual string GetEventType()
        {
            return (String.Empty);
        }
        public virtual string GetEventTypeHeader()
        {
            string csvLine = string.Empty;
            return (csvLine);
        }
        public virtual string GetEventDetails()
        {
            return (String.Empty);
        }

        /// <summary>
        /// Returns an empty string whatever headerStatus is, so this record adds nothing to an
        /// export.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            return (String.Empty);
        }
        /// <summary>
        /// Keep this at 6, the sum of the three widths in Size, if the layout changes.
        /// </summary>
        public virtual UInt16 GetSize()
        {

             return (6);
        }
    }
}
