/*
 * Turns one fixed 14-byte blood glucose meter record into display strings and writes it out as a
 * CSV row. The constructor reads each field at an offset built from the Size table and converts
 * it: date and time through DateUtil, the meter code through MeterIdRetriever, and the calibration
 * byte through CommonBloodGlucose. The getters return those stored strings, and GetCSVLine joins
 * them, adding the header first when asked. GetSize and GetMaxRecordSize report the same fixed
 * length, so a caller can step through a buffer of back-to-back records.
 */
using System;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;
using System.Collections.Generic;

namespace CommunicationCommonLibrary.Response
{
    #region BGM Record Structure

    //// I = 0: RecordNoBG
    //// I = 1: DVE
    //// I = 2: TVE
    //// I = 3: BG
    //// I = 4: MI
    //// I = 5: CUF
    //// I = 6: RecordNoSG

    #endregion

    public class BloodGlucoseEvent018 : ILogEvent
    {
        private static class Size
        {
            public static readonly int _RecordNumberBloodGlucose = 2;
            public static readonly int _DateEvent = 2;
            public static readonly int _TimeEvent = 2;
            public static readonly int _BloodGlucoseValue = 2;
            public static readonly int _MeterIdentifier = 2;
            public static readonly int _CalibrationUseFlags = 1;
            /// <summary>
            /// A three-byte field, so no BitConverter method fits it directly; the constructor pads
            /// it to four bytes before reading.
            /// </summary>
            public static readonly int _RecordNumberSensorGlucose = 3;
        }

        /// <summary>
        /// Each offset is the previous offset plus the previous size, giving 0, 2, 4, 6, 8, 10 and
        /// 11. Static initializers run in textual order, so a field moved above the one it adds to
        /// would read 0 and shift the layout.
        /// </summary>
        private static class Offset
        {
            public static readonly int _RecordNumberBloodGlucose = 0;
            public static readonly int _DateEvent = Size._RecordNumberBloodGlucose + _RecordNumberBloodGlucose;
            public static readonly int _TimeEvent = Size._DateEvent + _DateEvent;
            public static readonly int _BloodGlucoseValue = Size._TimeEvent + _TimeEvent;
            public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
            public static readonly int _CalibrationUseFlags = Size._MeterIdentifier + _MeterIdentifier;
            public static readonly int _RecordNumberSensorGlucose = Size._CalibrationUseFlags + _CalibrationUseFlags;
        }

        /// <summary>
        /// Fields hold formatted text, not raw numbers, and stay empty until the constructor fills
        /// them.
        /// </summary>
        private string _RecordNumberBloodGlucose = string.Empty;
        private string _DateEvent = string.Empty;
        private string _TimeEvent = string.Empty;
        private string _BloodGlucoseValue = string.Empty;
        private string _MeterIdentifier = string.Empty;
        private string _CalibrationUseFlags = string.Empty;
        private string _RecordNumberSensorGlucose = string.Empty;
        public int firmware_version = 0;

        public BloodGlucoseEvent018(List<byte> eventBytes)
        {
            try

            {
                // A null list returns early and leaves every field as an empty string instead of
                // throwing.
                if (eventBytes == null)
                    return;


                // The two-byte fields are read by BitConverter in the host's byte order. A list
                // shorter than 14 bytes makes a read or GetRange throw.
                _RecordNumberBloodGlucose = 
                    Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._RecordNumberBloodGlucose));

                _DateEvent =
                    DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEvent));


                _TimeEvent =
                    DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEvent));

                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));

               _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
               _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));

                var bytes = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);

                // Appending a zero high byte lets ToUInt32 read the three-byte value. For example,
                // 01 02 03 becomes 01 02 03 00, which is 197121 on a little-endian host.
                bytes.Add(0);
                _RecordNumberSensorGlucose = 
                    Convert.ToString( BitConverter.ToUInt32(bytes.ToArray(), 0));


            }
            catch (Exception ex)
            {
                // Logs and then rethrows, so the caller never gets a half-built record silently;
                // fields set before the failure keep their values.
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets total size in bytes of this record.
        /// </summary>
        /// <returns></returns>
        public virtual ushort GetSize()
        {
            // Always 14, the same as GetMaxRecordSize, because this record has no variable-length
            // part.
            return
                (ushort)(Size._RecordNumberBloodGlucose + Size._DateEvent + Size._TimeEvent +
                         Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose);
        }

        /// <summary>
        /// Gets max size in bytes of this record.
        /// </summary>
        /// <returns></returns>
        public static ushort GetMaxRecordSize()
        {
            return
                (ushort)(Size._RecordNumberBloodGlucose + Size._DateEvent + Size._TimeEvent +
                        Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags + Size._RecordNumberSensorGlucose); ;
        }


        public virtual string GetEventType()
        {
            return ("BGM");
        }



        public virtual string GetEventValue()
        {

            return (_BloodGlucoseValue);
        }

        public virtual string GetEventTypeHeader()
        {
            string header = "";
            header = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),MM/DD/YYYY(Sample),HH:MM:SS(Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#" + "\r\n";
            return header;
        }

        public string GetRecordNumber()
        {
            // Returns fixed text rather than a number, because this record carries two record
            // numbers that have their own getters.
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

        public string GetDateEvent()
        {
            return _DateEvent;
        }

        public string GetTimeEvent()
        {
            return _TimeEvent;
        }
        /// <summary>
        /// The record has no global counter field, so this is always empty.
        /// </summary>
        public string GetGlobalCounter()
        {
            return string.Empty;
        }
        
        public virtual string GetEventDetails()
        {
            return string.Empty;
        }

        /// <summary>
        /// Lookup the meter identifier using the value in the record
        /// </summary>
        /// <param name="btCode"></param>
        /// <returns></returns>
        private string GetMeterIdentifierDetails(ushort btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }

        public string GetCSVLine(bool headerStatus)
        {
            string eventLine = string.Empty;
            try
            {
                // Passing false puts the header, ending in CRLF, in front of the data row.
                if (!headerStatus) // Check if header being called for first time if not add it.
                {
                    var headerLine = GetEventTypeHeader();
                    eventLine = headerLine;
                }

                eventLine += "BGM,";
                eventLine = eventLine + GetDateEvent() + ",";
                eventLine = eventLine + GetTimeEvent() + ",";
                // The record holds only one date and time, so the entry and sample columns repeat
                // the same values.
                eventLine = eventLine + GetDateEvent() + ",";
                eventLine = eventLine + GetTimeEvent() + ",";
                eventLine = eventLine + GetBloodGlucoseValue() + ",";
                // Units are written as fixed text; the record has no units field.
                eventLine += "mg/dL,";
                eventLine = eventLine + GetMeterIdentifier() + ",";
                eventLine += GetCalibrationUseFlags();
                eventLine = eventLine + "," + GetRecordNumberBloodGlucose();
                eventLine = eventLine + "," + GetRecordNumberSensorGlucose();
            }
            catch (Exception ex)
            {
                // Unlike the constructor, this method logs the error without rethrowing and
                // returns whatever part of the line was built.
                CommLibraryLogger.ErrorDump(ex);
            }
            return eventLine;
        }
    }
}
