/*
 * Decodes a mathematical-parameter log record that also carries a 4-byte global counter, and
 * renders it as a CSV row or a one-line summary. The constructor walks the record once, using the
 * nested Size and Offset tables: it reads the fixed header fields, then a count byte, then that
 * many 4-byte parameters, each rendered as either an unsigned integer or a float. GetSize,
 * GetGlobalCounter and GetCSVLine read only the fields the constructor set, so they describe the
 * record only after construction has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16MathematicalParameterEvent60205 : ILogEvent
    {

        /// <summary>
        /// Byte widths of each field; Parameters is the size of one parameter entry, and the block
        /// size is that times the parsed count.
        /// </summary>
        private static class Size

        {
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            public static readonly int NoOfParameter = 1;
            public static readonly int Parameters = 4;

        }

        /// <summary>
        /// Offsets accumulate in declaration order: RecordNo 0, EventDate 2, EventTime 4,
        /// GlobalCounter 6, SensorID 10, NoOfParameter 14, MathParams 15. Static initializers run
        /// top to bottom, so reordering these lines would let an offset read 0 from one not yet
        /// set.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int GlobalCounter = Size.EventTime + EventTime;
            public static readonly int SensorID = Size.GlobalCounter + GlobalCounter;
            public static readonly int NoOfParameter = Size.SensorID + SensorID;
            public static readonly int MathParams = Size.NoOfParameter + NoOfParameter;
        }
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string GlobalCounter = string.Empty; 
        public string SensorID = string.Empty;
        /// <summary>
        /// A default that the constructor replaces with the record's count byte. It survives only
        /// when eventBytes is null, and GetSize and GetCSVLine both use it.
        /// </summary>
        public int NoOfParameter = 29;
        public List<string> MathParams = new List<string>();
        public int firmware_version = 0;

        /// <summary>
        /// A null list returns at once and leaves the empty defaults. A list too short for any
        /// field makes GetRange or BitConverter throw, and the exception is logged and rethrown, so
        /// no partly parsed object reaches the caller.
        /// </summary>
        public Gen16MathematicalParameterEvent60205(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (null == eventBytes) return;

                List<byte> recordNoList = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                // Reversal touches only the two record-number bytes. The global counter, sensor ID
                // and parameters are always read in BitConverter's host byte order.
                if (needReverseRecordNo)
                {
                    recordNoList.Reverse();
                }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNoList.ToArray(), 0));
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                // The counter's four bytes lie between the time and the sensor ID, which shifts
                // every later field four bytes further along than in a record without a counter.
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.SensorID));
                // One unsigned byte, so at most 255 parameters, and the block they occupy must fit
                // in eventBytes.
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[Offset.NoOfParameter]);

                for (int i = 0; i < NoOfParameter; i++)
                {
                    // For example, entry 17 starts at 15 + 17*4 = 83.
                    int start = Offset.MathParams + (i * 4);
                    string temp = string.Empty;

                    // Positions 0, 17, 19, 33 and 34 are rendered as unsigned decimal integers,
                    // and every other position as a float from the same four bytes. Indices 33 and
                    // 34 only come into play when the count byte is larger than them.
                    if (i == 0 || 
                        i == 17 ||
                        i == 19 ||
                        i == 33 ||
                        i == 34)
                    {
                        temp = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), start));
                    }
                    else
                    {
                        // InvariantCulture keeps '.' as the decimal point, so a float never adds a
                        // comma inside a CSV field.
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
            return GlobalCounter;
        }

        /// <summary>
        /// The size follows the parsed count. For example, 29 parameters give 15 header bytes +
        /// 29*4 = 131.
        /// </summary>
        public UInt16 GetSize()
        {
            return(UInt16) (Size.RecordNo + 
                           Size.EventDate +
                           Size.EventTime +
                           Size.GlobalCounter +
                           Size.SensorID + 
                           Size.NoOfParameter + (NoOfParameter * Size.Parameters));
        }

        /// <summary>
        /// Fixed ceiling for 52 parameters, 15 + 52*4 = 223 bytes. It needs no instance.
        /// </summary>
        static public new UInt16 GetMaxRecordSize()
        {
            return(UInt16) (Size.RecordNo +  
                          Size.EventDate + 
                          Size.EventTime +
                          Size.GlobalCounter +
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
            return "INVIVOCAL,DATE,TIME,Global Counter,Phase,2PARAMMOP,2PARAMNMOP,2PARAMDIFFUSIONTIMESEC,2PARAMDIFFUSIONCONSUMPTIONRATIO,2PARAMFSMARD,RATIOREFTOOPACITY0,RATIOREFTOOPACITY1,RATIOREFTOOPACITY2,RATIOOPACITYMF0,RATIOOPACITYMF1,RATIOOPACITYMF2,RATIOMOP,RATIONMOP,RATIODIFFUSIONTIMESEC,RATIODIFFUSIONCONSUMPTIONRATIO,RATIOFSMARD,DYNAMICALGORITHMDECISION,MARDBLINDINGVALUE,BLINDINGNVALUESUSED,KDFACTOR,TISSUETHICKNESS_UM,TEMPERATURESENSITIVITYCSNSIG,TEMPERATURESENSITIVITYCSNREF,MSP,MSP.NORMALIZEDMARD,MSP.NORMALIZEDLC,MSP.NORMALIZEDSIGNAL,MSP.RESPONSIVITY,Record#\r\n";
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
        /// When headerStatus is false, the header text (ending in CRLF) is put in front so the
        /// first call yields header plus row, and the row itself has no line ending. The global
        /// counter follows TIME, then the MathParams values in index order, then the record number.
        /// If MathParams is shorter than NoOfParameter, as after null input, the indexing throws,
        /// the error is logged and the partial line is returned.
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
                csvLine += EventTime + ",";
                csvLine += GetGlobalCounter();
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
