/*
 * Decodes one 16-byte reader error-log record into display strings and renders it as a readable
 * summary or a CSV row. The constructor reads the record number, date, time and two-byte type
 * code, maps the code to a description with GetRecordType, then formats the eight trailing bytes
 * with GetAdditionalInfo. Its constructor takes a byte list plus a flag, the same arguments
 * LogEventFactory passes to Activator.CreateInstance. Exceptions during decoding are logged and
 * rethrown, so a caller never receives a half-filled event.
 */
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;

namespace CommunicationCommonLibrary.Response
{
    public class ErrorEvent : ILogEvent
    {
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string RecordType = string.Empty;
        public string AdditionalInfo = string.Empty;
        /// <summary>
        /// eventBytes must hold at least eight bytes for the fixed fields, and sixteen when the
        /// type is unknown or carries type-specific data; a shorter list makes GetRange or
        /// BitConverter throw.
        /// </summary>
        public ErrorEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                List<byte> tempbytes = eventBytes.GetRange(0, 2);
                if (needReverseRecordNo)
                {
                    // Swapping the two bytes changes which one is read as the high byte: with
                    // bytes 0x01,0x02 on a little-endian platform the record number is 513
                    // unreversed and 258 reversed.
                    tempbytes.Reverse();
                }
                RecordNo = Convert.ToString(BitConverter.ToUInt16(tempbytes.ToArray(), 0));
                // Date, time and type are read with BitConverter in the platform byte order,
                // unaffected by needReverseRecordNo.
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                ushort recordType = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);
                RecordType = GetRecordType(recordType);
                // GetRecordType returns an empty string for any code it does not list, e.g. 2 or
                // 5, which marks the record invalid; the raw code and bytes 8 to 15 are then kept
                // as text instead.
                if (RecordType == string.Empty)
                {
                    AdditionalInfo = "Invalid Event - " + Convert.ToString(recordType) + "," + Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                }
                else
                {
                    AdditionalInfo = GetAdditionalInfo(recordType, eventBytes);
                }
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw Ex;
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
        /// Both sizes match the layout in Offset and Size, whose last field, the eight
        /// additional-info bytes at offset 8, ends at byte 15.
        /// </summary>
        public ushort GetSize()
        {
            return 16;
        }
        public static ushort GetMaxRecordSize()
        {
            return 16;
        }
        public string GetEventType()
        {
            return "READERERROR";
        }
        public virtual string GetEventTypeHeader()
        {
            // The header names seven columns; each row gives six fields, and the single comma
            // inside every AdditionalInfo value splits it across Additional Information and
            // Remaining Data.
            string eventType = "READERERROR,MM/DD/YYYY,HH:MM:SS,Type,Additional Information,Remaining Data,Record#"+"\r\n";
            return eventType;
        }
        public string GetEventDetails()
        {
            string EventDetails = string.Empty;
            try
            {
                EventDetails += "Record No  - " + RecordNo + " , Date  - " + EventDate + " , Time - " + EventTime + " , Event Type - " + RecordType + " , Additional Information - " + AdditionalInfo;
            }
            catch(Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return EventDetails;
        }
        /// <summary>
        /// headerStatus tells whether a header is already written: when false, the header line
        /// ending in CRLF goes in front of this record's row, so a file gets one header when false
        /// is passed only for its first record.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try 
            {              
                if (!headerStatus) 
                {
                    string eventHeader = GetEventTypeHeader();
                    csvLine = eventHeader;   
                }
                csvLine += "READERERROR" + ",";
                csvLine += EventDate + ",";
                csvLine += EventTime + ",";
                csvLine += RecordType + ",";
                csvLine += AdditionalInfo;
                csvLine += "," + GetRecordNumber();
            }
            catch (Exception ex) 
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return csvLine;
        }

        /// <summary>
        /// Formats the eight bytes after the type field for types that carry extra data; each
        /// result contains one comma so it fills two CSV columns.
        /// </summary>
        private string GetAdditionalInfo(ushort eventType, List<byte> eventBytes)
        {
            string additionalInfo = "";
            switch (eventType)
            {
                // Type 3 shows bytes 8 and 9 as an unsigned number, then bytes 10 to 15 as
                // formatted text.
                case 3:
                    //SENSOR FIELD Current
                    string sensorFieldBytes = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                    additionalInfo = "Sensor Field Current  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8)) + "," + sensorFieldBytes;
                    break;
                case 4:
                    string diagBytes = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                    additionalInfo = "Diagnostic bytes  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8)) + "," + diagBytes;
                    
                    break;
                // Type 13 reads three consecutive 16-bit values at offsets 8, 10 and 12, leaving
                // bytes 14 and 15 as formatted text.
                case 13:
                    string Actual = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8));
                    string calThreshold = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));
                    string regValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 12));
                    string ledDac = Helper.FormatBytesToString(eventBytes.GetRange(14, 2).ToArray(), ' ');
                    additionalInfo = "Actual Value  - " + Actual + " Cal Threshold - " + calThreshold + " Register Value - " + regValue 
                        + "," + ledDac;
                   break;
                case 14:
                    // Type 14 uses a single byte for the flag, so the remaining seven bytes from
                    // offset 9 are shown as filler.
                    string stateFlag = Convert.ToString(eventBytes[8]);
                    string filler = Helper.FormatBytesToString(eventBytes.GetRange(9, 7).ToArray(), ' ');
                    additionalInfo = "State Flag Value  - " + stateFlag + "," + filler;
                    break;
                // Known types without extra data (0, 1 and 15 to 19) get a lone comma, which
                // leaves both columns empty; unknown codes never reach here because the
                // constructor handles them.
                default: additionalInfo = ",";
                    break;
            }
            return additionalInfo;
        }

        /// <summary>
        /// Maps a type code to its description; codes 2, 5 to 12 and anything above 19 give an
        /// empty string, which the constructor treats as invalid.
        /// </summary>
        private string GetRecordType(ushort recordType)
        {
            string eventtype = string.Empty;
            switch (recordType)
            {
                case 0:
                    eventtype = "LEDOK flag was 0 for a Sensor reading";
                    break;
                case 1:
                    eventtype = "Sensor CRC was erroneous for a Sensor reading";
                    break;
                case 3:
                    eventtype = "Sensor field current (coupling) below Sensor Field Current Threshold during Sensor reading";
                    break;
                case 4:
                    eventtype = "Diagnostic bytes returned at Sensor reading indicated an error with the sensor or the reading";
                    break;
                case 13:
                    eventtype = "Ambient Light Warning";
                    break;
                case 14:
                    eventtype = "State Flag Error";
                    break;
                case 15:
                    eventtype = "Signal Saturation";
                    break;
                case 16:
                    eventtype = "SigOff filter activated";
                    break;
                case 17:
                    eventtype = "SigEqual detected";
                    break;
                case 18:
                    eventtype = "LED flag repeated";
                    break;
                case 19:
                    eventtype = "LED Disconnect flag read from sensor"; 
                    break;
                default:
                    eventtype = "";
                    break;

            }
            return eventtype;
        }

        /// <summary>
        /// Record layout: number, date, time and type are two bytes each at offsets 0, 2, 4 and 6,
        /// followed by eight bytes of type-specific data at offset 8.
        /// </summary>
        private static class Offset
        {
            public const ushort RecordNo = 0;
            public const ushort EventDate = 2;
            public const ushort EventTime = 4;
            public const ushort EventType = 6;
            public const ushort AdditionalInfo = 8;
        }

        private static class Size
        {
            public const ushort RecordNo = 2;
            public const ushort EventDate = 2;
            public const ushort EventTime = 2;
            public const ushort EventType = 2;
            public const ushort AdditionalInfo = 8;
        }
    }
}
