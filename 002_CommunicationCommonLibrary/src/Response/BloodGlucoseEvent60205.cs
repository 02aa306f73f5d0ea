/*
 * Parses one 26-byte blood glucose log record into display strings and formats it as a CSV row.
 * The constructor cuts fields at positions from the nested Offset table, built as running sums of
 * the Size table. It converts them with BitConverter and the date, time, meter and calibration
 * helpers and keeps the text in fields. The record holds a four-byte global counter after the
 * entry time, and an MMA sample date and time before the glucose value. GetCSVLine writes the
 * fields in the same column order as GetEventTypeHeader and can put that header in front.
 */
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// All values come from the constructor; afterwards the getters only return stored strings.
    /// </summary>
    public class BloodGlucoseEvent60205 : ILogEvent
    {
        private string _RecordNumberBloodGlucose = string.Empty;
        private string _DateEventEntry = string.Empty;
        private string _TimeEventEntry = string.Empty;
        /// <summary>
        /// Unlike the other fields this one is public, so callers can read or overwrite the counter
        /// text directly.
        /// </summary>
        public string _GlobalCounter = string.Empty;
        private string _DateEventSample = string.Empty;
        private string _TimeEventSample = string.Empty;
        private string _DateEventMMASample = string.Empty;
        private string _TimeEventMMASample = string.Empty;
        private string _BloodGlucoseValue = string.Empty;
        private string _MeterIdentifier = string.Empty;
        private string _CalibrationUseFlags = string.Empty;
        private string _RecordNumberSensorGlucose = string.Empty;
        public int firmware_version = 0;

        /// <summary>
        /// eventBytes must hold at least 26 bytes. A shorter list makes GetRange or BitConverter
        /// throw, and the catch logs and rethrows. needReverseRecordNo affects only the two-byte
        /// blood glucose record number.
        /// </summary>
        public BloodGlucoseEvent60205(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // With a null list every field stays empty, and no exception is raised.
                if (eventBytes == null)
                    return;

                // GetRange returns a copy, so the reversal below leaves eventBytes untouched.
                List<byte> lsBytes = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
                // There is diff between firmware ,so add more dynamic needReverseRecordNo
                if (needReverseRecordNo)
                {
                    // On a little-endian host, bytes 01 02 give 513 unreversed and 258 reversed.
                    lsBytes.Reverse();
                }
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(lsBytes.ToArray(), 0));

                _DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));
                // The four-byte counter at offset 6 is read in host byte order with no reversal
                // option. On a little-endian host, bytes 10 00 00 00 give 16.
                _GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter));
                _DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
                // The MMA sample date and time sit at offsets 14 and 16, after the sample pair at
                // 10 and 12.
                _DateEventMMASample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventMMASample));
                _TimeEventMMASample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventMMASample));
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
                // The flag byte at offset 22 is turned into text by the shared calibration helper.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));

                // Copies the last three bytes, offsets 23 to 25, for the sensor record number.
                List<byte> lsBytesAlt = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
                // The added zero becomes the high byte on a little-endian host, so 01 00 02 reads
                // as 131073.
                lsBytesAlt.Add(0);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(lsBytesAlt.ToArray(), 0));
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                // Rethrowing keeps a malformed record from producing a partly filled event.
                throw;
            }
        }
        /// <summary>
        /// Sums the Size table to 26 bytes, the stride between consecutive records of this layout.
        /// </summary>
        public virtual ushort GetSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
                    Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._BloodGlucoseValue +
                    Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose);
        }

        /// <summary>
        /// Same 26 as GetSize, available without an instance.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
                            Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._BloodGlucoseValue +
                            Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose);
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
            string EventHeader = "";
            // Fourteen columns ending in CRLF; GetCSVLine writes its values in exactly this order.
            EventHeader = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),Global Counter,MM/DD/YYYY(Sample),HH:MM:SS(Sample),MM/DD/YYYY(MMA Sample),HH:MM:SS(MMA Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#\r\n";                            

            return EventHeader;
        }

        public String GetRecordNumber()
        {
            // Returns a fixed message, because the two record numbers have separate getters.
            return "Refer to two other methods to get two record numbers";
        }

        //-----------Public Methods To Get Event Parameters--------------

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
        /// Date string from the MMA sample field, converted with the same helper as the other
        /// dates.
        /// </summary>
        public string GetDateEventMMASample()
        {
            return _DateEventMMASample;
        }

        public string GetTimeEventMMASample()
        {
            return _TimeEventMMASample;
        }

        /// <summary>
        /// Returns fixed text; the entry, sample and MMA sample dates each have their own getter.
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
            // Returns the counter text, or empty if the constructor got a null list.
            return _GlobalCounter;
        }
        public virtual string GetEventDetails()
        {
            return string.Empty;
        }
        /// <summary>
        /// Passes the raw meter code to MeterIdRetriever and returns its text unchanged.
        /// </summary>
        private string GetMeterIdentifierDetails(ushort btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        /// <summary>
        /// headerStatus true leaves out the header, and false prepends it. The data row itself has
        /// no line break at the end.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string EventLine = string.Empty;
            try
            {
                if (!headerStatus)
                {
                    string EventHeader = GetEventTypeHeader();
                    EventLine = EventHeader;
                }
                EventLine += "BGM,";
                EventLine += GetDateEventEntry() + ",";
                EventLine += GetTimeEventEntry() + ",";
                // The global counter is the fourth column, right after the entry time, as in the
                // header.
                EventLine += GetGlobalCounter() + ",";
                EventLine += GetDateEventSample() + ",";
                EventLine += GetTimeEventSample() + ",";
                EventLine += GetDateEventMMASample() + ",";
                EventLine += GetTimeEventMMASample() + ",";
                EventLine += GetBloodGlucoseValue() + ",";
                // The units column is fixed text and is not taken from the record.
                EventLine += "mg/dL,";
                EventLine += GetMeterIdentifier() + ",";
                // Each column from here on adds its own trailing comma except the last, so the row
                // has 13 commas.
                EventLine += GetCalibrationUseFlags() + ",";
                EventLine += GetRecordNumberBloodGlucose() + ",";
                EventLine += GetRecordNumberSensorGlucose();

            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so a partial line can be returned.
                CommLibraryLogger.ErrorDump(exception);
            }
            return EventLine;
        }
        
        /// <summary>
        /// Field widths that Offset, GetSize and GetMaxRecordSize all depend on; the static
        /// constructor sets them first.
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
            public static readonly int _RecordNumberSensorGlucose;

            static Size()
            {
                _RecordNumberBloodGlucose = 2;
                _DateEventEntry = 2;
                _TimeEventEntry = 2;
                // The only four-byte field, which is why the offsets after it jump from 6 to 10.
                _GlobalCounter = 4;
                _DateEventSample = 2;
                _TimeEventSample = 2;
                _DateEventMMASample = 2;
                _TimeEventMMASample = 2;

                _BloodGlucoseValue = 2;
                _MeterIdentifier = 2;
                _CalibrationUseFlags = 1;
                // The constructor pads this to four bytes before converting it.
                _RecordNumberSensorGlucose = 3; //Sensor value is only three bytes for Blood Glucose
            }
        }

        /// <summary>
        /// Running sums of Size in field order, giving 0, 2, 4, 6, 10, 12, 14, 16, 18, 20, 22 and
        /// 23. Moving a line would make a later offset read an earlier one that is still 0.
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
            
            /// <summary>
            /// The glucose value comes after both sample pairs, at offset 18.
            /// </summary>
            public static readonly int _BloodGlucoseValue = Size._TimeEventMMASample + _TimeEventMMASample;
            public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
            public static readonly int _CalibrationUseFlags = Size._MeterIdentifier + _MeterIdentifier;
            public static readonly int _RecordNumberSensorGlucose = Size._CalibrationUseFlags + _CalibrationUseFlags;
        }
    }
}
