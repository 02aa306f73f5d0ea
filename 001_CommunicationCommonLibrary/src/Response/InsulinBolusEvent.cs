/*
 * Decodes an insulin bolus patient event. PatientEvent parses the shared seven-byte header, and
 * this class reads the payload that follows: a two-byte insulin type code, a two-byte unit count
 * in tenths and a text length byte. The type code is mapped to text by
 * CommonPatientEvent.GetInsulinType. The stored strings feed GetEventDetails, GetCSVLine and the
 * ClinicalSymptoms overrides.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class InsulinBolusEvent : PatientEvent, ILogEvent
    {
        #region "Offset"

        /// <summary>
        /// Positions within the payload, counted after the seven header bytes.
        /// </summary>
        static class Offset
        {
            public static readonly ushort InsulinType = 0;
            public static readonly ushort NumberOfUnits = 2;
            public static readonly ushort InsulinBolusEventTextLength = 4;
            public static readonly ushort InsulinBolusEventText = 5;
        }
        #endregion "Offset"

        #region "Size"

        static class Size
        {
            public static readonly ushort InsulinType = 2;
            public static readonly ushort NumberOfUnits = 2;
            public static readonly ushort InsulinBolusEventTextLength = 1;
        }
        #endregion "Size"

        public string InsulinType = string.Empty;
        public string NumberOfUnits = string.Empty;
        public string InsulinBolusEventTextLength = string.Empty;
        public string InsulinBolusEventText = string.Empty;

        public override string GetEventType()
        {
            return "INSULINBOLUS";
        }

        public override string GetEventTypeHeader()
        {
            string eventCSV = "INSULINBOLUS,MM/DD/YYYY,HH:MM:SS,Type,Units,Notes,Record#" 
                + "\r\n";
            return eventCSV;
        }
        #region "ClinicalSymptoms"
        public override string GetEventSubType()
        {
            return InsulinType;
        }
        /// <summary>
        /// NumberOfUnits is a raw count in tenths, so 25 means 2.5 units and yields "25 tenths of
        /// units of Insulin".
        /// </summary>
        public override string GetEventSubTypeQty()
        {
            return NumberOfUnits + " tenths of units of Insulin";
        }
        #endregion


        public override string GetEventDetails()
        {
            string eventDetails = string.Empty;

            try
            {
                eventDetails = "Type - " + InsulinType +
                    " , Units - " + NumberOfUnits
                    + " , Text - " + InsulinBolusEventText;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return eventDetails;
        }

        /// <summary>
        /// False prepends the header. The Units column receives the raw tenths count unchanged, so
        /// 25 is written for 2.5 units.
        /// </summary>
        public override string GetCSVLine(bool headerStatus)
        {
            string csv = string.Empty;

            try
            {
                if (!headerStatus)
                {
                    string header = GetEventTypeHeader();
                    csv = header;
                }

                csv += "INSULINBOLUS,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                csv += InsulinType + ",";
                csv += NumberOfUnits + ",";
                csv += InsulinBolusEventText + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }

        /// <summary>
        /// 7 header bytes plus 2 + 2 + 1 gives 12.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() + Size.InsulinType + Size.NumberOfUnits + Size.InsulinBolusEventTextLength);
        }

        /// <summary>
        /// Needs at least 12 bytes; shorter input throws in BitConverter or the index read, and the
        /// exception is logged and rethrown.
        /// </summary>
        public InsulinBolusEvent(List<byte> eventBytes, 
            bool needReverseRecordNo = false) : base(eventBytes,needReverseRecordNo)
        {
            try
            {
                // base.GetSize() is non-virtual and returns 7, so payload position 0 lines up with
                // record byte 7.
                eventBytes = new List<byte>(eventBytes.GetRange((int)base.GetSize(),
                   eventBytes.Count - base.GetSize()));
                InsulinType = CommonPatientEvent.GetInsulinType(BitConverter.ToUInt16(eventBytes.ToArray(), 0));
                NumberOfUnits = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(),2));
                InsulinBolusEventTextLength = Convert.ToString(eventBytes.ToArray()[4]);
                InsulinBolusEventText = string.Empty;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }
    }
}
