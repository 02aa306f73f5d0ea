/*
 * Decodes a mathematical-parameter log record with a global counter and a larger default parameter
 * set, and renders it as a CSV row or a short summary. The constructor reads the fixed header at
 * offsets built by the nested Size and Offset tables, then a count byte, then that many 4-byte
 * parameters. Five chosen positions become unsigned integers and the rest become floats. GetSize,
 * GetGlobalCounter and GetCSVLine use only what the constructor stored, so they are meaningful
 * only after a successful parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class Gen16MathematicalParameterEvent60300 : ILogEvent
    {

        /// <summary>
        /// Widths in bytes. Parameters is one entry's width, and the whole block is that times the
        /// count read from the record.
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
        /// Offsets build on each other in textual order: RecordNo 0, EventDate 2, EventTime 4,
        /// GlobalCounter 6, SensorID 10, NoOfParameter 14, MathParams 15. Because static
        /// initializers run top to bottom, an offset placed above the one it uses would see 0.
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
        /// Replaced by the record's count byte during parsing. The default 41 remains only when
        /// eventBytes is null, and it then drives GetSize and the loop in GetCSVLine.
        /// </summary>
        public int NoOfParameter = 41;
        public List<string> MathParams = new List<string>();
        public int firmware_version = 0;

        /// <summary>
        /// A null list returns immediately with empty fields. A list too short for a field makes
        /// GetRange or BitConverter throw, and the exception is logged and rethrown, so the caller
        /// never holds a partly filled record.
        /// </summary>
        public Gen16MathematicalParameterEvent60300(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (null == eventBytes) return;

                List<byte> recordNoList = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                // Only the record number's two bytes can be reversed. Every other multi-byte field
                // is always read in BitConverter's host byte order.
                if (needReverseRecordNo)
                {
                    recordNoList.Reverse();
                }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNoList.ToArray(), 0));
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.SensorID));
                // The count is one unsigned byte, so at most 255 parameters, and the block they
                // occupy must lie within eventBytes.
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[Offset.NoOfParameter]);

                for (int i = 0; i < NoOfParameter; i++)
                {
                    // Example: entry 22 starts at 15 + 22*4 = 103.
                    int start = Offset.MathParams + (i * 4);
                    string temp = string.Empty;

                    // Positions 0, 22, 25, 33 and 34 are rendered as unsigned decimal integers,
                    // and every other position as a float from the same four bytes. These index
                    // choices differ from the other parameter layouts, so entries cannot be
                    // carried over between them by position.
                    if (i == 0 ||
                        i == 22 ||
                        i == 25 ||
                        i == 33 ||
                        i == 34)
                    {
                        temp = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), start));
                    }
                    else
                    {
                        // InvariantCulture forces '.' as the decimal point, so a float never adds
                        // a comma inside a CSV field.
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
        /// The size follows the parsed count. For example, the default 41 parameters give 15 header
        /// bytes + 41*4 = 179.
        /// </summary>
        public UInt16 GetSize()
        {
            return (UInt16)(Size.RecordNo +
                           Size.EventDate +
                           Size.EventTime +
                           Size.GlobalCounter +
                           Size.SensorID +
                           Size.NoOfParameter + (NoOfParameter * Size.Parameters));
        }

        /// <summary>
        /// Fixed ceiling for 52 parameters, 15 + 52*4 = 223 bytes, independent of any instance.
        /// </summary>
        static public new UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo +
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
            return "INVIVOCAL,DATE,TIME,Global Counter,Phase,2ParamMop,2ParamNMop,2ParamMopRoc,2ParamNMopRoc,2ParamKox,2ParamDiffusionTimeSec,2ParamDiffusionConsumptionRatio,2ParamFSMARD,RatioRefToOpacity0,RatioRefToOpacity1,RatioRefToOpacity2,RatioOpacityMF0,RatioOpacityMF1,RatioOpacityMF2,RatioOpacityMF1Roc,RatioKox,RatioMop,RatioNMop,RatioDiffusionTimeSec,RatioDiffusionConsumptionRatio,RatioFSMARD,DynamicAlgorithmDecision,MeasurementInterpolationRatio,MARDBlindingValue,BlindingNValuesUsed,KdFactor,TissueThickness_um,MSP,MSP.NormalizedMARD,MSP.NormalizedLc,MSP.NormalizedSignal,MSP.Responsivity,EOLmetric30by30,CalibrationSearchCount,MDDMMopLowerBound,MDDMMopUpperBound,MDDMNMopLowerBound,MDDMNMopUpperBound,RatioMopMF1LowerBound,RatioMopMF1UpperBound,Record#\r\n";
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
        /// When headerStatus is false, the header text (ending in CRLF) is prepended, so the first
        /// call returns header and row together, and the row itself carries no line ending. The
        /// global counter follows TIME, then the MathParams values in index order, then the record
        /// number. If MathParams holds fewer than NoOfParameter entries, as after null input,
        /// indexing throws, the error is logged and the partial line is returned.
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
