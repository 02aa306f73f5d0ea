/*
 * Decodes one binary mathematical-parameter log record into display strings and renders it as a
 * CSV row or a one-line summary. The constructor reads fixed-width fields at positions taken from
 * the nested Size and Offset tables, then a count byte, then that many 4-byte parameters, each
 * turned into text as either an unsigned integer or a float. The getters, GetSize and GetCSVLine
 * read only the fields the constructor filled, so their results reflect the record only after
 * construction has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16MathematicalParameterEvent : ILogEvent
    {

        /// <summary>
        /// Byte widths of the record fields; Parameters is the width of one entry in the parameter
        /// block, not of the whole block.
        /// </summary>
        private static class Size

        {
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int SensorID = 4;
            public static readonly int NoOfParameter = 1;
            public static readonly int Parameters = 4;

        }

        /// <summary>
        /// Each offset is the previous offset plus the previous field's width, giving RecordNo 0,
        /// EventDate 2, EventTime 4, SensorID 6, NoOfParameter 10 and MathParams 11. Static
        /// initializers run in textual order, so moving a line above the one it depends on would
        /// make it read 0.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int SensorID = Size.EventTime + EventTime;
            public static readonly int NoOfParameter = Size.SensorID + SensorID;
            public static readonly int MathParams = Size.NoOfParameter + NoOfParameter;
        }
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string SensorID = string.Empty;
        /// <summary>
        /// Holds only until the constructor overwrites it with the record's count byte. It stays in
        /// effect when eventBytes is null, and both GetSize and GetCSVLine depend on it.
        /// </summary>
        public int NoOfParameter = 29;
        public List<string> MathParams = new List<string>();
        public int firmware_version = 0;

        /// <summary>
        /// Null input returns without parsing and leaves the empty defaults. Input too short for a
        /// field makes GetRange or BitConverter throw, and the exception is logged and rethrown, so
        /// the caller never receives a partly parsed object.
        /// </summary>
        public Gen16MathematicalParameterEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (null == eventBytes) return;

                List<byte> recordNoList = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                // Only the two record-number bytes can be reversed. The date, time, sensor ID and
                // parameters are always read in BitConverter's host byte order.
                if (needReverseRecordNo)
                {
                    recordNoList.Reverse();
                }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNoList.ToArray(), 0));
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.SensorID));
                // The count is one unsigned byte, so at most 255 parameters are read, and their
                // whole block must fit inside eventBytes.
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[Offset.NoOfParameter]);

                for (int i = 0; i < NoOfParameter; i++)
                {
                    // Parameters are packed back to back, so entry 2 starts at 11 + 2*4 = 19.
                    int start = Offset.MathParams + (i * 4);
                    string temp = string.Empty;

                    // These three positions are rendered as unsigned decimal integers. Every other
                    // position reinterprets the same four bytes as a 32-bit float.
                    if (i == 0 ||
                        i == 17 ||
                        i == 19)
                    {
                        temp = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), start));
                    }
                    else
                    {
                        // InvariantCulture keeps '.' as the decimal separator, so a value like 1.5
                        // never becomes "1,5", which would split a CSV column.
                        temp = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), start), CultureInfo.InvariantCulture);
                    }
                    MathParams.Add(temp);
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

        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        /// <summary>
        /// The result depends on the parsed count. For example, 29 parameters give 2+2+2+4+1 = 11
        /// header bytes plus 29*4, which is 127.
        /// </summary>
        public UInt16 GetSize()
        {
            return (UInt16)(Size.RecordNo +
                           Size.EventDate +
                           Size.EventTime +
                           Size.SensorID +
                           Size.NoOfParameter + (NoOfParameter * Size.Parameters));
        }

        /// <summary>
        /// Fixed upper bound for 52 parameters, 11 + 52*4 = 219 bytes. It needs no instance.
        /// </summary>
        static public new UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo +
                          Size.EventDate +
                          Size.EventTime +
                          Size.SensorID +
                          Size.NoOfParameter + (52 * Size.Parameters));
        }

        public string GetEventType()
        {
            return "INVIVOCAL";
        }
        public virtual string GetEventValue()
        {
            return String.Empty;
        }
        public virtual string GetEventTypeHeader()
        {
               return "INVIVOCAL,DATE,TIME,Phase,2PARAMMOP,2PARAMNMOP,2PARAMDIFFUSIONTIMESEC,2PARAMDIFFUSIONCONSUMPTIONRATIO,2PARAMFSMARD,RATIOREFTOOPACITY0,RATIOREFTOOPACITY1,RATIOREFTOOPACITY2,RATIOOPACITYMF0,RATIOOPACITYMF1,RATIOOPACITYMF2,RATIOMOP,RATIONMOP,RATIODIFFUSIONTIMESEC,RATIODIFFUSIONCONSUMPTIONRATIO,RATIOFSMARD,DYNAMICALGORITHMDECISION,MARDBLINDINGVALUE,BLINDINGNVALUESUSED,KDFACTOR,TISSUETHICKNESS_UM,TEMPERATURESENSITIVITYCSNSIG,TEMPERATURESENSITIVITYCSNREF,MSP,MSP.NORMALIZEDMARD,MSP.NORMALIZEDLC,MSP.NORMALIZEDSIGNAL,MSP.RESPONSIVITY,Record#\r\n";
        }
        public string GetEventDetails()
        {
            string theLogString = string.Empty;
            try
            {
                theLogString = "Record No  - " + RecordNo + " , Date  - " + EventDate + " , Time - " + EventTime + " , Sensor ID - " + SensorID;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return theLogString;
        }

        /// <summary>
        /// When headerStatus is false, the header text (ending in CRLF) comes first, so the caller
        /// gets the header and the first row in one string. The row itself has no line ending.
        /// MathParams values follow TIME in index order, and the record number closes the row. If
        /// MathParams has fewer than NoOfParameter entries, as after null input, the indexing
        /// throws, the error is logged and the partly built line is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                if (false == headerStatus)
                {
                    string headerCsvLine = GetEventTypeHeader();
                    csvLine = headerCsvLine;
                }

                csvLine += "INVIVOCAL,";
                csvLine += EventDate + ",";
                csvLine += EventTime;
                for (int i = 0; i < NoOfParameter; i++)
                {
                    csvLine += "," + MathParams[i];
                }
                csvLine += "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return csvLine;
        }
    }
}
