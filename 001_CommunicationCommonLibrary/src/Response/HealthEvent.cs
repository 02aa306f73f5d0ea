/*
 * Decodes a health patient event. PatientEvent parses the shared seven-byte header, and this class
 * reads the payload after it: a type field, a severity field and a text length byte. Type and
 * severity are mapped to text through CommonPatientEvent lookups and stored in public fields.
 * GetEventDetails, GetCSVLine and the ClinicalSymptoms overrides read those fields.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class HealthEvent : PatientEvent, ILogEvent
    {
        #region "Offset"

        /// <summary>
        /// Positions within the payload, counted after the seven header bytes.
        /// </summary>
        static class Offset
        {
            public static readonly ushort HealthEventType = 0;
            public static readonly ushort HealthEventSeverity = 2;
            public static readonly ushort HealthEventTextLength = 4;
            public static readonly ushort HealthEventText = 5;
        }
        #endregion "Offset"

        #region "Size"

        static class Size
        {
            public static readonly ushort HealthEventType = 2;
            public static readonly ushort HealthEventSeverity = 2;
            public static readonly ushort HealthEventTextLength = 1;
        }
        #endregion "Size"

        /// <summary>
        /// 7 header bytes plus 2 + 2 + 1 gives 12.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() + Size.HealthEventType + Size.HealthEventSeverity + Size.HealthEventTextLength);
        }

        public override string GetEventType()
        {
            return "HEALTH";
        }

        public override string GetEventTypeHeader()
        {
            string eventCSV = "HEALTH,MM/DD/YYYY,HH:MM:SS,Type,Severity,Notes,Record#" 
                + "\r\n";
            return eventCSV;
        }

        public override string GetEventDetails()
        {
            string eventDetails = string.Empty;

            try
            {
                eventDetails = "Type - " + HealthEventType +
                    " , Severity - " + HealthEventSeverity
                    + " , Text - " + HealthEventText;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return eventDetails;
        }
        #region ClinicalSymptoms
        public override string GetEventSubType()
        {
            return HealthEventType; 
        }
        /// <summary>
        /// The severity text serves as the quantity value in clinical symptom listings.
        /// </summary>
        public override string GetEventSubTypeQty()
        {
            return HealthEventSeverity;
        }
        #endregion
        /// <summary>
        /// False prepends the header. The columns follow the header order: Type, Severity, Notes,
        /// Record#. Errors are logged and the partial string is returned.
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

                csv += "HEALTH,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                csv += HealthEventType + ",";
                csv += HealthEventSeverity + ",";
                csv += HealthEventText + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }
        public string HealthEventType = string.Empty; 
        public string HealthEventSeverity = string.Empty; 
        public string HealthEventTextLength = string.Empty; 
        public string HealthEventText = string.Empty;

        /// <summary>
        /// Needs at least 12 bytes; a shorter list throws while reading the payload, and the
        /// exception is logged and rethrown.
        /// </summary>
        public HealthEvent(List<byte> eventBytes, 
            bool needReverseRecordNo = false) : base(eventBytes,needReverseRecordNo)
        {
            try
            {
                // base.GetSize() is a non-virtual call that returns 7, so the list is rebased to
                // start at the payload. GetSize() here would return 12.
                eventBytes = new List<byte>(eventBytes.GetRange((int)base.GetSize(),
                   eventBytes.Count - base.GetSize()));
                // Only the first byte of the two-byte type field is read, converted to decimal
                // text and mapped by GetHealthEventType. Severity is read the same way from
                // payload byte 2.
                HealthEventType = CommonPatientEvent.GetHealthEventType(Convert.ToString(eventBytes.ToArray()[0]));
                HealthEventSeverity = CommonPatientEvent.GetHealthEventSeverity(Convert.ToString(eventBytes.ToArray()[2]));
                HealthEventTextLength = Convert.ToString(eventBytes.ToArray()[4]);
                HealthEventText = string.Empty; 
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }
    }
}
