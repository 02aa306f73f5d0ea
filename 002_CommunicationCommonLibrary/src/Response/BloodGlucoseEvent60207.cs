/*
 * Decodes one 26-byte blood glucose log record into display strings and renders it as a CSV row.
 * The constructor walks the raw byte list using the nested Offset table, which is built by summing
 * the widths in the nested Size table, so each field's position follows from the widths of all
 * fields before it. Every parsed value is stored as a string. The getters hand these strings back,
 * and GetCSVLine joins them under an optional header from GetEventTypeHeader, in a column order
 * that differs from the byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// All private fields are set only by the constructor, so an instance is a fixed snapshot of
    /// one record.
    /// </summary>
    public class BloodGlucoseEvent60207 : ILogEvent
    {

        /// <summary>
        /// Each field starts as String.Empty, so a null input leaves every getter returning an
        /// empty string instead of null.
        /// </summary>
        private string _RecordNumberBloodGlucose = String.Empty;//pos1
        private string _DateEventEntry = String.Empty;//pos2
        private string _TimeEventEntry = String.Empty;//pos 3
        public string _GlobalCounter = String.Empty;//pos4
        private string _DateEventSample = String.Empty;//pos5
        private string _TimeEventSample = String.Empty;//pos6
        private string _DateEventMMASample = String.Empty;//pos7
        private string _TimeEventMMASample = String.Empty;//pos8
        private string _BloodGlucoseValue = String.Empty;//pos9
        private string _MeterIdentifier = String.Empty;//pos9
        private string _CalibrationUseFlags = String.Empty;//pos 10
        private string _RecordNumberSensorGlucose = String.Empty;//pos 11
        public int firmware_version = 0;

        /// <summary>
        /// The list must hold at least 26 bytes from index 0, and any bytes after that are ignored.
        /// A shorter list makes GetRange or BitConverter throw, and the exception is logged and
        /// rethrown, so the caller never receives a half-filled object.
        /// </summary>
        public BloodGlucoseEvent60207(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list is not an error: the object is built with all fields empty and no
                // exception is raised.
                if (eventBytes == null) return;
                List<byte> rawRecordNoBloodGlucose = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
                // BitConverter reads in the host's byte order. Reversing the two bytes swaps that
                // order: on a little-endian host, bytes 0x01 0x02 give 513, and reversed they give
                // 258. Only the blood glucose record number is affected by this flag.
                if (needReverseRecordNo)
                {
                    rawRecordNoBloodGlucose.Reverse();
                }
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(rawRecordNoBloodGlucose.ToArray(), 0));
                _DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));

                // The counter is 4 unsigned bytes at offset 6, so it ranges from 0 to 4294967295
                // and is shown in decimal.
                _GlobalCounter = Convert.ToString((BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter)));
                _DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
                _DateEventMMASample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventMMASample));
                _TimeEventMMASample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventMMASample));

                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
                // The single flags byte at offset 22 is handed to CommonBloodGlucose, and the text
                // it returns is stored as is.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));
                // The sensor record number is only 3 bytes, but ToUInt32 needs 4. A zero byte is
                // appended as the high byte on a little-endian host, so bytes 0x10 0x27 0x00
                // become 0x00002710 = 10000.
                List<byte> rawRecordNoSensorGlucose = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
                rawRecordNoSensorGlucose.Add(0x00);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(rawRecordNoSensorGlucose.ToArray(), 0));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }
        }

        /// <summary>
        /// The sum of all widths is 2+2+2+4+2+2+2+2+2+2+1+3 = 26, the number of bytes the
        /// constructor consumes.
        /// </summary>
        public virtual ushort GetSize()
        {
            return (ushort)(
                                    Size._RecordNumberBloodGlucose +
                                    Size._DateEventEntry +
                                    Size._TimeEventEntry +
                                    Size._GlobalCounter + Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample +
                                    Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose
                    );
        }

        /// <summary>
        /// This is the same 26-byte sum as GetSize, but static, so a caller can size a buffer
        /// before any record is parsed.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(
                                    Size._RecordNumberBloodGlucose +
                                    Size._DateEventEntry +
                                    Size._TimeEventEntry +
                                    Size._GlobalCounter + Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample +
                                    Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose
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
            // The header has the same 14 columns as the row GetCSVLine builds. It ends in CRLF so
            // that the data row that follows starts on a new line.
            sHeader = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),Global Counter,MM/DD/YYYY(Sample),HH:MM:SS(Sample),MM/DD/YYYY(MMA Sample),HH:MM:SS(MMA Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#" + "\r\n";
            return sHeader;
        }

        public string GetRecordNumber()
        {
            // A record carries two record numbers, so this returns fixed text rather than a
            // number. The real values come from GetRecordNumberBloodGlucose and
            // GetRecordNumberSensorGlucose.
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
        public string GetDateEventMMASample()
        {
            return _DateEventMMASample;
        }
        public string GetTimeEventMMASample()
        {
            return _TimeEventMMASample;
        }

        public string GetDateEvent()
        {
            // This returns fixed text, not a date. The parsed dates are returned by the Entry,
            // Sample and MMASample getters.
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

        public virtual string GetEventDetails()
        {
            // This always returns an empty string.
            string sBufr = String.Empty;
            return sBufr;
        }

        private string GetMeterIdentifierDetails(UInt16 btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        //For saving it in the CSV format
        public string GetCSVLine(bool headerStatus)
        {
            string sLine = String.Empty;
            try
            {
                // When headerStatus is false, the header and its CRLF are prepended, so the result
                // is two lines. Otherwise only the data row is returned, with no trailing newline.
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
                sLine += GetBloodGlucoseValue() + ",";
                // The units column is a constant and is not read from the record bytes.
                sLine += "mg/dL" + ",";
                sLine += GetMeterIdentifier() + ",";
                sLine += GetCalibrationUseFlags() + ",";
                // The two record numbers come first and last in the bytes but are the last two CSV
                // columns, matching the header.
                sLine += GetRecordNumberBloodGlucose() + ",";
                sLine += GetRecordNumberSensorGlucose();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, and whatever part of the line was built so far
                // is returned.
                CommunicationCommonLibrary.Util.CommLibraryLogger.ErrorDump(ex);
            }

            return sLine;
        }


        /// <summary>
        /// These are the byte widths of each field, in record order. Changing one width shifts
        /// every later offset and also changes the 26-byte totals.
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

            public static readonly int _BloodGlucoseValue = 2;

            public static readonly int _MeterIdentifier = 2;

            public static readonly int _CalibrationUseFlags = 1;

            public static readonly int _RecordNumberSensorGlucose = 3;

        }

        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous field's offset plus its width. For example,
            /// _GlobalCounter = 4 + 2 = 6, and _RecordNumberSensorGlucose = 22 + 1 = 23. Static
            /// readonly initializers run in textual order, so if a line is moved above the field it
            /// reads, that field is still 0 and every later offset is wrong.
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
            public static readonly int _RecordNumberSensorGlucose = Size._CalibrationUseFlags + _CalibrationUseFlags;
        }
    }
}
