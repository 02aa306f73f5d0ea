/*
 * Decodes one fixed 27-byte blood glucose log record into display strings and formats it as a CSV
 * row. Size gives each field's byte width, and Offset turns those widths into start indexes by
 * running addition, which lets the constructor read each field directly by position. The
 * constructor parses everything up front and stores the text; the getters return it and GetCSVLine
 * joins it under a matching header. This layout has no decision date or time, so the glucose value
 * and every later field sit 4 bytes earlier than in the 6.4.x record.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Parsed values are fixed after construction, except the public _GlobalCounter field, which
    /// callers may overwrite.
    /// </summary>
    public class BloodGlucoseEventEx : ILogEvent
    {
        /// <summary>
        /// Byte widths in record order, summing to 27. Any change here moves every later offset and
        /// changes GetSize.
        /// </summary>
        private static class Size
        {
            public static readonly int _RecordNumberBloodGlucose;
            public static readonly int _DateEventEntry;
            public static readonly int _TimeEventEntry;
            public static readonly int _GlobalCounter;
            public static readonly int _DateEventSample;
            public static readonly int _TimeEventSample;
            public static readonly int _DateEventMMASample;
            public static readonly int _TimeEventMMASample;
            public static readonly int _BloodGlucoseValue;
            public static readonly int _MeterIdentifier;
            public static readonly int _CalibrationUseFlags;
            public static readonly int _SuspiciousSubState;
            public static readonly int _RecordNumberSensorGlucose;

            static Size()
            {
                _RecordNumberBloodGlucose = 2;
                _DateEventEntry = 2;
                _TimeEventEntry = 2;
                _GlobalCounter = 4;
                _DateEventSample = 2;
                _TimeEventSample = 2;
                _DateEventMMASample = 2;
                _TimeEventMMASample = 2;
                _BloodGlucoseValue = 2;
                _MeterIdentifier = 2;
                _CalibrationUseFlags = 1;
                _SuspiciousSubState = 1;
                // The sensor glucose record number has three bytes, not a full 32-bit integer.
                _RecordNumberSensorGlucose = 3;

            }
        }

        // offset
        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous offset plus the previous width: record number 0, entry
            /// date 2, entry time 4, global counter 6, sample date 10, sample time 12, MMA date 14,
            /// MMA time 16, glucose value 18, meter id 20, calibration flags 22, sub state 23 and
            /// sensor record number 24. Because static initializers run in textual order, these
            /// lines must stay in record order.
            /// </summary>
            public static readonly int _RecordNumberBloodGlucose = 0;
            public static readonly int _DateEventEntry = Size._RecordNumberBloodGlucose + _RecordNumberBloodGlucose;
            public static readonly int _TimeEventEntry = Size._DateEventEntry + _DateEventEntry;
            public static readonly int _GlobalCounter = Size._TimeEventEntry + _TimeEventEntry;
            public static readonly int _DateEventSample = Size._GlobalCounter + _GlobalCounter;
            public static readonly int _TimeEventSample = Size._DateEventSample + _DateEventSample;
            public static readonly int _DateEventMMASample = Size._TimeEventSample + _TimeEventSample;
            public static readonly int _TimeEventMMASample = Size._DateEventMMASample + _DateEventMMASample;
            public static readonly int _BloodGlucoseValue = Size._TimeEventMMASample + _TimeEventMMASample;
            public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
            public static readonly int _CalibrationUseFlags = Size._MeterIdentifier + _MeterIdentifier;
            public static readonly int _SuspiciousSubState = Size._CalibrationUseFlags + _CalibrationUseFlags;
            public static readonly int _RecordNumberSensorGlucose = Size._SuspiciousSubState + _SuspiciousSubState;
        }

        private string _RecordNumberBloodGlucose = string.Empty;
        private string _DateEventEntry = string.Empty;
        private string _TimeEventEntry = string.Empty;
        public string _GlobalCounter = string.Empty;
        private string _DateEventSample = string.Empty;
        private string _TimeEventSample = string.Empty;
        private string _DateEventMMASample = string.Empty;
        private string _TimeEventMMASample = string.Empty;
        private string _BloodGlucoseValue = string.Empty;
        private string _MeterIdentifier = string.Empty;
        private string _CalibrationUseFlags = string.Empty;
        private string _SuspiciousSubState = string.Empty;
        private string _RecordNumberSensorGlucose = string.Empty;

        public int firmware_version = 0;

        /// <summary>
        /// eventBytes needs at least 27 bytes from index 0; if it is shorter, GetRange or
        /// BitConverter throws, and the exception is logged and rethrown. A null list returns early
        /// and leaves all fields empty. needReverseRecordNo reverses only the two blood glucose
        /// record number bytes; the rest are read in the machine's byte order.
        /// </summary>
        public BloodGlucoseEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null) return;

                // GetRange copies the bytes, so the reversal does not touch eventBytes. On a
                // little-endian machine, bytes 00 05 read as 1280, or as 5 when reversed.
                List<byte> record_no = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
                if (needReverseRecordNo)
                {
                    record_no.Reverse();
                }
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(record_no.ToArray(), 0));
                _DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));
                _GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter));
                _DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
                _DateEventMMASample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventMMASample));
                _TimeEventMMASample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventMMASample));
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
                // Single-byte fields are indexed directly and turned into text by the
                // CommonBloodGlucose helpers.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));
                _SuspiciousSubState = CommonBloodGlucose.GetSuspiciousSubState(Convert.ToByte(eventBytes.ToArray()[Offset._SuspiciousSubState]));

                // A zero fourth byte is appended so that ToUInt32 has four bytes to read. On a
                // little-endian machine, 0A 00 00 becomes 0x0000000A = 10.
                List<byte> record_no_sensor_glucose = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
                record_no_sensor_glucose.Add(0);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(record_no_sensor_glucose.ToArray(), 0));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // Because of the rethrow, a malformed record produces no instance at all.
                throw;
            }
        }

        #region ILogEvent inherit


        /// <summary>
        /// Returns 2+2+2+4+2+2+2+2+2+2+1+1+3 = 27, the same as GetMaxRecordSize, since no field is
        /// optional.
        /// </summary>
        public virtual ushort GetSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
                            Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags +
                            Size._SuspiciousSubState + Size._RecordNumberSensorGlucose);
        }

        public static ushort GetMaxRecordSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
                            Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags +
                            Size._SuspiciousSubState + Size._RecordNumberSensorGlucose);
        }

        public virtual string GetEventType()
        {
            return "BGM";
        }

        public virtual string GetEventValue()
        {
            return _BloodGlucoseValue;
        }

        public virtual string GetEventTypeHeader()
        {
            string header_line = "";

            // Lists 15 columns matching the values GetCSVLine writes, ending in CRLF.
            header_line = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),Global Counter,MM/DD/YYYY(Sample),HH:MM:SS(Sample),MM/DD/YYYY(MMA Sample),HH:MM:SS(MMA Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Suspicious Sub State,Blood Glucose Record#,Sensor Glucose Record#\r\n";



            return header_line;
        }

        /// <summary>
        /// With two record numbers to choose from, this returns a fixed message; the two specific
        /// getters return the parsed numbers.
        /// </summary>
        public string GetRecordNumber()
        {
            return "Refer to two other methods to get two record numbers";
        }
        #endregion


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

        public string GetSuspiciousSubState()
        {
            return _SuspiciousSubState;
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

        public string GetDateEventMMASample()
        {
            return _DateEventMMASample;
        }

        public string GetTimeEventMMASample()
        {
            return _TimeEventMMASample;
        }

        /// <summary>
        /// A fixed text stands in here, because the record has three date/time pairs; their own
        /// getters return the parsed values.
        /// </summary>
        public string GetDateEvent()
        {
            return "BloodGlucoseEvent: Overload GetDateEvent";
        }

        public string GetTimeEvent()
        {
            return "BloodGlucoseEvent: Overload GetTimeEvent";
        }

        public string GetGlobalCounter()
        {
            return _GlobalCounter;
        }

        /// <summary>
        /// Returns empty; it is virtual, so a derived type can supply details.
        /// </summary>
        public virtual string GetEventDetails()
        {
            return string.Empty;
        }


        #region OverRide Functions

        /// <summary>
        /// Converts the 2-byte meter code to text through MeterIdRetriever.
        /// </summary>
        private string GetMeterIdentifierDetails(ushort btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        #endregion


        /// <summary>
        /// With headerStatus false, the header and its CRLF come first; with true, only the data
        /// row is returned. The row ends without a line break, so callers must add one between
        /// rows.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                if (headerStatus == false)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }

                csvLine += "BGM,";

                csvLine += Convert.ToString(this.GetDateEventEntry()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventEntry()) + ",";

                csvLine += Convert.ToString(this.GetGlobalCounter()) + ",";

                csvLine += Convert.ToString(this.GetDateEventSample()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventSample()) + ",";

                csvLine += Convert.ToString(this.GetDateEventMMASample()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventMMASample()) + ",";

                csvLine += Convert.ToString(this.GetBloodGlucoseValue()) + ",";

                // The units column is always the literal mg/dL; the value column holds the raw
                // 16-bit number.
                csvLine += "mg/dL" + ",";

                csvLine += Convert.ToString(this.GetMeterIdentifier()) + ",";

                csvLine += Convert.ToString(this.GetCalibrationUseFlags()) + ",";

                csvLine += Convert.ToString(this.GetSuspiciousSubState()) + ",";

                csvLine += Convert.ToString(this.GetRecordNumberBloodGlucose()) + ",";

                csvLine += Convert.ToString(this.GetRecordNumberSensorGlucose());
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so the caller receives the partly
                // built row, which may be empty.
                CommLibraryLogger.ErrorDump(ex);
            }


            return csvLine;
        }
    }
}
