/*
 * Decodes a variable-length in vivo calibration parameter record. The record has a header with a
 * record number, date, time, a four-byte sensor ID and a parameter count, followed by that many
 * four-byte floating-point values. The constructor fills the public fields and the MathParams
 * list. GetSize and GetCSVLine both depend on the count read there, so the object must be built
 * before either is used. The CSV row lists the date, the time, each parameter in order and the
 * record number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MathematicalParameterEvent : ILogEvent
    {
        #region "Offset"

        static class Offset
        {
            public static readonly ushort RecordNo = 0;
            public static readonly ushort EventDate = 2;
            public static readonly ushort EventTime = 4;
            public static readonly ushort SensorID = 6;
            public static readonly ushort NoOfParameter = 10;
            public static readonly ushort MathParams = 11;
        }
        #endregion "Offset"

        #region "Size"

        static class Size
        {
            public static readonly ushort RecordNo = 2;
            public static readonly ushort EventDate = 2;
            public static readonly ushort EventTime = 2;
            public static readonly ushort SensorID = 4;
            public static readonly ushort NoOfParameter = 1;
            public static readonly ushort Parameters = 4;
        }
        #endregion "Size"

        /// <summary>
        /// Parameter count from byte 10; it drives both the constructor loop and the record size.
        /// </summary>
        public int NoOfParameter ;
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string SensorID = string.Empty;

        public List<float> MathParams = new List<float>();

        /// <summary>
        /// Needs 11 + 4 × count bytes; a shorter list throws in BitConverter, and the exception is
        /// logged and rethrown.
        /// </summary>
        public MathematicalParameterEvent(List<byte> eventBytes, 
          bool needReverseRecordNo = false)
        {
            try
            {
                List<byte> arrRecordNo = eventBytes.GetRange(0, 2);
                if (needReverseRecordNo) arrRecordNo.Reverse();

                RecordNo = Convert.ToString(BitConverter.ToUInt16(arrRecordNo.ToArray(), 0));
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), 2), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 4),false);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), 6));
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[10]);

                for (int i = 0; i < NoOfParameter; i++)
                {
                    float fValue;
                   
                    // Parameter i starts at 11 + 4i, so the third parameter (i = 2) starts at byte
                    // 19.
                    uint uiValue = BitConverter.ToUInt32(eventBytes.ToArray(), 11 + (i * 4));

                    if (uiValue == 0)
                    {
                        fValue = 0;
                    }
                    else
                    {

                        // Round-trips the UInt32 through GetBytes so its bits are reinterpreted as
                        // an IEEE 754 single rather than converted numerically.
                        fValue = BitConverter.ToSingle(BitConverter.GetBytes(uiValue), 0);
                    }
                    MathParams.Add(fValue);
                }

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return EventDate;
        }

        public string GetTimeEvent()
        {
            return EventTime;
        }

        /// <summary>
        /// Variable size: a count of 3 gives 11 + 12 = 23 bytes.
        /// </summary>
        public ushort GetSize()
        {
            return (ushort)(11 + (NoOfParameter * 4));
        }

        /// <summary>
        /// The largest size, for 52 parameters: 11 + 208 = 219.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return 11 + (52 * 4);
        }

        public string GetEventType()
        {
            return "INVIVOCAL";
        }

        /// <summary>
        /// The header names seventeen parameter columns between TIME and Record#, so data rows line
        /// up with it when a record carries seventeen values.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            //Overload this method in child class
            string eventCSV = "INVIVOCAL,DATE,TIME,MOP,NMOP,RATIOREFTOOPACITY0,RATIOREFTOOPACITY1,RATIOREFTOOPACITY2,RATIOOPACITYMF0,"
                + "RATIOOPACITYMF1,RATIOOPACITYMF2,KDFACTOR,TISSUETHICKNESS_UM,TEMPERATURESENSITIVITYCSNSIG,TEMPERATURESENSITIVITYCSNREF,"
                + "MSP,MSP.NORMALIZEDMARD,MSP.NORMALIZEDLC,MSP.NORMALIZEDSIGNAL,MSP.RESPONSIVITY,Record#" + "\r\n";

            return eventCSV;
        }

        /// <summary>
        /// SensorID appears only in these details, not in the CSV row.
        /// </summary>
        public string GetEventDetails()
        {
            string eventDetails = string.Empty;

            try
            {
                eventDetails = "Record No  - " + RecordNo +
                    " , Date  - " + EventDate +
                    " , Time - " + EventTime +
                    " , Sensor ID - " + SensorID;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return eventDetails;
        }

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

                csv += "INVIVOCAL,";
                csv += EventDate + ",";
                csv += EventTime;

                // Writes exactly NoOfParameter values, one per column, in the order they were
                // read.
                for (int i = 0; i < NoOfParameter; i++)
                {
                    csv += "," + MathParams[i].ToString();
                }
                 csv+= "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return csv;
        }
    }
}
