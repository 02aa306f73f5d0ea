/*
 * Decodes an exercise patient event. PatientEvent parses the shared seven-byte header, and this
 * class reads the payload that follows: an intensity code, a duration in minutes and a text length
 * byte. The results are kept in public string fields, which GetEventDetails, GetCSVLine and the
 * ClinicalSymptoms overrides combine into text.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class ExerciseEvent : PatientEvent, ILogEvent
    {
        #region "Offset"
        /// <summary>
        /// Offsets are relative to the payload, after the seven header bytes; the constructor
        /// rebases the byte list so these positions apply.
        /// </summary>
        static class Offset
        {
            public static readonly ushort IntensityLevel = 0;
            public static readonly ushort ExerciseDuration = 2;
            public static readonly ushort ExerciseEventTextLength = 4;
            public static readonly ushort ExerciseEventText = 5;
        }
        #endregion "Offset"

        #region "Size"
        static class Size
        {
            public static readonly ushort IntensityLevel = 2;
            public static readonly ushort ExerciseDuration = 2;
            public static readonly ushort ExerciseEventTextLength = 1;
        }
        #endregion "Size"

        /// <summary>
        /// 7 from PatientEvent plus 2 + 2 + 1 gives 12.
        /// </summary>
        public override ushort GetSize()
        {
            return (ushort)(base.GetSize() + Size.IntensityLevel + Size.ExerciseDuration + Size.ExerciseEventTextLength);
        }

        public override string GetEventType()
        {
            return "EXERCISE";
        }

        public override string GetEventTypeHeader()
        {
            string eventCSV = "EXERCISE,MM/DD/YYYY,HH:MM:SS,Duration (m),Intensity,Notes,Record#" 
                + "\r\n";
            return eventCSV;
        }

        public override string GetEventDetails()
        {
            string eventDetails = string.Empty;

            try
            {
                eventDetails = "Duration (m) - " + ExerciseDuration +
                    " , Intensity Level - " + IntensityLevel
                    + " , Text - " + ExerciseEventText;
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
            return IntensityLevel;
        }
        /// <summary>
        /// Appends the unit, so a duration of 30 gives "30 m".
        /// </summary>
        public override string GetEventSubTypeQty()
        {
            return ExerciseDuration+" m";
        }
        #endregion
        /// <summary>
        /// False prepends the header. The columns follow the header order: Duration, Intensity,
        /// Notes, Record#.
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

                csv += "EXERCISE,";
                csv += GetDateEvent() + ",";
                csv += GetTimeEvent() + ",";
                csv += ExerciseDuration + ",";
                csv += IntensityLevel + ",";
                csv += ExerciseEventText + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }
        public string IntensityLevel = string.Empty; 
        public string ExerciseDuration = string.Empty; 
        public string ExerciseEventTextLength = string.Empty; 
        public string ExerciseEventText = string.Empty;

        /// <summary>
        /// The base constructor runs first and fills the record number, date, time and event type.
        /// </summary>
        public ExerciseEvent(List<byte> eventBytes, 
            bool needReverseRecordNo = false) : base(eventBytes,needReverseRecordNo)
        {
            // A payload shorter than five bytes throws here; the exception is logged and rethrown.
            try
            {
                // base.GetSize() is a non-virtual call that returns the header size 7; calling
                // GetSize() would return 12 and skip the payload. For a 12-byte record, the new
                // list holds bytes 7 to 11.
                eventBytes = new List<byte>(eventBytes.GetRange((int)base.GetSize(),
                   eventBytes.Count - base.GetSize()));
                ExerciseDuration = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(),2));
                // The two-byte intensity code is turned into decimal text before
                // CommonPatientEvent.GetIntensityLevel maps it to a level.
                IntensityLevel = CommonPatientEvent.GetIntensityLevel(Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(),0)));
                ExerciseEventTextLength = Convert.ToString(eventBytes.ToArray()[4]);
                ExerciseEventText = string.Empty; 
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }
    }
}
