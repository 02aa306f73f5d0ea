/*
 * Decodes a binary log record whose parameter count is stored in the record itself, reads that
 * many four-byte slots into strings, and formats the result as a CSV row with an optional header
 * line. Before the loop runs, the count byte at offset 14 replaces the default of 52. Each slot's
 * position is computed from its index, not from a running offset. GetSize follows the decoded
 * count while GetMaxRecordSize assumes 52, and GetCSVLine writes every decoded slot and the record
 * number but no sensor ID column.
 */
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16MathematicalParameterEventEx : ILogEvent
    {
        /// <summary>
        /// Record number as decimal text; it stays empty when the constructor receives null.
        /// </summary>
        public String RecordNo = String.Empty;
        public String EventDate = String.Empty;
        public String EventTime = String.Empty;
        public String GlobalCounter = String.Empty;
        public String SensorID = String.Empty;
        /// <summary>
        /// The default of 52 stays only when the buffer is null; otherwise the constructor
        /// overwrites it from one byte, so it ranges from 0 to 255.
        /// </summary>
        public int NoOfParameter = 52;
        public List<string> MathParams = new List<string>();
        public int firmware_version = 0;
        /// <summary>
        /// Offsets resolve to RecordNo 0, EventDate 2, EventTime 4, GlobalCounter 6, SensorID 10,
        /// NoOfParameter 14 and MathParams 15.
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
        /// <summary>
        /// Private here, and it adds Parameters, the four-byte slot width used to place each slot
        /// and to compute both sizes.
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

        public Gen16MathematicalParameterEventEx(List<byte> eventBytes, Boolean needReverseRecordNo = false)
        {
            try
            {
                // A null buffer leaves empty strings, an empty MathParams and the default count of
                // 52.
                if (eventBytes == null)
                    return;

                List<byte> recordbytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);

                // On a little-endian machine bytes 01 02 read as 513, and as 258 once reversed.
                if (needReverseRecordNo) { recordbytes.Reverse(); }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordbytes.ToArray(), 0));
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate));
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime));
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                // The loop length comes from the count byte at offset 14; a count of 0 skips the
                // loop and leaves MathParams empty.
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[Offset.NoOfParameter]);

                for (int count = 0; count < NoOfParameter; count++)
                {
                    // Slot k starts at 15 + 4k, so slot 10 starts at byte 55; a count larger than
                    // the buffer holds makes BitConverter throw.
                    int temp_offset = Offset.MathParams + count * Size.Parameters;
                    string mathrecord = string.Empty;

                    // These five slots are written as full unsigned integers; no slot here is cut
                    // down to its low byte.
                    if (count == 0 || count == 22 || count == 25 || count==33 || count == 34)
                    {
                        mathrecord = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), temp_offset));
                    }
                    else
                    {
                        // All other slots are singles, formatted in the invariant culture.
                        mathrecord = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), temp_offset), CultureInfo.InvariantCulture);
                    }

                    MathParams.Add(mathrecord);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so construction does not complete.
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }
        public String GetRecordNumber()
        {
            return RecordNo;
        }
        public String GetDateEvent()
        {
            return EventDate;
        }
        public String GetTimeEvent()
        {
            return EventTime;
        }
        public String GetGlobalCounter()
        {
            return GlobalCounter;
        }
        /// <summary>
        /// Length follows the decoded count: 52 slots give 15 + 208 = 223 bytes, and 10 slots give
        /// 55.
        /// </summary>
        public UInt16 GetSize()
        {
            return (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.SensorID + Size.NoOfParameter + NoOfParameter * Size.Parameters);
        }

        /// <summary>
        /// Assumes 52 slots and so returns 223 whatever a record declares; a record declaring more
        /// slots is longer than this value.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.SensorID + Size.NoOfParameter + 52 * Size.Parameters);
        }

        public String GetEventType()
        {
            return "INVIVOCAL";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        /// <summary>
        /// Fixed column names ending with CRLF; unlike the other layouts, there is no Sensor ID
        /// column before Record#.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            String header = "";
            #region Header
            header = "INVIVOCAL,DATE,TIME,Global Counter,Phase,2ParamMop" +
            ",2ParamNMop,2ParamMopRoc,2ParamNMopRoc,2ParamKox" +
            ",2ParamDiffusionTimeSec,2ParamDiffusionConsumptionRatio" +
            ",2ParamFSMARD,RatioRefToOpacity0" +
            ",RatioRefToOpacity1,RatioRefToOpacity2,RatioOpacityMF0" +
            ",RatioOpacityMF1,RatioOpacityMF2,RatioOpacityMF1Roc,RatioKox,RatioMop" +
            ",RatioNMop,RatioDiffusionTimeSec,RatioDiffusionConsumptionRatio" +
            ",RatioFSMARD,DynamicAlgorithmDecision,MeasurementInterpolationRatio" +
            ",MARDBlindingValue,BlindingNValuesUsed,KdFactor,TissueThickness_um" +
            ",MSP,MSP.NormalizedMARD,MSP.NormalizedLc,MSP.NormalizedSignal,MSP.Responsivity,EOLmetric30by30" +
            ",CalibrationSearchCount,MDDMMopLowerBound,MDDMMopUpperBound,MDDMNMopLowerBound,MDDMNMopUpperBound" +
            ",RatioMopMF1LowerBound,RatioMopMF1UpperBound,Record#\r\n";
            #endregion
            return header;
        }

        public string GetEventDetails()
        {
            string eventDetails = string.Empty;
            try
            {
                eventDetails = "Record No  - " + RecordNo + " , Date  - " + EventDate + " , Time - " + EventTime + " , Sensor ID - " + SensorID;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }
            return eventDetails;
        }

        /// <summary>
        /// headerStatus false puts the header before the row. The number of parameter columns
        /// follows NoOfParameter, while the header's names are fixed.
        /// </summary>
        public string GetCSVLine(Boolean headerStatus)
        {
            string csvData = string.Empty;

            try
            {
                if (!headerStatus)
                {
                    String container = GetEventTypeHeader();
                    csvData = container;
                }
                csvData += "INVIVOCAL,";
                csvData += EventDate + ",";
                csvData += EventTime + ",";
                csvData += GetGlobalCounter();
                // After a null-input construction the count is still 52 but MathParams is empty,
                // so the first index throws and the catch returns what was built so far.
                for (int count = 0; count < NoOfParameter; count++)
                {
                    csvData += "," + MathParams[count];
                }
                // The record number is written last, under the Record# column.
                csvData += "," + GetRecordNumber();
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e, "");
            }

            return csvData;
        }
    }
}
