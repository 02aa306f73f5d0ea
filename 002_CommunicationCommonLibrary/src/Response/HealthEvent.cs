/*
 * Decodes a health record from a device event byte list and presents it as a details string, a
 * type/severity pair and a CSV row. The base constructor handles the common prefix; this
 * constructor drops those bytes and maps the remaining type and severity codes through
 * CommonPatientEvent lookups. GetSize gives the base size plus the health payload so callers can
 * find the next record. The stored firmware version selects between two CSV layouts, and the
 * header and row builders apply the same version test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class HealthEvent : PatientEvent, ILogEvent
    {
        /// <summary>
        /// Base size plus 2 + 2 + 1 = 5 payload bytes; note text bytes are outside this count.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() +
                            Size.HealthEventType +
                            Size.HealthEventSeverity +
                            Size.HealthEventTextLength);

        }

        public override string GetEventType()
        {
            return "HEALTH";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public override string GetEventTypeHeader()
        {
            string header = "";
            // Example: version 60205 or 70100 takes the Global Counter layout, 60206 does not. The
            // same condition appears in GetCSVLine and both must change together.
            if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                || firmware_full_version >= 60207)
                header = "HEALTH,MM/DD/YYYY,HH:MM:SS,Global Counter,Type,Severity,Notes,Record#\r\n";
            else
                header = "HEALTH,MM/DD/YYYY,HH:MM:SS,Type,Severity,Notes,Record#\r\n";
            return header;
        }

        public override string GetEventDetails()
        {
            string details = string.Empty;
            try
            {
                details = "Type - " + HealthEventType +
                    " , Severity - " + HealthEventSeverity +
                    " , Text - " + HealthEventText;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return details;
        }
        public override string GetEventSubType()
        {
            return HealthEventType;
        }

        public override string GetEventSubTypeQty()
        {
            return HealthEventSeverity;
        }

        /// <summary>
        /// The header is added only when headerStatus is false, i.e. when the caller has not yet
        /// written one; its trailing CRLF separates it from the data row. On an exception the error
        /// is logged and the text built so far is returned.
        /// </summary>
        public override string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                if (headerStatus == false)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }
                csvLine += "HEALTH,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                    || firmware_full_version >= 60207)
                    csvLine = csvLine + GetGlobalCounter() + ",";
                // Type and severity hold the labels returned by the lookups, not the raw codes.
                csvLine = csvLine + HealthEventType + ",";
                csvLine = csvLine + HealthEventSeverity + ",";
                csvLine += HealthEventText ;
                csvLine = csvLine + "," + GetRecordNumber();

            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }
        public string HealthEventType = string.Empty;
        public string HealthEventSeverity = string.Empty;
        public string HealthEventTextLength = string.Empty;
        public string HealthEventText = string.Empty;

        public HealthEvent(List<byte> eventBytes, bool needReverseRecordNo = false, int fwFullVersion = 0)
            : base(eventBytes, needReverseRecordNo, fwFullVersion)
        {
            try
            {
                if ( eventBytes == null )
                    return;
                firmware_full_version = fwFullVersion;
                // Strips the common prefix so Offset positions start at zero; if the list is
                // shorter than the base size, GetRange throws and the exception is logged and
                // rethrown.
                eventBytes = new List<byte>(eventBytes.GetRange(base.GetSize(), eventBytes.Count - base.GetSize()));
                // Only the byte at offset 0 is converted, so although Size reserves two bytes the
                // lookup receives a value from 0 to 255 as decimal text; severity likewise uses
                // the single byte at offset 2.
                HealthEventType = CommonPatientEvent.GetHealthEventType(Convert.ToString(eventBytes.ToArray()[Offset.HealthEventType]));
                HealthEventSeverity = CommonPatientEvent.GetHealthEventSeverity(Convert.ToString(eventBytes.ToArray()[Offset.HealthEventSeverity]));
                // Stored as decimal text of one byte, e.g. 0x05 becomes "5".
                HealthEventTextLength = Convert.ToString(eventBytes.ToArray()[Offset.HealthEventTextLength]);
                HealthEventText = string.Empty;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
                throw;
            }
        }

        static class Size
        {
            public static readonly int HealthEventType = 2;
            public static readonly int HealthEventSeverity = 2;
            public static readonly int HealthEventTextLength = 1;
        }

        static class Offset
        {
            public static readonly int HealthEventType = 0;
            /// <summary>
            /// Offsets follow from the sizes: type 0, severity 2, text length 4, text 5.
            /// </summary>
            public static readonly int HealthEventSeverity = Size.HealthEventType + HealthEventType;
            public static readonly int HealthEventTextLength = Size.HealthEventSeverity + HealthEventSeverity;
            public static readonly int HealthEventText = Size.HealthEventTextLength + HealthEventTextLength;
        }
    }
}
