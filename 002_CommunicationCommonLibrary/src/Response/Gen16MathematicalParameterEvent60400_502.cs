/*
 * Decodes a fixed-layout binary log record of 106 four-byte math parameters into strings and
 * formats it as a CSV row, with a header line if asked. Field offsets build on the Size widths, so
 * the parameter block begins at byte 15. The constructor walks that block slot by slot and picks a
 * low-byte, unsigned or float reading by index. The results stay in public fields and MathParams,
 * which GetCSVLine and GetEventDetails read later; its layout matches the 122-slot class except
 * for the slot count and which indices hold integers.
 */
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// ILogEvent for a 439-byte record: 15 header bytes followed by 424 parameter bytes.
    /// </summary>
    public class Gen16MathematicalParameterEvent60400_502 : ILogEvent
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
        /// Fixed at 106 and used as the loop bound in the constructor and in GetCSVLine; 106 × 4 =
        /// 424.
        /// </summary>
        public int NoOfParameter = 106;
        public List<string> MathParams = new List<string>();
        /// <summary>
        /// 424 = 106 × 4; both size methods add this to the 15 header bytes.
        /// </summary>
        public static int TotalParameterSize = 424;

        /// <summary>
        /// Offsets resolve to RecordNo 0, EventDate 2, EventTime 4, GlobalCounter 6, SensorID 10,
        /// NoOfParameter 14 and MathParams 15; changing a width moves every later field.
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
        /// Header field widths in bytes; together they total 15.
        /// </summary>
        public static class Size
        {
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            public static readonly int NoOfParameter = 1;
        }

        public Gen16MathematicalParameterEvent60400_502(List<byte> eventBytes, Boolean needReverseRecordNo = false)
        {
            try
            {
                // A null buffer leaves empty strings and an empty MathParams behind.
                if (eventBytes == null)
                    return;

                // The record number is copied out on its own so that only it can be byte-swapped;
                // a buffer under two bytes throws here.
                List<byte> recordbytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);

                // On a little-endian machine bytes 10 00 read as 16, and as 4096 once reversed.
                if (needReverseRecordNo) { recordbytes.Reverse(); }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordbytes.ToArray(), 0));
                // Date and time are read as 16-bit values without reversal and turned into display
                // text by DateUtil.
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate));
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime));
                // Both are kept as decimal strings; GetCSVLine converts SensorID back to a number
                // to split it.
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                // The parameter block starts after the one-byte count, at offset 15.
                int tempOffset = Offset.MathParams;

                // Slot k starts at 15 + 4k; the last slot (k = 105) ends at byte 438, so a buffer
                // shorter than 439 bytes makes BitConverter throw.
                for (int count = 0; count < NoOfParameter; count++)
                {
                    string mathrecord = string.Empty;

                    // These five slots keep only the low byte of their 32-bit value, so 0x000000FF
                    // gives 255 and 0x00000100 gives 0.
                    if (count == 0 || //Phase
                        count == 2 || //Calibration Search Count
                        count == 30 ||//Dynamic Algorithm Decision - fsmard
                        count == 32 || //Blinding nValues used
                        count == 41 ) //in1CPD
                    {
                        mathrecord = Convert.ToString((byte)BitConverter.ToUInt32(eventBytes.ToArray(), tempOffset));
                        tempOffset += 4;
                    }
                    else if (count == 38)
                    {
                        mathrecord = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), tempOffset));
                        tempOffset += 4;
                    }
                    else
                    {
                        // Remaining slots are singles, formatted in the invariant culture.
                        mathrecord = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), tempOffset), CultureInfo.InvariantCulture);
                        tempOffset += 4;
                    }

                    // Adding in loop order makes MathParams[k] the text of slot k for GetCSVLine.
                    MathParams.Add(mathrecord);
                }
            }
            catch (Exception e)
            {
                // The failure is logged and then rethrown, so construction does not complete.
                CommLibraryLogger.ErrorDump(e, "");
                throw e;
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
        /// Fixed length: 15 header bytes + 424 = 439, the same value GetMaxRecordSize returns.
        /// </summary>
        public UInt16 GetSize()
        {
            return (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.SensorID + Size.NoOfParameter + TotalParameterSize);
        }

        /// <summary>
        /// Static, so the 439-byte length is known without decoding a record.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.SensorID + Size.NoOfParameter + TotalParameterSize);
        }

        /// <summary>
        /// Type tag; GetCSVLine writes the same literal as the first column of each row.
        /// </summary>
        public String GetEventType()
        {
            return "INVIVOCAL";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        /// <summary>
        /// Column names end with CRLF and follow the order GetCSVLine writes: type, date, time,
        /// counter, parameters, Sensor ID, Record#.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            String header = "";
            #region Header
            header = "INVIVOCAL,MM/DD/YYYY,HH:MM:SS,Global Counter,Phase,Measurement Interpolation Ratio" +
                ",Calibration Search Count,KdFactor,Tissue Thickness(um),1PGC kox,1PGC diffusion consumption ratio,1PGC diffusion time seconds" +
                ",1PGC opacityMF0,1PGC opacityMF1,1PGC opacityMF1 ROC,1PGC opacityMF2" +
                ",1PGC refToOpacity0,1PGC refToOpacity1,1PGC refToOpacity2,1PGC NMop,1PGC Mop,2PGC kox" +
                ",2PGC diffusion consumption ratio,2PGC diffusion time seconds,2PGC NMop,2PGC Mop" +
                ",2PGC NMop ROC,2PGC Mop ROC,SGC diffusion consumption ratio, SGC diffusion time seconds,SGC A1, SGC A2" +
                ",S1 FS ARD,S2 FS ARD,Dynamic algorithm decision,MARD Blinding value,Blinding nValues used,MSP,MSP.NormalizedMARD,MSP.NormalizedLc" +
                ",MSP.NormalizedSignal,MSP.Responsivity,EOL metric 30 by 30" +
                ",MSP.ResponsivityFiltered,MSP.ResponsivityROC,in1CPD,1PGC kox lower,1PGC kox upper,1PGC kox mean,1PGC kox variance,1PGC kox min.cost" +
                ",1PGC diffusion consumption ratio lower,1PGC diffusion consumption ratio upper,1PGC diffusion consumption ratio mean" +
                ",1PGC diffusion consumption ratio variance,1PGC diffusion time seconds lower,1PGC diffusion time seconds upper" +
                ",1PGC diffusion time seconds mean,1PGC diffusion time seconds variance,1PGC diffusion min.cost,1PGC opacityMF1 lower" +
                ",1PGC opacityMF1 upper,1PGC opacityMF1 mean,1PGC opacityMF1 variance,1PGC NMopEqualsMop lower,1PGC NMopEqualsMop upper" +
                ",1PGC NMopEqualsMop mean,1PGC NMopEqualsMop variance,1PGC core min.cost,2PGC kox lower,2PGC kox upper,2PGC kox mean" +
                ",2PGC kox variance,2PGC kox min.cost,2PGC diffusion consumption ratio lower,2PGC diffusion consumption ratio upper" +
                ",2PGC diffusion consumption ratio mean,2PGC diffusion consumption ratio variance,2PGC diffusion time seconds lower" +
                ",2PGC diffusion time seconds upper,2PGC diffusion time seconds mean,2PGC diffusion time seconds variance,2PGC diffusion min.cost" +
                ",2PGC NMop lower,2PGC NMop upper,2PGC NMop mean,2PGC NMop variance,2PGC Mop lower,2PGC Mop upper,2PGC Mop mean" +
                ",2PGC Mop variance,2PGC core min.cost,SGC diffusion consumption ratio lower,SGC diffusion consumption ratio upper" +
                ",SGC diffusion consumption ratio mean,SGC diffusion consumption ratio variance,SGC diffusion time seconds lower" +
                ",SGC diffusion time seconds upper,SGC diffusion time seconds mean,SGC diffusion time seconds variance,SGC diffusion min.cost" +
                ",SGC A1 lower,SGC A1 upper,SGC A1 mean,SGC A1 variance,SGC A2 lower" +
                ",SGC A2 upper,SGC A2 mean,SGC A2 variance,SGC core min.cost,Sensor ID,Record#\r\n";
            #endregion
            return header;
        }

        /// <summary>
        /// On any failure it logs the exception and returns an empty string.
        /// </summary>
        public string GetEventDetails()
        {
            string eventDetails = string.Empty;
            try
            {
                eventDetails = "Record No  - " + RecordNo + " , Date  - " + EventDate + " , Time - " + EventTime + " , Sensor ID - " + SensorID;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return eventDetails;
        }

        /// <summary>
        /// headerStatus false puts the CRLF-terminated header before the row; true returns the bare
        /// row, which carries no line ending.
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
                // After a null-input construction MathParams is empty, so this index throws and
                // the catch returns what was built, such as "INVIVOCAL,,," after any header.
                for (int count = 0; count < NoOfParameter; count++)
                {
                    csvData += "," + MathParams[count];
                }
                
                // An all-ones ID (UInt32.MaxValue) is written as N/A.
                if (Convert.ToUInt32(SensorID) == UInt32.MaxValue)
                {
                    csvData += ",N/A";
                }
                else
                {
                    // Other IDs split into a two-digit hex top byte and a decimal low 24 bits:
                    // 0xFF000001 becomes "(0xFF) 1" and 0x01FFFFFF becomes "(0x01) 16777215".
                    Byte sensorManufacturerVal = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xFF000000) >> 24);
                    String hexManufacturer = String.Format("{0:D2}", sensorManufacturerVal.ToString("X").PadLeft(2, '0'));
                    String decimalSiliconNo = (Convert.ToUInt32(SensorID) & 0x00FFFFFF).ToString();
                    csvData += (",(0x" + hexManufacturer + ") " + decimalSiliconNo);
                }

                // The record number is written last, under the Record# column.
                csvData += "," + GetRecordNumber();
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e,"");
            }

            return csvData;
        }
    }
}
