/*
 * Base class for patient log events. It decodes the seven-byte header that patient records share:
 * record number, sensor date, sensor time and a one-byte event type. It also supplies virtual
 * members that subclasses override to name the event, build its header and CSV row, report its
 * size and give clinical symptom values. Subclass constructors let this constructor parse the
 * header, then drop the first base.GetSize() bytes and parse their own payload from position 0.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class PatientEvent : ILogEvent
    {
        #region "Offset"
        /// <summary>
        /// _patientEvent at 7 marks where subclass payload begins, equal to GetSize().
        /// </summary>
        static class Offset
        {
            public static readonly ushort _RecordNo = 0;
            public static readonly ushort _DateEvent = 2;
            public static readonly ushort _TimeEvent = 4;
            public static readonly ushort _EventType = 6;
            public static readonly ushort _patientEvent = 7;
        }
        #endregion "Offset"

        #region "Size"
        static class Size
        {
            public static readonly ushort _RecordNo = 2;
            public static readonly ushort _DateEvent = 2;
            public static readonly ushort _TimeEvent = 2;
            public static readonly ushort _EventType = 1;
        }
        #endregion "Size"

        private EventType _EventType;
        public EventType EventType
        {
            get { return _EventType; }
            set { _EventType = value; }
        }
     
        public String RecordNo
        {
            get { return _RecordNo; }
            set { _RecordNo = value; }
        }

        private string _RecordNo = String.Empty;
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;

        /// <summary>
        /// Unlike the subclasses, a failure here is logged but not rethrown. The object keeps empty
        /// strings for the record number, date and time, and the subclass constructor still runs.
        /// </summary>
        public PatientEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                List<byte> arrRecordNo = eventBytes.GetRange(0, 2);
                // Only the record number is reversed when asked; date and time are always read in
                // machine byte order.
                if (needReverseRecordNo) arrRecordNo.Reverse();

                _RecordNo = Convert.ToString(BitConverter.ToUInt16(arrRecordNo.ToArray(), 0));
                // The cast does not check the value, so any byte becomes an EventType even when no
                // enum member matches it.
                _EventType = (EventType)eventBytes.ToArray()[6];
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), 2),false);
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 4),false);
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }
        }

        public string GetRecordNumber()
        {
            return _RecordNo;
        }

        public string GetDateEvent()
        {
            return _DateEvent;
        }

        public string GetTimeEvent()
        {
            return _TimeEvent;
        }

        public virtual string GetEventType()
        {
            //Overload this method in child class
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            //Overload this method in child class
            string eventCSV = string.Empty;
            return eventCSV;
        }

        public virtual string GetEventDetails()
        {
            //Overload this method in child class
            return string.Empty;
        }

        public virtual string GetCSVLine(bool headerStatus)
        {
            //Overload this method in child class
            return string.Empty;
        }

        /// <summary>
        /// Header size only; subclasses call base.GetSize() to locate their payload and add their
        /// own field widths to it.
        /// </summary>
        public virtual ushort GetSize()
        {
            return 7;
        }

        /// <summary>
        /// 7 header bytes plus the 2 + 2 + 1 payload of the fixed-size subclasses gives 12.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return 12;
        }
        #region ClinicalSymptoms
        /// <summary>
        /// Empty by default; subclasses return their type text, and the quantity override adds
        /// units where it has them.
        /// </summary>
        public virtual string GetEventSubType(){
            return string.Empty;
        }
        public virtual string GetEventSubTypeQty()
        {
            return string.Empty;
        }
        #endregion
    }
}
