/*
 * Decodes a 14-byte blood glucose meter record into text fields and writes it as a BGM CSV row.
 * The constructor reads every field at the positions in Offset, passes the meter code and the
 * calibration byte to lookup helpers, and stores the results. The getters and GetCSVLine only read
 * these strings. The record also carries a separate 3-byte record number for a sensor glucose
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class BloodGlucoseEvent018 : ILogEvent
    {
        /// <summary>
        /// Positions follow Size back to back, so the 3-byte sensor glucose record number at 11
        /// ends the record at 14, the value GetSize returns.
        /// </summary>
        private static class Offset
        {
            public const UInt16 _RecordNumberBloodGlucose = 0;
            public const UInt16 _DateEvent = 2;
            public const UInt16 _TimeEvent = 4;
            public const UInt16 _BloodGlucoseValue = 6;
            public const UInt16 _MeterIdentifier = 8;
            public const UInt16 _CalibrationUseFlags = 10;
            public const UInt16 _RecordNumberSensorGlucose = 11;

        }

        private static class Size
        {
            public const UInt16 _RecordNumberBloodGlucose = 2;
            public const UInt16 _DateEvent = 2;
            public const UInt16 _TimeEvent = 2;
            public const UInt16 _BloodGlucoseValue = 2;
            public const UInt16 _MeterIdentifier = 2;
            public const UInt16 _CalibrationUseFlags = 1;
            public const UInt16 _RecordNumberSensorGlucose = 3;
        }

        private String _RecordNumberBloodGlucose = String.Empty;
        private String _DateEvent = String.Empty;
        private String _TimeEvent = String.Empty;
        private String _BloodGlucoseValue = String.Empty;
        private String _MeterIdentifier = String.Empty;
        private String _CalibrationUseFlags = String.Empty;
        private String _RecordNumberSensorGlucose = String.Empty;


        /// <summary>
        /// Needs at least 14 bytes; a shorter list throws from BitConverter or GetRange, and the
        /// exception is logged and rethrown. All multi-byte fields are read in host byte order, and
        /// unlike the alarm and long sensor records none of them can be reversed here.
        /// </summary>
        public BloodGlucoseEvent018(List<Byte> eventBytes)
        {
            try
            {
                _RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._RecordNumberBloodGlucose));
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEvent), false);
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEvent), false);
                _BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
                _MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
                // The single flag byte is handed to CommonBloodGlucose, which turns it into the
                // text stored for the Calibration Use Flags column.
                _CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));
                // BitConverter has no 3-byte reader, so the three bytes get a zero fourth byte and
                // are read as a UInt32. For example, 10 27 00 becomes 10 27 00 00, which is 10000
                // on a little-endian host.
                List<Byte> tempSensorGlucoseRecordNumber = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, 3);
                tempSensorGlucoseRecordNumber.Add(0);
                _RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(tempSensorGlucoseRecordNumber.ToArray(), 0));
            }
            catch(Exception ee)
            {
                CommLibraryLogger.ErrorDump(ee, "");
                throw;
            }
        }

        /// <summary>
        /// 14 is the sum of Size's widths. Keep it, GetMaxRecordSize and Offset in step.
        /// </summary>
        public virtual UInt16 GetSize()
        {

            return (14);

        }

        public static UInt16 GetMaxRecordSize()
        {
            return (14);

        }

        public virtual string GetEventType()
        {
            return ("BGM");
        }
        public virtual string GetEventTypeHeader()
        {
            string csvLine = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),MM/DD/YYYY(Sample),HH:MM:SS(Sample),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Blood Glucose Record#,Sensor Glucose Record#\r\n";
            return (csvLine);
        }
        /// <summary>
        /// This record carries two record numbers, so the interface method returns a fixed message
        /// instead. The actual numbers come from GetRecordNumberBloodGlucose and
        /// GetRecordNumberSensorGlucose.
        /// </summary>
        public String GetRecordNumber()
        {
            return ("Refer to two other methods to get two record numbers");
        }
        public String GetRecordNumberBloodGlucose()
        {
            return (_RecordNumberBloodGlucose);
        }

        public String GetRecordNumberSensorGlucose()
        {
            return (_RecordNumberSensorGlucose);
        }

        public String GetBloodGlucoseValue()
        {
            return (_BloodGlucoseValue);
        }
        public String GetMeterIdentifier()
        {
            return (_MeterIdentifier);
        }

        public String GetCalibrationUseFlags()
        {
            return (_CalibrationUseFlags);
        }

        public String GetDateEvent()
        {
            return (_DateEvent);
        }
        public string GetTimeEvent()
        {
            return (_TimeEvent);
        }
        public virtual string GetEventDetails()
        {
            return (String.Empty);
        }

        /// <summary>
        /// The lookup of the model text from the 16-bit code lives in MeterIdRetriever; this method
        /// only forwards to it.
        /// </summary>
        private string GetMeterIdentifierDetails(UInt16 btCode)
        {
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
        }





        /// <summary>
        /// The row has eleven columns, matching the header. The record holds a single date and
        /// time, so the entry columns and the sample columns get the same values, and the unit
        /// column is always mg/dL. Passing false prefixes the header; an exception is logged and
        /// whatever was built so far is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus) //Check the Size() value when declaring new member variables in the Short and Long classes.
        {
            string csvLine = String.Empty;
            try
            {
                if (!headerStatus)
                {
                    //Header for columns in .csv for this event
                    string thisRowHeader = GetEventTypeHeader();
                    csvLine = thisRowHeader;
                }

                csvLine += "BGM,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + GetBloodGlucoseValue() + ",";

                csvLine += "mg/dL,";

                csvLine = csvLine + GetMeterIdentifier() + ",";
                csvLine += GetCalibrationUseFlags();
                csvLine = csvLine + "," + GetRecordNumberBloodGlucose();
                csvLine = csvLine + "," + GetRecordNumberSensorGlucose();


            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }
            return (csvLine);
        }

    }
}
