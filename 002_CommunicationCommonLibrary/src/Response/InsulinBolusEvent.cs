/*
 * Decodes an insulin bolus record from a device event byte list and exposes it as a details
 * string, a type/amount pair and a CSV row. After the base class parses the common prefix, the
 * constructor slices it off and reads the insulin type code and unit count at the offsets in the
 * nested Offset table. GetSize reports the base size plus the bolus payload so the caller can
 * advance to the next record. Which CSV layout is used depends on the stored firmware version, and
 * the header and row builders test it identically.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class InsulinBolusEvent : PatientEvent, ILogEvent
    {
        public override string GetEventType()
        {
            return "INSULINBOLUS";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public override string GetEventTypeHeader()
        {
            string header = "";
            // Matches 60205 and any version from 60207 up; everything else, including the default
            // 0, omits the Global Counter column. GetCSVLine uses the same test, so the header and
            // the rows always agree.
            if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                || firmware_full_version >= 60207)
                header = "INSULINBOLUS,MM/DD/YYYY,HH:MM:SS,Global Counter,Type,Units,Notes,Record#\r\n";
            else
                header = "INSULINBOLUS,MM/DD/YYYY,HH:MM:SS,Type,Units,Notes,Record#\r\n";
            return header;
        }

        public override string GetEventSubType()
        {
            return InsulinType;
        }

        public override string GetEventSubTypeQty()
        {
            // The raw count is shown unscaled with a tenths label, so a stored value of 25 reads
            // "25 tenths of units of Insulin", which is 2.5 units.
            return NumberOfUnits + " tenths of units of Insulin";
        }

        public override string GetEventDetails()
        {
            string details = string.Empty;
            try
            {
                details = "Type - " + InsulinType +
                    " , Units - " + NumberOfUnits +
                    " , Text - " + InsulinBolusEventText;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return details;
        }

        /// <summary>
        /// With headerStatus false the CRLF-terminated header comes first, then the row. Any
        /// exception is logged and the partial line is returned instead of propagating.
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
                csvLine += "INSULINBOLUS,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                    || firmware_full_version >= 60207)
                    csvLine = csvLine + GetGlobalCounter() + ",";
                csvLine = csvLine + InsulinType + ",";
                // The raw count is written without division by ten, so the Units column carries
                // tenths of a unit.
                csvLine = csvLine + NumberOfUnits + ",";
                csvLine += InsulinBolusEventText ;
                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }
        public string InsulinType = string.Empty;
        public string NumberOfUnits = string.Empty;
        public string InsulinBolusEventTextLength = string.Empty;
        public string InsulinBolusEventText = string.Empty;
        public InsulinBolusEvent(List<byte> eventBytes, bool needReverseRecordNo = false, int fwVersion = 0)
            : base(eventBytes, needReverseRecordNo, fwVersion)
        {
            try
            {
                if ( eventBytes == null )
                    return;
                firmware_full_version = fwVersion;
                // Cuts off the prefix handled by the base constructor so offsets start at zero; a
                // list shorter than the base size makes GetRange throw.
                eventBytes = new List<byte>(eventBytes.GetRange(base.GetSize(), eventBytes.Count - base.GetSize()));
                // The ushort at offset 0, read in machine byte order, is passed as a number to
                // CommonPatientEvent.GetInsulinType, which supplies the label.
                InsulinType = CommonPatientEvent.GetInsulinType(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.InsulinType));
                NumberOfUnits = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.NumberOfUnits));
                InsulinBolusEventTextLength = Convert.ToString(eventBytes.ToArray()[Offset.InsulinBolusEventTextLength]);
                InsulinBolusEventText = string.Empty;
            }
            catch (Exception exc)
            {
                // Debug.WriteLine only produces output in builds with DEBUG defined; the logger
                // records the exception in every build before it is rethrown.
                Debug.WriteLine("InsulinBolusEvent exception: " + exc);
                CommunicationCommonLibrary.Util.CommLibraryLogger.ErrorDump(exc);
                throw;
            }
        }

        /// <summary>
        /// Base size plus 2 + 2 + 1 = 5 bytes.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() +
                            Size.InsulinType +
                            Size.NumberOfUnits +
                            Size.InsulinBolusEventTextLength);
        }

        static class Size
        {
            public static readonly int InsulinType = 2;
            public static readonly int NumberOfUnits = 2;
            public static readonly int InsulinBolusEventTextLength = 1;
        }

        static class Offset
        {
            public static readonly int InsulinType = 0;
            /// <summary>
            /// Offsets follow the sizes: type 0, units 2, text length 4, text 5.
            /// </summary>
            public static readonly int NumberOfUnits = Size.InsulinType + InsulinType;
            public static readonly int InsulinBolusEventTextLength = Size.NumberOfUnits + NumberOfUnits;
            public static readonly int InsulinBolusEventText =  Size.InsulinBolusEventTextLength + InsulinBolusEventTextLength;
        }
    }
}
