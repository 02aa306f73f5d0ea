/*
 * Decodes an in-vivo calibration record made of a fixed header and a variable list of 32-bit float
 * parameters. It has no base class, so it parses the record number, date, time, sensor ID and
 * parameter count itself, using the layout in the nested Size and Offset tables. The parsed count
 * drives GetSize, the parse loop and the CSV columns, so a record's length depends on its own
 * contents. GetMaxRecordSize gives the largest possible record, 52 parameters, for callers that
 * must size a buffer before parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class MathematicalParameterEvent : ILogEvent
    {
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string SensorID = string.Empty;
        /// <summary>
        /// The default 17 is replaced by the count byte in the record when bytes are given; GetSize
        /// and GetCSVLine both read this field.
        /// </summary>
        public int NoOfParameter = 17;
        public List<float> MathParams = new List<float>();
        /// <summary>
        /// Initialised to 0 and not assigned anywhere in this class.
        /// </summary>
        public int firmware_version = 0;

        public MathematicalParameterEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null)
                    return;

                // Copies the first two bytes into their own list so they can be reversed without
                // changing eventBytes.
                List<byte> recordno = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);

                if (needReverseRecordNo == true)
                {
                    // BitConverter reads in machine byte order, so reversing swaps the two bytes:
                    // on a little-endian machine 0x01,0x02 reads as 513, reversed as 258.
                    recordno.Reverse();
                }

                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordno.ToArray(), 0));
                // Date and time are two-byte values at offsets 2 and 4, converted to display text
                // by DateUtil.
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), (int)Offset.EventTime), false);
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.SensorID));
                // The count is one byte at offset 10, so it ranges from 0 to 255.
                NoOfParameter = Convert.ToByte(eventBytes.ToArray()[(int)Offset.NoOfParameter]);
                float value;
                for (int i = 0; i < NoOfParameter; i++)
                {
                    // Parameter i starts at 11 + 4 * i, so parameter 0 is at byte 11 and parameter
                    // 16 at byte 75. Running past the end of eventBytes throws, which is logged
                    // and rethrown.
                    uint data = BitConverter.ToUInt32(eventBytes.ToArray(), (int)Offset.MathParams + (i * 4));

                    if (data == 0)
                    {
                        value = 0;
                    }
                    else
                    {
                        // GetBytes followed by ToSingle reinterprets the same four bytes as an
                        // IEEE 754 float with no numeric conversion; 0x3F800000, for example,
                        // becomes 1.0.
                        value = BitConverter.ToSingle(BitConverter.GetBytes(data), 0);
                    }
                    MathParams.Add(value);

                }
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
                // Rethrows after logging so the caller still sees the parse failure.
                throw exc;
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
        /// Always empty, because this record type has no global counter.
        /// </summary>
        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        public ushort GetSize()
        {
            // Depends on the parsed count: 17 parameters give 2 + 2 + 2 + 4 + 1 + 17 * 4 = 79
            // bytes.
            return (ushort)(Size.RecordNo +
                            Size.EventDate +
                            Size.EventTime +
                            Size.SensorID +
                            Size.NoOfParameter +
                            (NoOfParameter * Size.Parameters));
        }

        /// <summary>
        /// Fixed bound of 52 parameters: 11 + 52 * 4 = 219 bytes.
        /// </summary>
        public static ushort GetMaxRecordSize()
        {
            return (ushort)(Size.RecordNo +
                            Size.EventDate +
                            Size.EventTime +
                            Size.SensorID +
                            Size.NoOfParameter +
                            (52 * Size.Parameters));
        }

        public string GetEventType()
        {
            return "INVIVOCAL";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string header = "";
            // Names seventeen parameter columns between TIME and Record#, the same number as the
            // default NoOfParameter.
            header = "INVIVOCAL,DATE,TIME,MOP,NMOP,RATIOREFTOOPACITY0,RATIOREFTOOPACITY1,RATIOREFTOOPACITY2,RATIOOPACITYMF0,RATIOOPACITYMF1,RATIOOPACITYMF2,KDFACTOR,TISSUETHICKNESS_UM,TEMPERATURESENSITIVITYCSNSIG,TEMPERATURESENSITIVITYCSNREF,MSP,MSP.NORMALIZEDMARD,MSP.NORMALIZEDLC,MSP.NORMALIZEDSIGNAL,MSP.RESPONSIVITY,Record#\r\n";
            return header;
        }

        public string GetEventDetails()
        {
            string details = string.Empty;
            try
            {
                details = "Record No  - " + RecordNo +
                    " , Date  - " + EventDate +
                    " , Time - " + EventTime +
                    " , Sensor ID - " + SensorID;
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return details;
        }

        /// <summary>
        /// A false headerStatus puts the CRLF-terminated header first. One comma-separated value is
        /// written for each parsed parameter, then the record number. Any exception is logged and
        /// the partial line is returned.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                if (headerStatus == false)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }
                csvLine += "INVIVOCAL,";
                csvLine = csvLine + EventDate + ",";
                csvLine += EventTime;
                for (int x = 0; x < NoOfParameter; x++)
                {
                    // Floats use the invariant culture's ToString, so a decimal comma cannot split a
                    // value into two CSV fields.
                    csvLine = csvLine + "," + MathParams[x].ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                csvLine = csvLine + "," + GetRecordNumber();
            }
            catch (Exception exc)
            {
                CommLibraryLogger.ErrorDump(exc);
            }
            return csvLine;
        }

        static class Size
        {
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int SensorID = 4;
            public static readonly int NoOfParameter = 1;
            public static readonly int Parameters = 4;
        }

        static class Offset
        {
            /// <summary>
            /// Layout: record number 0, date 2, time 4, sensor ID 6, count 10, parameters from 11.
            /// </summary>
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int SensorID = Size.EventTime + EventTime;
            public static readonly int NoOfParameter = Size.SensorID + SensorID;
            public static readonly int MathParams = Size.NoOfParameter + NoOfParameter;
        }

    }
}
