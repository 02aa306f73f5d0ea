/*
 * Decodes an exercise record from a device event byte list and turns it into a details string, a
 * sub-type pair and a CSV row. The constructor lets PatientEvent parse the common prefix, cuts
 * that prefix off, and reads intensity, duration and note length at the positions in the nested
 * Offset table. GetSize adds the exercise payload to the base size, so a caller can step past this
 * record. The firmware version stored at construction decides whether a Global Counter column
 * appears, and GetEventTypeHeader and GetCSVLine must keep the same test so header and rows line
 * up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ExerciseEvent : PatientEvent, ILogEvent
    {
        
        /// <summary>
        /// The payload adds 2 + 2 + 1 = 5 bytes to the base record size; the note text bytes
        /// themselves are not counted here.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() +
                            Size.ExerciseDuration +
                            Size.IntensityLevel +
                            Size.ExerciseEventTextLength);

        }

        public override string GetEventType()
        {
            return "EXERCISE";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public override string GetEventTypeHeader()
        {
            string header = "";
            // True for 60205 and for every version from 60207 upward, so 60206 and the default 0
            // get the shorter header. GetCSVLine repeats this exact test, and changing one without
            // the other shifts every column after the time.
            if ( (firmware_full_version >= 70001 || firmware_full_version == 60205)
                || firmware_full_version >= 60207 )
                header = "EXERCISE,MM/DD/YYYY,HH:MM:SS,Global Counter,Duration (m),Intensity,Notes,Record#\r\n";
            else
                header = "EXERCISE,MM/DD/YYYY,HH:MM:SS,Duration (m),Intensity,Notes,Record#\r\n";
            return header;
        }

        public override string GetEventDetails()
        {
            string details = string.Empty;
            try
            {
                details = "Duration (m) - " + ExerciseDuration +
                    " , Intensity Level - " + IntensityLevel +
                    " , Text - " + ExerciseEventText;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return details;
        }
        public override string GetEventSubType()
        {
            return IntensityLevel;
        }

        public override string GetEventSubTypeQty()
        {
            return ExerciseDuration + " m";
        }

        /// <summary>
        /// A false headerStatus means no header has been written yet, so the header, which ends in
        /// CRLF, is put first and the data row follows on its own line. Any exception is logged and
        /// the partly built line is returned.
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
                csvLine += "EXERCISE,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                if ((firmware_full_version >= 70001 || firmware_full_version == 60205)
                    || firmware_full_version >= 60207)
                    csvLine = csvLine + GetGlobalCounter() + ",";
                // Duration and intensity are emitted in the same order as the header's "Duration
                // (m),Intensity" columns, even though intensity sits first in the byte layout.
                csvLine = csvLine + ExerciseDuration + ",";
                csvLine = csvLine + IntensityLevel + ",";
                csvLine += ExerciseEventText;
                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }

        public string IntensityLevel = string.Empty;
        public string ExerciseDuration = string.Empty;
        public string ExerciseEventTextLength = string.Empty;
        public string ExerciseEventText = string.Empty;

        public ExerciseEvent(List<byte> eventBytes, bool needReverseRecordNo = false, int fwFullVersion = 0)
            : base(eventBytes, needReverseRecordNo, fwFullVersion)
        {
            try
            {
                if ( eventBytes == null )
                    return;
                firmware_full_version = fwFullVersion;
                // Removes the prefix already parsed by the base constructor so the Offset values
                // count from zero. A list shorter than the base size makes GetRange throw, which
                // is logged and rethrown.
                eventBytes = new List<byte>(eventBytes.GetRange(base.GetSize(), eventBytes.Count - base.GetSize()));
                ExerciseDuration = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.ExerciseDuration));
                // The two bytes at offset 0 are read as a ushort in machine byte order and passed
                // as decimal text to CommonPatientEvent.GetIntensityLevel, whose result is kept as
                // the label.
                IntensityLevel = CommonPatientEvent.GetIntensityLevel(Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.IntensityLevel)));
                // Kept as the decimal text of one byte, so 0x0C becomes "12".
                ExerciseEventTextLength = Convert.ToString(eventBytes.ToArray()[Offset.ExerciseEventTextLength]);
                ExerciseEventText = string.Empty;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
                throw;
            }
        }

        static class Size
        {
            public static readonly int IntensityLevel = 2;
            public static readonly int ExerciseDuration = 2;
            public static readonly int ExerciseEventTextLength = 1;
        }

        static class Offset
        {
            public static readonly int IntensityLevel = 0;
            /// <summary>
            /// Each offset is the previous offset plus its size: intensity 0, duration 2, text
            /// length 4, text 5.
            /// </summary>
            public static readonly int ExerciseDuration = Size.IntensityLevel + IntensityLevel;
            public static readonly int ExerciseEventTextLength = Size.ExerciseDuration + ExerciseDuration;
            public static readonly int ExerciseEventText = Size.ExerciseEventTextLength + ExerciseEventTextLength;
        }
    }
}
