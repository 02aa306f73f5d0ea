/*
 * Decodes two layouts of raw sensor records, a 41-byte form and a 78-byte form, into display
 * strings and raw ADC readings, and writes each as a RAWVENICESENSOR CSV row. In each class,
 * Offset derives byte positions from the Size table. The bool constructor decodes every field; the
 * culture constructor decodes only the date and time, using the given culture or en-US. Record
 * numbers are three bytes padded to 32 bits before conversion, and identifier bytes are reversed
 * before being formatted as text. A call with only the list matches both constructors equally, so
 * callers pass a second argument to choose one.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using System.Globalization;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Raw Venice Sensor
    /// </summary>
    public class VeniceGlucoseLongEvent : ILogEvent
    {
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string SensorID = string.Empty;
        public string SetNumber = string.Empty;
        public string Page0CRC = string.Empty;
        public string AsicID = string.Empty;
        /// <summary>
        /// The bool constructor fills this in record order. It stays empty after the culture
        /// constructor.
        /// </summary>
        public List<string> ADCmeasurements = new List<string>();
        public int firmware_version = 0;
        /// <summary>
        /// Thirteen 16-bit ADC readings follow the header fields.
        /// </summary>
        private const ushort ADCcount = 13;
        private const ushort ADCentrySize = 2;

        private static class Offset
        {
            public static readonly int RecordNo;
            public static readonly int SensorReadDate;
            public static readonly int SensorReadTime;
            public static readonly int SensorID;
            public static readonly int SetNumber;
            public static readonly int Page0CRC;
            public static readonly int ADCmeasurements;

            /// <summary>
            /// Offsets come out as 0, 3, 5, 7, 11, 13 and 15. Reading Size here runs its static
            /// constructor first, so the widths exist before they are summed.
            /// </summary>
            static Offset()
            {
                RecordNo = 0;
                SensorReadDate = Size.RecordNo + RecordNo;
                SensorReadTime = Size.SensorReadDate + SensorReadDate;
                SensorID = Size.SensorReadTime + SensorReadTime;
                SetNumber = Size.SensorID + SensorID;
                Page0CRC = Size.SetNumber + SetNumber;
                ADCmeasurements = Size.Page0CRC + Page0CRC;
            }
        }

        private static class Size
        {
            public static readonly int RecordNo;
            public static readonly int SensorReadDate;
            public static readonly int SensorReadTime;
            public static readonly int SensorID;
            public static readonly int SetNumber;
            public static readonly int Page0CRC;
            public static readonly int ADCmeasurements;

            static Size()
            {
                // The sizes total 41 bytes, which is what GetMaxRecordSize returns.
                RecordNo = 3;
                SensorReadDate = 2;
                SensorReadTime = 2;
                SensorID = 4;
                SetNumber = 2;
                Page0CRC = 2;
                ADCmeasurements = (ADCcount * ADCentrySize); // 26
            }
        }

        public VeniceGlucoseLongEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list leaves every field empty and the ADC list with no entries.
                if (eventBytes == null) return;

                // Takes the three record-number bytes; reversal puts them in the other order
                // before conversion.
                var valueBytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    valueBytes.Reverse();
                }

                // Append a 4th byte at the end to make it a 32 bit number.
                valueBytes.Add(0);

                // With the zero as the high byte on a little-endian machine, bytes 01 02 03 give
                // 197121 as read and 66051 when reversed.
                RecordNo = Convert.ToString(BitConverter.ToUInt32(valueBytes.ToArray(), 0));
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);
                // SensorID, SetNumber and Page0CRC are kept as decimal text, but the CSV row only
                // uses AsicID, which is built from the same bytes.
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));
                SetNumber = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SetNumber));
                Page0CRC = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.Page0CRC));
                               

                // AsicID joins the three fields, each byte-reversed, in the order sensor ID,
                // Page0CRC, SetNumber. So the CRC bytes come before the set bytes, although the
                // record stores them the other way round. That is 8 bytes in all.
                var SensorIDBytes = eventBytes.GetRange(Offset.SensorID, Size.SensorID);
                SensorIDBytes.Reverse();
                var Page0CRCBytes = eventBytes.GetRange(Offset.Page0CRC, Size.Page0CRC);
                Page0CRCBytes.Reverse();
                var SetNoBytes = eventBytes.GetRange(Offset.SetNumber, Size.SetNumber);
                SetNoBytes.Reverse();
                List<byte> AsicIDBytes = new List<byte>();                
                AsicIDBytes.AddRange(SensorIDBytes);
                AsicIDBytes.AddRange(Page0CRCBytes);
                AsicIDBytes.AddRange(SetNoBytes);
                var AsicIDByte = AsicIDBytes.ToArray();
                AsicID = Helper.FormatBytesToString(AsicIDByte, (char)0);
                // Reading x sits at 15 + 2x, so the last one (x = 12) takes bytes 39 and 40. A
                // shorter list throws into the catch.
                for (int x = 0; x < ADCcount; x++)
                {
                    String value = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCmeasurements + (x * ADCentrySize)));
                    ADCmeasurements.Add(value);
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so no half-decoded object reaches the caller.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }

        public VeniceGlucoseLongEvent(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {
                if (eventBytes == null) return;
                // Without a culture, en-US formatting is used for the date and time text.
                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");
                // Only date and time are decoded here. Record number, IDs and the ADC list stay
                // empty, so a CSV row from this object has blank fields.
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }
        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return SensorReadDate;
        }

        public string GetTimeEvent()
        {
            return SensorReadTime;
        }

        public string GetGlobalCounter()
        {
            // This layout has no global counter field.
            return string.Empty;
        }

        public virtual string GetEventType()
        {
            return "RAWVENICESENSOR";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string csvLine = "";
            csvLine = "RAWVENICESENSOR,MM/DD/YYYY,HH:MM:SS,ASIC ID,";
            // The literal 13 has to stay equal to ADCcount, or header columns and row values fall
            // out of step.
            for (int i = 1; i <= 13; i++)
                csvLine += string.Format("ADC meas {0},", i);
            csvLine += "Record #\r\n";
            return csvLine;
        }

        public virtual string GetEventDetails()
        {
            // Calling this always throws NotImplementedException.
            throw new NotImplementedException("Venice log GetEventDetails not implemented");
        }

        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";
            try
            {
                // The header goes in front only when headerStatus is false.
                if (!headerStatus)
                {
                    string headerString = GetEventTypeHeader();
                    csvLine = headerString;
                }

                csvLine += "RAWVENICESENSOR,";
                csvLine += string.Concat(GetDateEvent(), ",");
                csvLine += string.Concat(GetTimeEvent(), ",");                
                csvLine += string.Concat(AsicID, ",");
                // A comma follows each ADC reading, so the record number comes right after the
                // last one.
                ADCmeasurements.ForEach(x => { csvLine += string.Concat(x, ","); });
                csvLine += GetRecordNumber();                
            }
            catch (Exception ex)
            {
                // Errors are logged and the partial line is returned, not rethrown.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
            }
            return csvLine;
        }

        /// <summary>
        /// Returns the maximum record size
        /// </summary>
        /// <returns>Size of the record in bytes</returns>
        public static ushort GetMaxRecordSize()
        {
            // 3+2+2+4+2+2+26 = 41 bytes.
            return (ushort)(VeniceGlucoseLongEvent.Size.RecordNo +
                            VeniceGlucoseLongEvent.Size.SensorReadDate +
                            VeniceGlucoseLongEvent.Size.SensorReadTime +
                            VeniceGlucoseLongEvent.Size.SensorID +
                            VeniceGlucoseLongEvent.Size.SetNumber +
                            VeniceGlucoseLongEvent.Size.Page0CRC +
                            VeniceGlucoseLongEvent.Size.ADCmeasurements);
        }

        public ushort GetSize()
        {
            // Every record of this type has the same fixed size.
            return GetMaxRecordSize();
        }
    }

    /// <summary>
    /// Raw Venice Sensor
    /// </summary>
    public class VeniceGlucoseLongEvent54554 : ILogEvent
    {
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string SensorID = string.Empty;
        public string AsicID = string.Empty;
        public string NoOfMeas = string.Empty;
        public List<string> ADCmeasurements = new List<string>();
        public int firmware_version = 0;
        /// <summary>
        /// Two measurement cycles of 13 readings each, which makes 26 readings of 2 bytes.
        /// </summary>
        private const ushort ADCcount = 13;
        private const ushort ADCEntrySize = 2;
        private const ushort MeasCycles = 2;
        /// <summary>
        /// Per-cycle counts taken from the NoOfMeas byte. The CSV uses only these, not NoOfMeas
        /// itself.
        /// </summary>
        public string Cycle1NoOfMeas = string.Empty;
        public string Cycle2NoOfMeas = string.Empty;
        private static class Offset
        {
            public static readonly int RecordNo;
            public static readonly int SensorReadDate;
            public static readonly int SensorReadTime;
            public static readonly int SensorID;
            public static readonly int AsicID;
            public static readonly int NoOfMeas;
            public static readonly int ADCmeasurements;

            static Offset()
            {
                // Offsets come out as 0, 3, 5, 7, 17, 25 and 26.
                RecordNo = 0;
                SensorReadDate = Size.RecordNo + RecordNo;
                SensorReadTime = Size.SensorReadDate + SensorReadDate;
                SensorID = Size.SensorReadTime + SensorReadTime;
                AsicID = Size.SensorID + SensorID;
                NoOfMeas = Size.AsicID + AsicID;
                ADCmeasurements = Size.NoOfMeas + NoOfMeas;
            }
        }

        private static class Size
        {
            public static readonly int RecordNo;
            public static readonly int SensorReadDate;
            public static readonly int SensorReadTime;
            public static readonly int SensorID;
            public static readonly int AsicID;
            public static readonly int NoOfMeas;
            public static readonly int ADCmeasurements;

            static Size()
            {
                // The total is 78 bytes. SensorID and AsicID are treated as runs of bytes here,
                // not as numbers.
                RecordNo = 3;
                SensorReadDate = 2;
                SensorReadTime = 2;
                SensorID = 10;
                AsicID = 8;
                NoOfMeas = 1;
                ADCmeasurements = (ADCcount * MeasCycles * ADCEntrySize); // 52
            }
        }

        public VeniceGlucoseLongEvent54554(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null) return;

                var valueBytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    valueBytes.Reverse();
                }

                // Append a 4th byte at the end to make it a 32 bit number.
                valueBytes.Add(0);

                // Same padding as the 41-byte layout: on a little-endian machine, bytes 01 02 03
                // give 197121, or 66051 when reversed.
                RecordNo = Convert.ToString(BitConverter.ToUInt32(valueBytes.ToArray(), 0));
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);

                // Both IDs are reversed and then formatted as text instead of being converted to
                // numbers.
                var SensorIDBytes = eventBytes.GetRange(Offset.SensorID, Size.SensorID);
                SensorIDBytes.Reverse();
                SensorID = Helper.FormatBytesToString(SensorIDBytes.ToArray(), (char)0);
                var AsicIDBytes = eventBytes.GetRange(Offset.AsicID, Size.AsicID);
                AsicIDBytes.Reverse();
                AsicID = Helper.FormatBytesToString(AsicIDBytes.ToArray(), (char)0);

                // NoOfMeas keeps the whole byte. The low nibble counts cycle 1 and the high nibble
                // cycle 2, so 0x2D (45) gives 13 and 2.
                NoOfMeas = (eventBytes.ToArray()[Offset.NoOfMeas]).ToString();
                Cycle1NoOfMeas = String.Format("{0}", (eventBytes.ToArray()[Offset.NoOfMeas] & 0x0F));
                Cycle2NoOfMeas = String.Format("{0}", (eventBytes.ToArray()[Offset.NoOfMeas] >> 4));

                // All 26 readings are read whatever the counts say. Reading x sits at 26 + 2x, so
                // the last one takes bytes 76 and 77.
                for (int x = 0; x < ADCcount * MeasCycles; x++)
                {
                    String value = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCmeasurements + (x * ADCEntrySize)));
                    ADCmeasurements.Add(value);
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }

        public VeniceGlucoseLongEvent54554(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {
                if (eventBytes == null) return;
                // Only date and time are decoded, using en-US when no culture is given. Every
                // other field stays empty.
                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }
        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return SensorReadDate;
        }

        public string GetTimeEvent()
        {
            return SensorReadTime;
        }

        public string GetGlobalCounter()
        {
            return string.Empty;
        }

        public virtual string GetEventType()
        {
            return "RAWVENICESENSOR";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string csvLine = "";
            csvLine = "RAWVENICESENSOR,MM/DD/YYYY,HH:MM:SS,Sensor ID,ASIC UID,Cycle 1 Number of measurements,Cycle 2 Number of measurements,";
            // Labels assume the first 13 readings belong to cycle 1 and the next 13 to cycle 2,
            // which matches the order the constructor stores them in.
            for (int k = 1; k <= 2; k++)
            {
                for (int i = 1; i <= 13; i++)
                    csvLine += string.Format("Cycle {0} Measurement {1},", k, i);
            }
            csvLine += "Record #\r\n";
            return csvLine;
        }
        public virtual string GetEventDetails()
        {
            // Calling this always throws NotImplementedException.
            throw new NotImplementedException("Venice log GetEventDetails not implemented");
        }

        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";
            try
            {
                if (!headerStatus)
                {
                    string headerString = GetEventTypeHeader();
                    csvLine = headerString;
                }

                csvLine += "RAWVENICESENSOR,";
                csvLine += string.Concat(GetDateEvent(), ",");
                csvLine += string.Concat(GetTimeEvent(), ",");
                // Columns follow the header: the two IDs, the two cycle counts, the 26 readings,
                // and finally the record number.
                csvLine += string.Concat(SensorID, ",");
                csvLine += string.Concat(AsicID, ",");
                csvLine += string.Concat(Cycle1NoOfMeas, ",");
                csvLine += string.Concat(Cycle2NoOfMeas, ",");
                ADCmeasurements.ForEach(x => { csvLine += string.Concat(x, ","); });
                csvLine += GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Errors are logged and the partial line is returned, not rethrown.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
            }
            return csvLine;
        }

        /// <summary>
        /// Returns the maximum record size
        /// </summary>
        /// <returns>Size of the record in bytes</returns>
        public static ushort GetMaxRecordSize()
        {
            // 3+2+2+10+8+1+52 = 78 bytes.
            return (ushort)(VeniceGlucoseLongEvent54554.Size.RecordNo +
                            VeniceGlucoseLongEvent54554.Size.SensorReadDate +
                            VeniceGlucoseLongEvent54554.Size.SensorReadTime +
                            VeniceGlucoseLongEvent54554.Size.SensorID +
                            VeniceGlucoseLongEvent54554.Size.AsicID +
                            VeniceGlucoseLongEvent54554.Size.NoOfMeas +
                            VeniceGlucoseLongEvent54554.Size.ADCmeasurements);
        }

        public ushort GetSize()
        {
            // Every record of this type has the same fixed size.
            return GetMaxRecordSize();
        }
    }
}
