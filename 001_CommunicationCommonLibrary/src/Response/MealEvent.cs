/*
 * Decodes a meal patient event. PatientEvent parses the shared seven-byte header, and this class
 * reads the payload after it: a two-byte meal type code, a two-byte carbohydrate amount in grams
 * and a text length byte. The type is mapped to text by CommonPatientEvent.GetMealType. The public
 * string fields feed GetEventDetails, GetCSVLine and the ClinicalSymptoms overrides.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MealEvent : PatientEvent, ILogEvent
    {
        #region "Offset"
        /// <summary>
        /// Positions within the payload, counted after the seven header bytes.
        /// </summary>
        static class Offset
        {
            public static readonly ushort MealType = 0;
            public static readonly ushort Carbohydrates = 2;
            public static readonly ushort MealEventTextLength = 4;
            public static readonly ushort MealEventText = 5;
        }
        #endregion "Offset"

        #region "Size"
        static class Size
        {
            public static readonly ushort MealType = 2;
            public static readonly ushort Carbohydrates = 2;
            public static readonly ushort MealEventTextLength = 1;
        }
        #endregion "Size"

        public string Carbohydrates = string.Empty;
        public string MealType = string.Empty;
        public string MealEventTextLength = string.Empty;
        public string MealEventText = string.Empty;

        /// <summary>
        /// Needs at least 12 bytes; a shorter list throws while reading the payload, and the
        /// exception is logged and rethrown.
        /// </summary>
        public MealEvent(List<byte> eventBytes, 
            bool needReverseRecordNo = false)
            : base(eventBytes,needReverseRecordNo)
        {
            try
            {
                // base.GetSize() is non-virtual and returns 7, so the rebased list starts at the
                // payload. The overridden GetSize() would return 12.
                eventBytes = new List<byte>(eventBytes.GetRange((int)base.GetSize(),
                   eventBytes.Count - base.GetSize()));
                 Carbohydrates = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 2));
                 MealType = CommonPatientEvent.GetMealType(BitConverter.ToUInt16(eventBytes.ToArray(), 0));
                 MealEventTextLength = Convert.ToString(eventBytes.ToArray()[4]);
                MealEventText = string.Empty;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        /// <summary>
        /// 7 header bytes plus 2 + 2 + 1 gives 12.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() + Size.MealType + Size.Carbohydrates + Size.MealEventTextLength);
        }

        public override string GetEventType()
        {
            return "MEAL";
        }

        public override string GetEventTypeHeader()
        {
            string eventCSV = "MEAL,MM/DD/YYYY,HH:MM:SS,Carbohydrates (g),Type,Notes,Record#" 
                + "\r\n";
            return eventCSV;
        }

        public override string GetEventDetails()
        {
            string eventDetails = string.Empty;

            try
            {
                eventDetails = "Carbohydrates (g)  - " + Carbohydrates +
                    " , Meal Type - " + MealType
                    + " , Text - " + MealEventText;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return eventDetails;
        }

        /// <summary>
        /// False prepends the header. Carbohydrates comes before Type to match the header column
        /// order. Errors are logged and the partial string is returned.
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

                csv += "MEAL,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                csv += Carbohydrates + ",";
                csv += MealType + ",";
                csv += MealEventText + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }
        #region ClinicalSymptoms
        public override string GetEventSubType()
        {
            return MealType;
        }
        /// <summary>
        /// Appends the unit, so 45 gives "45 grams".
        /// </summary>
        public override string GetEventSubTypeQty()
        {
            return Carbohydrates+" grams";
        }
        #endregion
    }
}
