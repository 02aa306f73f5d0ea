/*
 * Parses one 18-byte blood glucose log record into display strings and formats it as a CSV row.
 * The constructor cuts fields out of the byte list at positions from the nested Offset table,
 * which are running sums of the Size table. Each field is converted with BitConverter and the
 * date, time, meter and calibration helpers, and the resulting text is stored in private fields.
 * The field getters return those strings. GetCSVLine joins them in the same column order as
 * GetEventTypeHeader and can put the header in front.
 */
using System;
using System.Collections.Generic;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Parsing happens once, in the constructor, so the field getters never look at the bytes
    /// again.
    /// </summary>
    public class BloodGlucoseEvent : ILogEvent
    {
        /// <summary>
        /// Each field keeps its empty-string default when the constructor is given a null list.
        /// </summary>
        private string _RecordNumberBloodGlucose = string.Empty;
        private string _DateEventEntry = string.Empty;
        private string _TimeEventEntry = string.Empty;
        private string _DateEventSample = string.Empty;
        private string _TimeEventSample = string.Empty;
        private string _BloodGlucoseValue = string.Empty;
        private string _MeterIdentifier = string.Empty;
        private string _CalibrationUseFlags = string.Empty;
        private string _RecordNumberSensorGlucose = string.Empty;
        public int firmware_version = 0;

        /// <summary>
        /// Reads each field at a fixed offset in eventBytes, which must hold at least 18 bytes. If
        /// the list is shorter, GetRange or BitConverter throws, and the catch below logs the
        /// exception and rethrows it. needReverseRecordNo swaps the byte order of the blood glucose
        /// record number only.
        /// </summary>
        public BloodGlucoseEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list is not an error: the object is left with all fields empty and the
                // getters return empty strings.
                if (eventBytes == null)
                    return;

                // GetRange copies the two record-number bytes, so reversing them below does not
                // change eventBytes.
                List<byte> lsBytes = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
                // There is diff between firmware ,so add more dynamic needReverseRecordNo
                if (needReverseRecordNo)
                {
                    // On a little-endian host, bytes 01 02 read as 0x0201 = 513 unreversed and as
                    // 0x0102 = 258 reversed.
                    lsBytes.Reverse();
                }
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(lsBytes.ToArray(), 0));

                // BitConverter reads in host byte order, and no field other than the record number
                // can be reversed.
                _DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
                _TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));
                _DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
                _TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
                // Reads the single flag byte at offset 14 and has the helper turn it into text.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));

                // The sensor record number is only three bytes, at offsets 15 to 17, so it cannot
                // go straight into ToUInt32.
                List<byte> lsBytesAlt = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
                // Appending a zero makes the fourth byte the high byte on a little-endian host, so
                // bytes 01 00 02 become 0x00020001 = 131073.
                lsBytesAlt.Add(0);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(lsBytesAlt.ToArray(), 0));
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception);
                // Rethrowing after logging means a caller never gets a half-built event back from
                // a malformed record.
                throw;
            }
        }

        /// <summary>
        /// Adds up the Size table to 18 bytes, which callers can use to step from one record to the
        /// next.
        /// </summary>
        public virtual ushort GetSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry +
                    Size._DateEventSample + Size._TimeEventSample + Size._BloodGlucoseValue +
                    Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose);
        }

        /// <summary>
        /// Static twin of GetSize, giving the same 18 without an instance.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry +
                            Size._DateEventSample + Size._TimeEventSample + Size._BloodGlucoseValue +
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
            // Eleven columns, ending in CRLF so the data row starts on a new line; GetCSVLine must
            // keep the same order.
            EventHeader = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),MM/DD/YYYY(Sample),HH:MM:SS(Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#\r\n";                            

            return EventHeader;
        }

        /// <summary>
        /// Returns a fixed message instead of a number, since this record has two record numbers
        /// with their own getters.
        /// </summary>
        public String GetRecordNumber()
        {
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
        /// Returns fixed text; the entry and sample dates have their own getters.
        /// </summary>
        public string GetDateEvent()
        {
            return "BloodGlucoseEvent: Overload GetDateEvent";
        }

        public string GetTimeEvent()
        {
            return "BloodGlucoseEvent: Overload GetTimeEvent";
        }

        //-- Functions returning always empty string ---
        public string GetGlobalCounter()
        {
            // This record has no global counter field, so this is always empty.
            return string.Empty;
        }
        public virtual string GetEventDetails()
        {
            return string.Empty;
        }
        /// <summary>
        /// Passes the raw two-byte code on to MeterIdRetriever and returns its text unchanged.
        /// </summary>
        private string GetMeterIdentifierDetails(ushort btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        /// <summary>
        /// headerStatus true means the header was already written, so only the data row is
        /// returned. The row has no trailing line break.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string EventLine = string.Empty;
            try
            {
                // When false, the row follows the header inside the same returned string.
                if (!headerStatus)
                {
                    string EventHeader = GetEventTypeHeader();
                    EventLine = EventHeader;
                }
                EventLine += "BGM,";
                EventLine += GetDateEventEntry() + ",";
                EventLine += GetTimeEventEntry() + ",";
                EventLine += GetDateEventSample() + ",";
                EventLine += GetTimeEventSample() + ",";
                EventLine += GetBloodGlucoseValue() + ",";
                // The units column is a fixed literal and is not read from the record.
                EventLine += "mg/dL,";
                EventLine += GetMeterIdentifier() + ",";
                EventLine += GetCalibrationUseFlags();
                // Record numbers go last, after the calibration flags, to match the header.
                EventLine += "," + GetRecordNumberBloodGlucose();
                EventLine += "," + GetRecordNumberSensorGlucose();
                
            }
            catch (Exception exception)
            {
                // Unlike the constructor, this method swallows the exception and returns whatever
                // part of the line was built.
                CommLibraryLogger.ErrorDump(exception);
            }
            return EventLine;
        }
        
        /// <summary>
        /// Byte width of each field; the static constructor assigns these before Offset or GetSize
        /// read them.
        /// </summary>
        private static class Size
        {
            public static readonly int _RecordNumberBloodGlucose;
            public static readonly int _DateEventEntry;
            public static readonly int _TimeEventEntry;
            public static readonly int _DateEventSample;
            public static readonly int _TimeEventSample;
            public static readonly int _BloodGlucoseValue;
            public static readonly int _MeterIdentifier;
            public static readonly int _CalibrationUseFlags;
            public static readonly int _RecordNumberSensorGlucose;

            static Size()
            {
                _RecordNumberBloodGlucose = 2;
                _DateEventEntry = 2;
                _TimeEventEntry = 2;
                _DateEventSample = 2;
                _TimeEventSample = 2;
                _BloodGlucoseValue = 2;
                _MeterIdentifier = 2;
                _CalibrationUseFlags = 1;
                // With the appended zero it becomes a four-byte value in the constructor.
                _RecordNumberSensorGlucose = 3; //Sensor value is only three bytes for Blood Glucose
            }
        }

        /// <summary>
        /// Each offset is the previous offset plus that field's size, so the initializers must stay
        /// in this order. A field that is read before it is initialized is still 0. The result is
        /// 0, 2, 4, 6, 8, 10, 12, 14 and 15.
        /// </summary>
        private static class Offset
        {
            public static readonly int _RecordNumberBloodGlucose = 0;
            public static readonly int _DateEventEntry = Size._RecordNumberBloodGlucose + _RecordNumberBloodGlucose;
            public static readonly int _TimeEventEntry = Size._DateEventEntry + _DateEventEntry;
            public static readonly int _DateEventSample = Size._TimeEventEntry + _TimeEventEntry;
            public static readonly int _TimeEventSample = Size._DateEventSample + _DateEventSample;
            public static readonly int _BloodGlucoseValue = Size._TimeEventSample + _TimeEventSample;
            public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
            public static readonly int _CalibrationUseFlags = Size._MeterIdentifier + _MeterIdentifier;
            public static readonly int _RecordNumberSensorGlucose = Size._CalibrationUseFlags + _CalibrationUseFlags;
        }
    }
}
