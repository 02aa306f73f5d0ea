/*
 * Decodes an eighteen-byte blood glucose meter record into display strings and writes it as a BGM
 * CSV row. The constructor parses every field once: the record number, entry and sample
 * timestamps, the glucose reading, a meter code, a calibration flag byte, and a three-byte link to
 * a sensor glucose record. It hands the meter code to MeterIdRetriever and the flags to
 * CommonBloodGlucose to get their text. Getters only return the stored strings. Because the record
 * holds two record numbers and two timestamps, the generic GetRecordNumber, GetDateEvent and
 * GetTimeEvent return fixed messages, and callers use the specific getters, as GetCSVLine does.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class BloodGlucoseEvent : ILogEvent
    {
        #region "Offset"
        /// <summary>
        /// Field positions: 0 record number, 2 and 4 entry date and time, 6 and 8 sample date and
        /// time, 10 glucose value, 12 meter code, 14 flags, 15 sensor record number. The
        /// constructor uses the same positions as literals.
        /// </summary>
        static class Offset
        {
            public static readonly ushort _RecordNumberBloodGlucose = 0;
            public static readonly ushort _DateEventEntry = 2;
            public static readonly ushort _TimeEventEntry = 4;
            public static readonly ushort _DateEventSample = 6;
            public static readonly ushort _TimeEventSample = 8;
            public static readonly ushort _BloodGlucoseValue = 10;
            public static readonly ushort _MeterIdentifier = 12;
            public static readonly ushort _CalibrationUseFlags = 14;
            public static readonly ushort _RecordNumberSensorGlucose = 15;
        }
        #endregion "Offset"

        #region "Size"
        static class Size
        {
            public static readonly ushort _RecordNumberBloodGlucose = 2;
            public static readonly ushort _DateEventEntry = 2;
            public static readonly ushort _TimeEventEntry = 2;
            public static readonly ushort _DateEventSample = 2;
            public static readonly ushort _TimeEventSample = 2;
            public static readonly ushort _BloodGlucoseValue = 2;
            public static readonly ushort _MeterIdentifier = 2;
            public static readonly ushort _CalibrationUseFlags = 1;
            public static readonly ushort _RecordNumberSensorGlucose = 3;
        }
        #endregion "Size"

        private string _RecordNumberBloodGlucose = string.Empty;
        private string _DateEventEntry = string.Empty;
        private string _TimeEventEntry = string.Empty;
        private string _DateEventSample = string.Empty;
        private string _TimeEventSample = string.Empty;
        private string _BloodGlucoseValue = string.Empty;
        private string _MeterIdentifier = string.Empty;
        private string _CalibrationUseFlags = string.Empty;
        private string _RecordNumberSensorGlucose = string.Empty;

        /// <summary>
        /// Needs at least 18 bytes. A shorter list throws in GetRange(15, 3) or BitConverter, and
        /// the exception is logged and rethrown.
        /// </summary>
        public BloodGlucoseEvent(List<byte> eventBytes,
            bool needReverseRecordNo = false)
        {
            try
            {
                List<byte> arrRecordNo = eventBytes.GetRange(0, 2);
                // Only the blood glucose record number is reversed when asked; the sensor record
                // number and all other fields are read in machine byte order.
                if (needReverseRecordNo) arrRecordNo.Reverse();

                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(arrRecordNo.ToArray(), 0));
                _DateEventEntry = DateUtil.SensorDateToDisplayDate(
                    BitConverter.ToUInt16(eventBytes.ToArray(), 2),false);
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(
                    BitConverter.ToUInt16(eventBytes.ToArray(), 4),false);
                _DateEventSample = DateUtil.SensorDateToDisplayDate(
                    BitConverter.ToUInt16(eventBytes.ToArray(), 6),false);
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(
                    BitConverter.ToUInt16(eventBytes.ToArray(), 8), false);
                // Stored as the raw unsigned count; GetCSVLine labels it mg/dL without any
                // conversion.
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), 12));
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[14]));
                // The sensor record number is three bytes. A zero is appended as the high byte so
                // it can be read as a UInt32: 10 27 00 becomes 10 27 00 00, which is 10000 in
                // little-endian order.
                List<byte> arrSensorGlucoseRecordNo = eventBytes.GetRange(15, 3);
                arrSensorGlucoseRecordNo.Add(0);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(arrSensorGlucoseRecordNo.ToArray(), 0));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Fixed size: the last offset, 15, plus the three-byte sensor record number.
        /// </summary>
        public virtual ushort GetSize()
        {
            return 18;
        }

        public static ushort GetMaxRecordSize()
        {
            return 18;
        }

        public virtual string GetEventType()
        {
            return "BGM";
        }

        public virtual string GetEventTypeHeader()
        {
            string eventCSV = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),MM/DD/YYYY(Sample),"
                                         + "HH:MM:SS(Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#"
                                         + "\r\n";
            return eventCSV;
        }

        /// <summary>
        /// Returns a fixed message instead of a number; use GetRecordNumberBloodGlucose or
        /// GetRecordNumberSensorGlucose for the values.
        /// </summary>
        public string GetRecordNumber()
        {
            return "Refer to two other methods to get two record numbers";
        }

        public string GetRecordNumberBloodGlucose()
        {
            return _RecordNumberBloodGlucose;
        }
        
        public string GetRecordNumberSensorGlucose()
        {
            return _RecordNumberSensorGlucose;
        }

        public string GetBloodGlucoseValue()
        {
            return _BloodGlucoseValue;
        }

        public string GetMeterIdentifier()
        {
            return _MeterIdentifier;
        }

        public string GetCalibrationUseFlags()
        {
            return _CalibrationUseFlags;
        }

        public string GetDateEventEntry()
        {
            return _DateEventEntry;
        }

        public string GetTimeEventEntry()
        {
            return _TimeEventEntry;
        }

        public string GetDateEventSample()
        {
            return _DateEventSample;
        }

        public string GetTimeEventSample()
        {
            return _TimeEventSample;
        }

        /// <summary>
        /// Like GetRecordNumber, these return fixed text; the Entry and Sample getters carry the
        /// decoded dates and times.
        /// </summary>
        public string GetDateEvent()
        {
            return "BloodGlucoseEvent: Overload GetDateEvent";
        }
        public string GetTimeEvent()
        {
            return "BloodGlucoseEvent: Overload GetTimeEvent";
        }

        public virtual string GetEventDetails()
        {
            return String.Empty;
        }

        private string GetMeterIdentifierDetails(ushort btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        /// <summary>
        /// False prepends the header line. Columns follow the order in GetEventTypeHeader, with the
        /// literal mg/dL filling the Sample Units column. Any exception is logged and the partial
        /// string is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csv = string.Empty;

            try
            {
                if (!headerStatus)
                {
                    string header = GetEventTypeHeader();
                    csv = header;
                }

                csv += "BGM,";
                csv += GetDateEventEntry() + ",";
                csv += GetTimeEventEntry() + ",";
                csv += GetDateEventSample() + ",";
                csv += GetTimeEventSample() + ",";
                csv += GetBloodGlucoseValue() + ",";
                csv += "mg/dL,";
                csv += GetMeterIdentifier() + ",";
                csv += GetCalibrationUseFlags() + "," + GetRecordNumberBloodGlucose() +
                    "," + GetRecordNumberSensorGlucose();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }
    }
}
