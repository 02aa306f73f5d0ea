/*
 * Decodes a 16-byte reader error record into display strings and renders it as a CSV row or a
 * summary. The constructor reads the record number, date, time and a 16-bit error code at offsets
 * 0, 2, 4 and 6, and GetRecordType turns the code into text. An empty description marks the code
 * as unknown, and the eight trailing bytes are then dumped raw; otherwise GetAdditionalInfo
 * decodes them by code. The record has no global counter, so that getter returns "0". Decoding
 * errors are logged and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ErrorEvent : ILogEvent
    {
        #region Private - Data members
        /// <summary>
        /// Field widths, 16 bytes in all; AdditionalInfo also sets the length of the raw dumps of
        /// the info block.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo;
            public static readonly int EventDate;
            public static readonly int EventTime;
            public static readonly int EventType;
            public static readonly int AdditionalInfo;

            static Size()
            {
                RecordNo = 2; // 16 bit
                EventDate = 2; // 16 bit
                EventTime = 2; // 16 bit
                EventType = 2; // 16 bit
                AdditionalInfo = 8; //64 bit
            }
        }
        /// <summary>
        /// Offsets 0, 2, 4, 6 and 8, each built from the line above, so the order of these lines
        /// matters.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int EventType = Size.EventTime + EventTime;
            public static readonly int AdditionalInfo = Size.EventType + EventType;
        }
        #endregion Private - Data members

        #region Public - Data members
        /// <summary>
        /// Text set by the constructor; RecordType holds the description from GetRecordType and is
        /// empty for an unknown code.
        /// </summary>
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string RecordType = string.Empty;
        public string AdditionalInfo = string.Empty;
        public int firmware_version = 0;

        #endregion Public - Data members

        #region Private - Methods
        /// <summary>
        ///  First 2 bytes field current
        /// </summary>
        private string GetAdditionalInfo(UInt16 eventType, List<byte> eventBytes)
        {
            // Decodes the eight info bytes at offsets 8–15 by event code. Each branch shows its
            // leading values as decimals and appends the bytes it did not decode after one comma.
            // That comma splits them into the Additional Information and Remaining Data CSV
            // columns. Codes that GetRecordType knows but that are not listed here fall to the
            // default and read no info bytes.
            string returnData = "";
            switch (eventType)
            {
                case ErrorEventSpec.NoLEDSensorFieldCurrentTimeStamp:                            // 0x0
                case ErrorEventSpec.SensorFieldCurrentBelowThresholdTimeStamp:                   // 0x3
                case ErrorEventSpec.RepeatLED:                                                   // 0x12
                    {
                        // Bytes 8–9 form the field current (on a little-endian host, 0x2C 0x01
                        // shows as 300); bytes 10–15 go to the remaining-data column.
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                        returnData = "Sensor Field Current  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)) + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.SensorDiagnosticBytesErrorTimeStamp:                         // 0x4
                    {
                        // Same layout as above: one 16-bit value from bytes 8–9, then six leftover
                        // bytes.
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                        returnData = "Diagnostic bytes  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)) + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.AmbientLightWarningTimeStamp:                              // 0x0D
                    {
                        // Three 16-bit values from bytes 8–13, leaving bytes 14–15 for the raw
                        // column.
                        string actualValueStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        string calThresholdStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        string registerValueStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4));
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, Size.AdditionalInfo - 6).ToArray(), ' ');
                        returnData = "Actual Value  - " + actualValueStr + " Cal Threshold - " + calThresholdStr + " Register Value - " + registerValueStr + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.StateFlagErrorTimeStamp:        // 0x0E
                    {
                        // A single byte rather than a word, so seven bytes, 9–15, remain for the
                        // raw column.
                        string stateFlag1 = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, Size.AdditionalInfo - 1).ToArray(), ' ');
                        returnData = "State Flag Value  - " + stateFlag1 + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.LEDOKFlag1BitTimeStamp:                 // 0x14
                    {
                        // Same three-word split as the ambient light case; the output labels the
                        // second word as field current.
                        string signalStrength1 = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        string signalStrength2 = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        string diagBytes = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4));

                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, Size.AdditionalInfo - 6).ToArray(), ' ');
                        returnData = "LEDOK Flag  - " + signalStrength1 + " Sensor Field Current - " + signalStrength2 + " Diagnostic bytes - " + diagBytes + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.LEDOKFlag0BitTimeStamp:                 //0x15
                    {
                        // Decoded exactly like the previous case; in this class GetRecordType also
                        // gives both codes the same text, so the output does not tell them apart.
                        string signalStrength1 = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        string signalStrength2 = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        string diagBytes = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4));

                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, Size.AdditionalInfo - 6).ToArray(), ' ');
                        returnData = "LEDOK Flag  - " + signalStrength1 + " Sensor Field Current - " + signalStrength2 + " Diagnostic bytes - " + diagBytes + "," + dataStr;
                    }
                    break;
                default:
                    // Reached for codes such as SensorSampleCRCErrorTimeStamp that have a
                    // description but no decoder here; the lone comma leaves both CSV columns
                    // empty.
                    returnData = ",";
                    break;
            }

            return returnData;
        }
        /// <summary>
        /// Returns a fixed description per code and an empty string for any other code. The
        /// constructor uses that empty string to choose the raw-dump path, so any code listed here
        /// needs non-empty text.
        /// </summary>
        private string GetRecordType(UInt16 recordType)
        {
            string eventType = string.Empty;
            switch (recordType)
            {
                case ErrorEventSpec.NoLEDSensorFieldCurrentTimeStamp:
                    eventType = "LEDOK flag was 0 for a Sensor reading";
                    break;
                case ErrorEventSpec.SensorSampleCRCErrorTimeStamp:
                    eventType = "Sensor CRC was erroneous for a Sensor reading";
                    break;
                case ErrorEventSpec.SensorFieldCurrentBelowThresholdTimeStamp:
                    eventType = "Sensor field current (coupling) below Sensor Field Current Threshold during Sensor reading";
                    break;
                case ErrorEventSpec.SensorDiagnosticBytesErrorTimeStamp:
                    eventType = "Diagnostic bytes returned at Sensor reading indicated an error with the sensor or the reading";
                    break;
                case ErrorEventSpec.AmbientLightWarningTimeStamp:
                    eventType = "Ambient Light Warning";
                    break;
                case ErrorEventSpec.StateFlagErrorTimeStamp:
                    eventType = "State Flag Error";
                    break;
                case ErrorEventSpec.SignalSaturationTimeStamp:
                    eventType = "Signal Saturation";
                    break;
                case ErrorEventSpec.SigOffFilterActivatedTimeStamp:
                    eventType = "SigOff filter activated";
                    break;
                case ErrorEventSpec.SigEqualDetectedTimeStamp:
                    eventType = "SigEqual detected";
                    break;
                case ErrorEventSpec.RepeatLED:
                    eventType = "LED flag repeated"; // 18 ( 0x12 )
                    break;
                case ErrorEventSpec.LEDDisconnectTimeStamp:
                    eventType = "LED Disconnect flag read from sensor";
                    break;
                case ErrorEventSpec.LEDOKFlag1BitTimeStamp:
                    eventType = "Sensor Reading Error"; // 20 ( 0x14 )
                    break;
                case ErrorEventSpec.LEDOKFlag0BitTimeStamp:
                    eventType = "Sensor Reading Error"; // 21 ( 0x15 )
                    break;
                default:
                    eventType = "";
                    break;
            }
            return eventType;
        }
        #endregion Private - Methods

        #region Public - Methods

        /// <summary>
        /// Error - event constructor
        /// </summary>
        /// <param name="eventBytes">log event bytes (including the record no)</param>
        /// <param name="needReverseRecordNo">1.1 compatibility</param>
        public ErrorEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {

            // A null list returns quietly with all fields empty. Any other failure, such as a list
            // shorter than the bytes a branch reads, is logged and rethrown, unlike BootloaderLog,
            // which swallows it.
            try
            {
                if (null == eventBytes)
                    return;

                // The slice is a copy, so reversing it for needReverseRecordNo changes neither
                // eventBytes nor the later fields, which are read in machine byte order.
                List<byte> recordNo = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    recordNo.Reverse();
                }

                #region Record Number

                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNo.ToArray(), 0));

                #endregion Record Number

                #region Date




                // Date starts from 2 and 2 bytes
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);

                #endregion Date

                #region Time
                // Time starts from 4 and 2 bytes

                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);

                #endregion Time

                // record type starts from 6 and 2 bytes
                UInt16 eventType = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);

                // The description is looked up first because whether it is empty decides how the
                // info bytes are decoded.
                RecordType = GetRecordType(eventType);
                // An unknown code, for example 99, gives "Invalid Event - 99," followed by all
                // eight info bytes, keeping the two-column shape of decoded records; this path
                // needs the full 16 bytes.
                if (RecordType == string.Empty)
                {
                    // I am still extracting extra information of unknown records
                    AdditionalInfo = "Invalid Event - " + Convert.ToString(eventType) + "," + Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                }

                else
                {
                    AdditionalInfo = GetAdditionalInfo(eventType, eventBytes);
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }

        }
        #endregion Public - Methods

        #region ILogEvent Members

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
            // The 16-byte record has no counter field, so a constant keeps the ILogEvent contract;
            // ErrorEventEx reads a real counter.
            return "0";
        }
        #endregion

        #region Public - Members

        /// <summary>
        /// Calculates the size of the log event
        /// </summary>
        public UInt16 GetSize()
        {
            // 2+2+2+2+8 = 16 bytes, the same as the static GetMaxRecordSize.
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.EventType + Size.AdditionalInfo);
            return size;
        }

        public static UInt16 GetMaxRecordSize()
        {
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.EventType + Size.AdditionalInfo);
            return size;
        }

        public string GetEventType()
        {
            // Category tag; GetCSVLine and the header write this literal directly.
            return "READERERROR";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string returnData = "";

            // Seven columns; the single AdditionalInfo string fills both Additional Information
            // and Remaining Data through its embedded comma.
            returnData = "READERERROR,MM/DD/YYYY,HH:MM:SS,Type,Additional Information,Remaining Data,Record#\r\n";

            return returnData;
        }

        public string GetEventDetails()
        {
            string returnData = string.Empty;
            try
            {

                // Summary text; the comma inside AdditionalInfo appears in it as is.
                returnData = "Record No  - " + RecordNo +
                " , Date  - " + EventDate +
                " , Time - " + EventTime +
                " , Event Type - " + RecordType +
                " , Additional Information - " + AdditionalInfo;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);

            }
            return returnData;
        }

        /// <summary>
        /// When headerStatus is false, the CRLF-terminated header is placed first; the row itself
        /// has no line ending. Record 12 with unknown code 99 ends in "Invalid Event - 99," then
        /// the bytes, then ",12".
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string returnData = string.Empty;
            try
            {
                if (false == headerStatus)
                {
                    string header = GetEventTypeHeader();
                    returnData = header;
                }

                returnData += "READERERROR,";
                returnData = returnData + EventDate + ",";
                returnData = returnData + EventTime + ",";
                returnData = returnData + RecordType + ",";
                returnData += AdditionalInfo;
                returnData = returnData + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);

            }

            return returnData;
        }
        #endregion Public - Members
    }
}
