/*
 * Decodes one 32-byte blood glucose log record into display strings and renders it as a CSV row.
 * The layout adds a decision date and time, a UseAlgorithm1_7 byte and a suspicious sub-state
 * byte, which moves every field from the glucose value onward. The constructor reads each field at
 * the position given by the nested Offset table, which is built by summing the widths in the
 * nested Size table. The getters return the stored strings, and GetCSVLine joins them into 18
 * columns under an optional header from GetEventTypeHeader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// All private fields are set only by the constructor, so each instance is a fixed snapshot of
    /// one record.
    /// </summary>
    public class BloodGlucoseEvent60300 : ILogEvent
    {
        private string _RecordNumberBloodGlucose = String.Empty;//pos1
        private string _DateEventEntry = String.Empty;//pos2
        private string _TimeEventEntry = String.Empty;//pos 3
        public string _GlobalCounter = String.Empty;//pos4
        private string _DateEventSample = String.Empty;//pos5
        private string _TimeEventSample = String.Empty;//pos6
        private string _DateEventMMASample = String.Empty;//pos7
        private string _TimeEventMMASample = String.Empty;//pos8
        /// <summary>
        /// These two fields have no initializer, so after a null input they stay null rather than
        /// empty. String concatenation in GetCSVLine treats null as empty, so the row still has the
        /// right number of columns.
        /// </summary>
        private string _DateDecision;//pos7
        private string _TimeDecision;//pos8
        private string _BloodGlucoseValue = String.Empty;//pos9
        private string _MeterIdentifier = String.Empty;//pos9
        private string _UseAlgorithm1_7 = String.Empty;//pos9.1
        private string _CalibrationUseFlags = String.Empty;//pos 10
        /// <summary>
        /// This one byte sits between the calibration flags and the sensor record number, at offset
        /// 28.
        /// </summary>
        private string _SuspiciousSubState = String.Empty; // pos 10.1
        private string _RecordNumberSensorGlucose = String.Empty;//pos 11
        public int firmware_version = 0;

        /// <summary>
        /// The list must hold at least 32 bytes from index 0, and anything beyond that is ignored.
        /// A shorter list makes GetRange or BitConverter throw, and the exception is logged and
        /// rethrown, so no partly decoded record reaches the caller.
        /// </summary>
        public BloodGlucoseEvent60300(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list returns at once with no exception, leaving most fields empty and the
                // two decision fields null.
                if (eventBytes == null) return;
                List<byte> _rawBGRecordNo = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
                // BitConverter reads in the host's byte order, and this flag swaps the two
                // record-number bytes before conversion. On a little-endian host, 0x01 0x02 reads
                // as 513 without the flag and as 258 with it. No other field is reversed.
                if (needReverseRecordNo)
                {
                    _rawBGRecordNo.Reverse();
                }
	            
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(_rawBGRecordNo.ToArray(),0));

                _DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));
                
                // The counter is 4 unsigned bytes at offset 6 and is shown in decimal, so it
                // ranges from 0 to 4294967295.
                _GlobalCounter = Convert.ToString((BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter)));
                _DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
                _DateEventMMASample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventMMASample));
                _TimeEventMMASample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventMMASample));
                // The decision date and time sit at offsets 18 and 20, immediately after the MMA
                // sample time. This pushes the glucose value to offset 22.
                _DateDecision = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateDecision));
                _TimeDecision = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeDecision));
                
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(),Offset._MeterIdentifier));
                // Converting a byte with Convert.ToByte leaves it unchanged, so this stores the
                // raw byte as decimal text: 0x01 becomes "1" and 0xFF becomes "255".
                _UseAlgorithm1_7 = Convert.ToString(Convert.ToByte(eventBytes.ToArray()[Offset._UseAlgorithm1_7]));
                // The calibration flags byte (offset 27) and the sub-state byte (offset 28) are
                // each turned into text by CommonBloodGlucose, and that text is stored as is.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));
                _SuspiciousSubState = CommonBloodGlucose.GetSuspiciousSubState(Convert.ToByte(eventBytes.ToArray()[Offset._SuspiciousSubState]));
                // The 3-byte sensor record number at offset 29 is padded with a zero byte so
                // ToUInt32 has the 4 bytes it needs. On a little-endian host, bytes 0x10 0x27 0x00
                // give 10000.
                List<byte> _rawSensorRecordNo = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
                _rawSensorRecordNo.Add(0x00);
                _RecordNumberSensorGlucose  = Convert.ToString(BitConverter.ToUInt32(_rawSensorRecordNo.ToArray(),0));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// The widths sum to 2+2+2+4+2+2+2+2+2+2+2+2+1+1+1+3 = 32, which is exactly the span the
        /// constructor reads.
        /// </summary>
        public virtual ushort GetSize()
        {
            return (ushort)(
                                    Size._RecordNumberBloodGlucose +
                                    Size._DateEventEntry +
                                    Size._TimeEventEntry +
                                    Size._GlobalCounter + Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample+
                                    Size._DateDecision + Size._TimeDecision + 
                                    Size._BloodGlucoseValue + Size._MeterIdentifier + Size._UseAlgorithm1_7+ Size._CalibrationUseFlags + Size._SuspiciousSubState + Size._RecordNumberSensorGlucose
                    );
        }

        /// <summary>
        /// This is the same 32-byte total as GetSize, but static, so buffers can be sized before
        /// any instance exists.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(
                                    Size._RecordNumberBloodGlucose +
                                    Size._DateEventEntry +
                                    Size._TimeEventEntry +
                                    Size._GlobalCounter + Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample +
                                    Size._DateDecision + Size._TimeDecision +
                                    Size._BloodGlucoseValue + Size._MeterIdentifier + Size._UseAlgorithm1_7 + Size._CalibrationUseFlags + Size._SuspiciousSubState + Size._RecordNumberSensorGlucose
                             );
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
            string sHeader = "";
            // The header lists 18 columns in the same order GetCSVLine writes them. The trailing
            // CRLF puts the data row on its own line.
            sHeader = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),Global Counter,MM/DD/YYYY(Sample),HH:MM:SS(Sample),MM/DD/YYYY(MMA Sample),HH:MM:SS(MMA Sample),MM/DD/YYYY(Decision),HH:MM:SS(Decision),SBGM Glucose Value,Sample Units,SBGM Model,UseAlgorithm1_7,Calibration Use Flags,Suspicious Sub State,Blood Glucose Record#,Sensor Glucose Record#" + "\r\n";
            return sHeader;
        }

        public string GetRecordNumber()
        {
            // Two record numbers exist, so this returns fixed text. Use
            // GetRecordNumberBloodGlucose or GetRecordNumberSensorGlucose for the values.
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
        public string GetDateDecision()
        {
            return _DateDecision;
        }
        public string GetTimeDecision()
        {
            return _TimeDecision;
        }
        /// <summary>
        /// This returns fixed text, not a date. The parsed dates come from the Entry, Sample,
        /// MMASample and Decision getters.
        /// </summary>
        public string GetDateEvent()
        {
            return "BloodGlucoseEvent: Overload GetDateEvent";
        }

        public string GetTimeEvent()
        {
            return "BloodGlucoseEvent: Overload GetTimeEvent";
        }
        
        /// <summary>
        /// Returns Global Counter
        /// </summary>
        /// <returns>_GlobalCounter</returns>
        public string GetGlobalCounter()
        {
            return _GlobalCounter;
        }

        /// <summary>
        /// This always returns an empty string.
        /// </summary>
        public virtual string GetEventDetails()
        {
            string sBufr = String.Empty;
            return sBufr;
        }

        private string GetMeterIdentifierDetails(UInt16 btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        public string GetUseAlgorithm1_7()
        {
            return _UseAlgorithm1_7;
        }

        //For saving it in the CSV format
        public string GetCSVLine(bool headerStatus)
        {
            string sLine = String.Empty;
            try
            {
                // When headerStatus is false, the header line is placed before the data row. When
                // it is true, only the row is returned, with no trailing newline.
                if (!headerStatus)
                {
                    String sHeader = GetEventTypeHeader();
                    sLine = sHeader;
                }
                sLine += "BGM,";
                sLine += GetDateEventEntry() + ",";
                sLine += GetTimeEventEntry() + ",";
                sLine += GetGlobalCounter() + ",";
                sLine += GetDateEventSample() + ",";
                sLine += GetTimeEventSample() + ",";
                sLine += GetDateEventMMASample() + ",";
                sLine += GetTimeEventMMASample() + ",";
                sLine += GetDateDecision() + ",";
                sLine += GetTimeDecision() + ",";
                sLine += GetBloodGlucoseValue() + ",";
                // The units column is a fixed string and is not read from the record bytes.
                sLine += "mg/dL" + ",";
                sLine += GetMeterIdentifier() + ",";
                // UseAlgorithm1_7 and the suspicious sub-state sit on either side of the
                // calibration flags, matching both the byte layout and the header.
                sLine += GetUseAlgorithm1_7() + ",";
                sLine += GetCalibrationUseFlags() + ",";
                sLine += GetSuspiciousSubState() + ",";
                // The blood glucose record number is the first field in the bytes but is written
                // near the end, next to the sensor record number.
                sLine += GetRecordNumberBloodGlucose() + ",";
                sLine += GetRecordNumberSensorGlucose();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller gets whatever part of the line
                // was built before the failure.
                CommunicationCommonLibrary.Util.CommLibraryLogger.ErrorDump(ex);
            }

            return sLine;
        }

        /// <summary>
        /// These are the byte widths in record order. Changing any width shifts every later offset
        /// and changes the 32-byte totals in GetSize and GetMaxRecordSize.
        /// </summary>
        private static class Size
        {
            public static readonly int _RecordNumberBloodGlucose = 2;
    
            public static readonly int _DateEventEntry = 2;

            public static readonly int _TimeEventEntry = 2;

            public static readonly int _GlobalCounter = 4;

            public static readonly int _DateEventSample = 2;

            public static readonly int _TimeEventSample = 2;

            public static readonly int _DateEventMMASample = 2;
            public static readonly int _TimeEventMMASample = 2;
            public static readonly int _DateDecision = 2;
            public static readonly int _TimeDecision = 2;

            public static readonly int _BloodGlucoseValue = 2;

            public static readonly int _MeterIdentifier = 2;

            public static readonly int _UseAlgorithm1_7 = 1;

            public static readonly int _CalibrationUseFlags = 1;

            public static readonly int _SuspiciousSubState = 1;

            public static readonly int _RecordNumberSensorGlucose = 3;

        }
        /// <summary>
        /// Each offset is the previous offset plus the previous width. For example, _DateDecision =
        /// 16 + 2 = 18, _UseAlgorithm1_7 = 24 + 2 = 26 and _RecordNumberSensorGlucose = 28 + 1 =
        /// 29. Static readonly initializers run in textual order, so the lines must stay in record
        /// order, or a line would read a field still holding 0.
        /// </summary>
        private static class Offset
        {
            public static readonly int _RecordNumberBloodGlucose = 0;
            public static readonly int _DateEventEntry = Size._RecordNumberBloodGlucose + _RecordNumberBloodGlucose;
            public static readonly int _TimeEventEntry = Size._DateEventEntry + _DateEventEntry;
            public static readonly int _GlobalCounter = Size._TimeEventEntry + _TimeEventEntry;
            public static readonly int _DateEventSample = Size._GlobalCounter + _GlobalCounter;
            public static readonly int _TimeEventSample = Size._DateEventSample + _DateEventSample;
            public static readonly int _DateEventMMASample = Size._TimeEventSample + _TimeEventSample;
            public static readonly int _TimeEventMMASample = Size._DateEventMMASample + _DateEventMMASample;
            public static readonly int _DateDecision = Size._TimeEventMMASample + _TimeEventMMASample;
            public static readonly int _TimeDecision = Size._DateDecision + _DateDecision;
            public static readonly int _BloodGlucoseValue = Size._TimeDecision + _TimeDecision;

            public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
            public static readonly int _UseAlgorithm1_7 = Size._MeterIdentifier + _MeterIdentifier;
            public static readonly int _CalibrationUseFlags = Size._UseAlgorithm1_7 + _UseAlgorithm1_7;
            public static readonly int _SuspiciousSubState = Size._CalibrationUseFlags + _CalibrationUseFlags;
            public static readonly int _RecordNumberSensorGlucose = Size._SuspiciousSubState + _SuspiciousSubState;
        }
    }
}
