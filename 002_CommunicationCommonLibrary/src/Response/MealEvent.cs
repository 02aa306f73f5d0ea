/*
 * Decodes a meal record from a device event byte list and provides a details string, a
 * type/quantity pair and a CSV row. The base class parses the common prefix; the constructor
 * slices it off and reads the meal type and carbohydrate amount at the offsets in the nested
 * Offset table. GetSize tells the caller how far to advance, counting the base bytes plus the meal
 * payload. The firmware version stored here decides whether a Global Counter column is written,
 * and the header and row builders use the same test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MealEvent : PatientEvent, ILogEvent
    {
        /// <summary>
        /// Decimal text of the raw ushort, shown as grams in the CSV header and in
        /// GetEventSubTypeQty.
        /// </summary>
        public string Carbohydrates = string.Empty;
        public string MealType = string.Empty;
        public string MealEventTextLength = string.Empty;
        public string MealEventText = string.Empty;

        public MealEvent(List<byte> eventBytes, bool needReverseRecordNo = false, int fwFullVersion = 0)
            : base(eventBytes, needReverseRecordNo, fwFullVersion)
        {
            try
            {
                if ( eventBytes == null )
                    return;
                firmware_full_version = fwFullVersion;
                // Removes the prefix the base constructor already parsed, so offsets count from
                // zero; a list shorter than the base size makes GetRange throw, which is logged
                // and rethrown.
                eventBytes = new List<byte>(eventBytes.GetRange(base.GetSize(), eventBytes.Count - base.GetSize()));
                // Carbohydrates come from offset 2, after the two-byte meal type, even though the
                // field is declared first.
                Carbohydrates = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.Carbohydrates));
                // The ushort at offset 0 is handed as a number to CommonPatientEvent.GetMealType,
                // and the returned label is kept.
                MealType = CommonPatientEvent.GetMealType(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.MealType));
                // One byte kept as decimal text, so 0x0A becomes "10".
                MealEventTextLength = Convert.ToString(eventBytes.ToArray()[Offset.MealEventTextLength]);
                MealEventText = string.Empty;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
                throw;
            }
        }

        /// <summary>
        /// Base size plus 2 + 2 + 1 = 5 payload bytes.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() +
                            Size.Carbohydrates +
                            Size.MealType +
                            Size.MealEventTextLength);
        }

        public override string GetEventType()
        {
            return "MEAL";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public override string GetEventTypeHeader()
        {
            string header = "";
            // Selects the Global Counter layout for 60205 and for anything from 60207 up, so 60206
            // and 0 use the shorter header. GetCSVLine uses the identical condition.
            if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                || firmware_full_version >= 60207)
                header = "MEAL,MM/DD/YYYY,HH:MM:SS,Global Counter,Carbohydrates (g),Type,Notes,Record#\r\n";
            else
                header = "MEAL,MM/DD/YYYY,HH:MM:SS,Carbohydrates (g),Type,Notes,Record#\r\n";
            return header;
        }

        public override string GetEventDetails()
        {
            string details = string.Empty;
            try
            {
                details = "Carbohydrates (g)  - " + Carbohydrates +
                    " , Meal Type - " + MealType +
                    " , Text - " + MealEventText;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return details;
        }

        /// <summary>
        /// Passing false means the header has not been written yet, so it comes first with its
        /// CRLF. On an exception the error is logged and the partial line is returned.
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
                csvLine += "MEAL,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                    || firmware_full_version >= 60207)
                    csvLine = csvLine + GetGlobalCounter() + ",";
                // Carbohydrates come before type here, as in the header, which is the reverse of
                // their byte order.
                csvLine = csvLine + Carbohydrates + ",";
                csvLine = csvLine + MealType + ",";
                csvLine += MealEventText ;
                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }

        public override string GetEventSubType()
        {
            return MealType;
        }

        public override string GetEventSubTypeQty()
        {
            // For a raw value of 45 this returns "45 grams".
            return Carbohydrates + " grams";
        }

        static class Size
        {
            public static readonly int MealType = 2;
            public static readonly int Carbohydrates = 2;
            public static readonly int MealEventTextLength = 1;
        }

        static class Offset
        {
            public static readonly int MealType = 0;
            /// <summary>
            /// Offsets follow the sizes: type 0, carbohydrates 2, text length 4, text 5.
            /// </summary>
            public static readonly int Carbohydrates = Size.MealType + MealType;
            public static readonly int MealEventTextLength = Size.Carbohydrates + Carbohydrates;
            public static readonly int MealEventText = Size.MealEventTextLength + MealEventTextLength;
        }
    }
}
