/*
 * Represents a patient event whose type was not recognised. PatientEvent decodes the common
 * header, and this class keeps the first five payload bytes as formatted text so they can still be
 * shown in a CSV row. It supplies no header line and writes N/A in the type column.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class InvalidPatientEvent : PatientEvent, ILogEvent
    {
        #region "Size"
        static class Size
        {
            public static readonly ushort InvalidType = 2;
            public static readonly ushort InvalidEvent = 2;
            public static readonly ushort InvalidEventTextLength = 1;
        }
        #endregion "Size"
        public string InvalidItem = string.Empty;
        public string InvalidType = string.Empty;
        public string InvalidEventTextLength = string.Empty;
        public string InvalidEventText = string.Empty;

        /// <summary>
        /// Calls the base without needReverseRecordNo, so here the record number is always read in
        /// machine order. At least 12 bytes are needed; fewer make GetRange throw, and the
        /// exception is logged and rethrown.
        /// </summary>
        public InvalidPatientEvent(List<byte> eventBytes)
            : base(eventBytes)
        {
            try
            {
                eventBytes = new List<byte>(eventBytes.GetRange((int)base.GetSize(),
                  eventBytes.Count - base.GetSize()));
                InvalidItem = "Invalid Event";
                // Five bytes, matching the 2 + 2 + 1 widths in Size, formatted with a space
                // separator by Helper.FormatBytesToString.
                InvalidType = Helper.FormatBytesToString(eventBytes.GetRange(0, 5).ToArray(),' ');
                InvalidEventTextLength = string.Empty;
                InvalidEventText = string.Empty;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        #region overridden members
        public override string GetEventType()
        {
            return "NA";
        }

        public override string GetEventTypeHeader()
        {
            string eventCSV = string.Empty;
            return eventCSV;
        }

        /// <summary>
        /// headerStatus is ignored and no header is added, since GetEventTypeHeader is empty. The
        /// first column is "N/A", while GetEventType returns "NA".
        /// </summary>
        public override string GetCSVLine(bool headerStatus)
        {
            string csv = string.Empty;

            try
            {
                csv += "N/A,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                csv += InvalidItem + ",";
                csv += InvalidType + ",";
                csv += InvalidEventText + "," + GetRecordNumber();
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
            return (ushort)(base.GetSize() + Size.InvalidType + Size.InvalidEvent + Size.InvalidEventTextLength);
        }
        #endregion


        #region ClinicalSymptoms
        public override string GetEventSubType()
        {
            return InvalidType;
        }
        public override string GetEventSubTypeQty()
        {
            return InvalidItem;
        }
        #endregion
    }
}
