/*
 * Represents a record whose event type is not recognised, kept so it still yields a CSV row and a
 * size. The constructor always passes false and 0 to the base, then turns the bytes after the
 * common prefix into a formatted byte string rather than decoding fields. GetSize adds the same
 * five bytes that are formatted, so the caller can skip past the record. No header text is
 * produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Response
{
    public class InvalidPatientEvent : PatientEvent, ILogEvent
    {
        public string InvalidItem = string.Empty;
        public string InvalidType = string.Empty;
        public string InvalidEventTextLength = string.Empty;
        public string InvalidEventText = string.Empty;
        /// <summary>
        /// The base constructor is always given false and 0, regardless of the record's own layout.
        /// </summary>
        public InvalidPatientEvent(List<byte> eventBytes)
            : base(eventBytes, false, 0)
        {
            try
            {
                if (eventBytes == null)
                    return;
                // Removes the prefix parsed by the base constructor; a list shorter than that
                // makes GetRange throw, which is logged and rethrown.
                eventBytes = new List<byte>(eventBytes.GetRange(base.GetSize(), eventBytes.Count - base.GetSize()));
                InvalidItem = "Invalid Event";
                // Formats the 2 + 2 + 1 = 5 bytes that follow the prefix, the same count GetSize
                // adds, through Helper.FormatBytesToString with a space separator. Fewer than five
                // remaining bytes makes GetRange throw.
                InvalidType = Helper.FormatBytesToString(eventBytes.GetRange(0, Size.InvalidType + Size.InvalidEvent + Size.InvalidEventTextLength).ToArray(), ' ');
                InvalidEventTextLength = string.Empty;
                InvalidEventText = string.Empty;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
                throw;
            }
        }

        public override string GetEventType()
        {
            return "NA";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public override string GetEventTypeHeader()
        {
            string header = string.Empty;
            return header;
        }

        /// <summary>
        /// headerStatus is ignored and no header is ever prepended, which matches the empty
        /// GetEventTypeHeader. The row starts with "N/A", not the "NA" that GetEventType returns.
        /// </summary>
        public override string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                csvLine += "N/A,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                    || firmware_full_version >= 60207)
                    csvLine = csvLine + GetGlobalCounter() + ",";
                csvLine = csvLine + InvalidItem + ",";
                csvLine = csvLine + InvalidType + ",";
                csvLine += InvalidEventText;
                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }

        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() +
                            Size.InvalidEvent +
                            Size.InvalidType +
                            Size.InvalidEventTextLength);
        }

        public override string GetEventSubType()
        {
            return InvalidType;
        }

        public override string GetEventSubTypeQty()
        {
            return InvalidItem;
        }

        /// <summary>
        /// There is no Offset table here; the bytes are only formatted and never decoded field by
        /// field.
        /// </summary>
        static class Size
        {
            public static readonly int InvalidType = 2;
            public static readonly int InvalidEvent = 2;
            public static readonly int InvalidEventTextLength = 1;
        }
    }
}
