/*
 * Decodes a 41-byte long-form record into text and writes it as a RAWVENICESENSOR CSV row. The
 * record holds a record number, date, time, sensor ID, set number, page 0 CRC and thirteen 16-bit
 * ADC measurements. The constructor decodes all fields. ADCcount drives both the decoding loop and
 * the header's measurement columns, so the row and the header stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class VeniceGlucoseLongEvent : ILogEvent
    {
        private static class Size
        {
            public const UInt16 RecordNo = 3;
            public const UInt16 SensorReadDate = 2;
            public const UInt16 SensorReadTime = 2;
            public const UInt16 SensorID = 4;
            public const UInt16 SetNumber = 2;
            public const UInt16 Page0CRC = 2;
            /// <summary>
            /// Equals ADCcount times ADCentrySize, that is 13 × 2.
            /// </summary>
            public const UInt16 ADCmeasurements = 26; //"13 * ADCentrySize" doesn't work 
        }

        private const UInt16 ADCcount = 13; //Measurement count
        private const UInt16 ADCentrySize = 2;


        /// <summary>
        /// Positions follow Size back to back. The measurements start at 15 and take 26 bytes,
        /// ending the record at 41.
        /// </summary>
        private static class Offset
        {
            public const UInt16 RecordNo = 0;
            public const UInt16 SensorReadDate = 3;
            public const UInt16 SensorReadTime = 5;
            public const UInt16 SensorID = 7;
            public const UInt16 SetNumber = 11;
            public const UInt16 Page0CRC = 13;
            public const UInt16 ADCmeasurements = 15;
        }

        public string RecordNo = System.String.Empty;
        public string SensorReadDate = System.String.Empty;
        public string SensorReadTime = System.String.Empty;
        public string SensorID = System.String.Empty;
        public string SetNumber = System.String.Empty;
        public string Page0CRC = System.String.Empty;
        /// <summary>
        /// The constructor fills this in measurement order, with one decimal string per entry.
        /// </summary>
        public List<string> ADCmeasurements = new List<string>();

        /// <summary>
        /// Needs at least 41 bytes; shorter input throws, and the exception is logged and rethrown.
        /// needReverseRecordNo flips only the three record-number bytes, the same as in the long
        /// sensor record.
        /// </summary>
        public VeniceGlucoseLongEvent(List<Byte> eventBytes, Boolean needReverseRecordNo = false)
        {
            try
            {
                List<Byte> tempRecordNo = eventBytes.GetRange(0, 3);
                if (needReverseRecordNo)
                {
                    tempRecordNo.Reverse();
                }
                tempRecordNo.Add(0);
                RecordNo = Convert.ToString(BitConverter.ToUInt32(tempRecordNo.ToArray(), 0));
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                SetNumber = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SetNumber));
                Page0CRC = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.Page0CRC));
                for (int iIndex = 0; iIndex < ADCcount; iIndex++)
                {
                    // Measurement i sits at offset 15 + 2i, so the last one (i = 12) reads bytes
                    // 39 and 40.
                    string ADCmeasurement = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCmeasurements + iIndex * ADCentrySize));
                    ADCmeasurements.Add(ADCmeasurement);
                }

            }
            catch (Exception ee)
            {

                CommLibraryLogger.ErrorDump(ee, "");
                throw;
            }
        }

        public string GetRecordNumber()
        {
            return (RecordNo);
        }
        public string GetDateEvent()
        {
            return (SensorReadDate);
        }
        public string GetTimeEvent()
        {
            return (SensorReadTime);
        }
        public virtual string GetEventType()
        {
            return ("RAWVENICESENSOR");
        }
        /// <summary>
        /// Six fixed columns, then ADC meas 1 to 13, then Record #, for twenty columns in all.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            //Header for columns in .csv for this event
            string csvLine = "RAWVENICESENSOR,MM/DD/YYYY,HH:MM:SS,Sensor ID,Set number,Page 0 CRC,";
            for (Int32 ii = 0; ii < ADCcount; ii++)
            {
                csvLine += string.Format("ADC meas {0},", ii + 1);
            }
            csvLine += "Record #\r\n";
            return (csvLine);
        }
        public virtual string GetEventDetails()
        {
            throw new NotImplementedException("Venice log GetEventDetails not implemented");
        }

        /// <summary>
        /// Each measurement is followed by a comma, and the record number closes the row, which
        /// gives the same twenty columns as the header. Passing false prefixes the header; an
        /// exception is logged and the partial line is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";
            try
            {
                if (!headerStatus)
                {
                    //Header for columns in .csv for this event
                    string thisRowHeader = GetEventTypeHeader();
                    csvLine = thisRowHeader;
                }

                csvLine += "RAWVENICESENSOR,";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + SensorID + ",";
                csvLine = csvLine + SetNumber + ",";
                csvLine = csvLine + Page0CRC + ",";
                // The lambda appends to the captured local csvLine, so measurements are added in
                // list order.
                ADCmeasurements.ForEach(x => csvLine = csvLine + x + ",");
                csvLine = csvLine + GetRecordNumber();
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }
            return (csvLine);
        }

        public static UInt16 GetMaxRecordSize()
        {
            //Log event size = 3 + 2 + 2 + 4 + 2 + 2 + 26 = 41
            return (41);

        }
        /// <summary>
        /// Delegates to GetMaxRecordSize so the two values cannot disagree.
        /// </summary>
        public UInt16 GetSize()
        {
            return (GetMaxRecordSize());
        }
    }
}
