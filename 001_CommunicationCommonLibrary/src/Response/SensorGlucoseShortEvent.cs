/*
 * Decodes a 10-byte short-form sensor record into text and writes it as a RAWSENSOR CSV row. The
 * record holds a record number, date, time, glucose value and alert flags. The constructor decodes
 * everything at once. GetCSVLine fills the columns this format lacks with N/A so the row lines up
 * with its own header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    //Short log : Reads sensor glucose value events
    public class SensorGlucoseShortEvent : ILogEvent
    {
        private static class Size
        {
            public const UInt16 RecordNumber = 3;
            public const UInt16 SensorReadDate = 2;
            public const UInt16 SensorReadTime = 2;
            public const UInt16 SensorGlucoseValue = 2;
            public const UInt16 GlucoseAlertFlag = 1;
        }

        /// <summary>
        /// Positions follow Size back to back, so the 1-byte flag at 9 ends the record at 10, the
        /// value GetSize returns.
        /// </summary>
        private static class Offset
        {
            public const UInt16 RecordNumber = 0;
            public const UInt16 SensorReadDate = 3;
            public const UInt16 SensorReadTime = 5;
            public const UInt16 SensorGlucoseValue = 7;
            public const UInt16 GlucoseAlertFlag = 9;
        }

        public string RecordNumber = System.String.Empty;
        public string DateEvent = System.String.Empty;
        public string TimeEvent = System.String.Empty;
        public string GlucoseValue = System.String.Empty;
        public string GlucoseAlertFlag = System.String.Empty;
        /// <summary>
        /// Needs at least 10 bytes; shorter input throws, and the exception is logged and rethrown.
        /// </summary>
        public SensorGlucoseShortEvent(List<Byte> eventBytes)
        {
            try
            {
                // The 3-byte record number gets a zero fourth byte so it can be read as a UInt32,
                // e.g. E8 03 00 gives 1000 on a little-endian host. Unlike the long record, there
                // is no option to reverse it.
                List<Byte> tempRecordNumber = eventBytes.GetRange(0, 3);
                tempRecordNumber.Add(0);
                RecordNumber = Convert.ToString(BitConverter.ToUInt32(tempRecordNumber.ToArray(), 0));

                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorGlucoseValue));

                // The flag byte is turned into display text by the helper and stored as-is for the
                // flags column.
                GlucoseAlertFlag = CommonSensorGlucose.GetGlucoseAlarmAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag]);

            }
            catch (Exception ee)
            {

                CommLibraryLogger.ErrorDump(ee, "");
                throw;
            }
        }

        public string GetRecordNumber()
        {
            return (RecordNumber);
        }

        public string GetDateEvent()
        {
            return (DateEvent);
        }
        public string GetTimeEvent()
        {
            return (TimeEvent);
        }
        public virtual string GetEventType()
        {
            return ("RAWSENSOR");
        }
		public virtual string GetEventTypeHeader()
        {
            //Header for columns in .csv for this event
            string csvLine = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Calculated Sensor Glucose,Sensor Glucose Alert Flags,Sensor ID,ADC Meas1,ADC Meas2,ADC Meas3,ADC Meas7,ADC Meas8,Accelerometer Value,Accelerometer Temp,Record#\r\n";
            return (csvLine);
        }
        public virtual string GetEventDetails()
        {
            return (" Glucose Value "+GlucoseValue);
        }

        /// <summary>
        /// The row has fourteen columns, matching the header: date, time, glucose and flags, then
        /// N/A for Sensor ID, for the five ADC columns and for both accelerometer columns, then the
        /// record number. Passing false prefixes the header; an exception is logged and the partial
        /// line is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus) //Check the Size()Value when declaring new member variables in the Short and Long classes.
        {
            string csvLine = "";
            try
            {
                if (!headerStatus)
                {
                    //Header for columns in .csv for this event
                    string thisRowHeader = GetEventTypeHeader();
                    csvLine= thisRowHeader;
                }
                
                csvLine += "RAWSENSOR,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + Convert.ToString(GlucoseValue) + ",";
                csvLine = csvLine + Convert.ToString(GlucoseAlertFlag) + ",";
                csvLine += "N/A,";//Sensor ID is not available in Short log format, so instead displaying N/A here
                // Five placeholders, one for each ADC column in the header: Meas1, Meas2, Meas3,
                // Meas7 and Meas8.
                for (int loopindex = 0; loopindex < 5; loopindex++)
                {
                    csvLine += "N/A,";
                }
                csvLine += "N/A,"; //Accelerometer: Not available
                csvLine += "N/A"; //Temperature: Not available
                csvLine = csvLine + "," + GetRecordNumber();

            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e,"");
            }
            return (csvLine);
        }
        /// <summary>
        /// Keep this in step with Size and Offset if the layout changes.
        /// </summary>
        public UInt16 GetSize()
        {
            //Log event size = 3 + 2 + 2 + 2 + 1 = 10
            return (10);
        }
    }
}
