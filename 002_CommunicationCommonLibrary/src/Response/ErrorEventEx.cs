/*
 * Decodes a 20-byte reader error record that adds a 32-bit global counter after the time, and
 * renders it as CSV or a summary. The flow matches ErrorEvent: fixed offsets yield the record
 * number, date, time, counter and the 16-bit code at byte 10. GetRecordType names the code; an
 * empty name sends the eight info bytes at 12–19 to a raw dump, otherwise GetAdditionalInfo
 * decodes them. The two LEDOK codes are decoded bit by bit here instead of as plain words.
 * Failures are logged and rethrown, and a null list leaves every field empty.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ErrorEventEx : ILogEvent
    {
        #region Private - Data members
        /// <summary>
        /// Widths summing to 20 bytes; the counter is the one field ErrorEvent lacks.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo;
            public static readonly int EventDate;
            public static readonly int EventTime;
            public static readonly int GlobalCounter;
            public static readonly int EventType;
            public static readonly int AdditionalInfo;

            static Size()
            {
                RecordNo = 2; // 16 bit
                EventDate = 2; // 16 bit
                EventTime = 2; // 16 bit
                GlobalCounter = 4; // 32 bit
                EventType = 2; // 16 bit
                AdditionalInfo = 8; //64 bit
            }
        }
        /// <summary>
        /// Offsets 0, 2, 4, 6, 10 and 12, each from the line above; static initializers run
        /// top-down, so reordering would make a line read zero.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int GlobalCounter = Size.EventTime + EventTime;
            public static readonly int EventType = Size.GlobalCounter + GlobalCounter;
            public static readonly int AdditionalInfo = Size.EventType + EventType;
        }
        #endregion Private - Data members

        #region Public - Data members
        /// <summary>
        /// Decoded text; GlobalCounter holds the counter as unsigned decimal text, and RecordType
        /// is empty for unknown codes.
        /// </summary>
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string GlobalCounter = string.Empty;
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
            // Decodes bytes 12–19 by code and returns text with one comma splitting the Additional
            // Information and Remaining Data columns. The first four branches put only their
            // undecoded bytes after the comma, while the two LEDOK branches repeat all eight.
            // Recognised codes without a branch return a bare comma.
            string returnData = "";
            switch (eventType)
            {
                case ErrorEventSpec.NoLEDSensorFieldCurrentTimeStamp:                            // 0x0
                case ErrorEventSpec.SensorFieldCurrentBelowThresholdTimeStamp:                   // 0x3
                case ErrorEventSpec.RepeatLED:                                                   // 0x12
                    {
                        // Bytes 12–13 give the field current; bytes 14–19 form the raw remainder.
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                        returnData = "Sensor Field Current  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)) + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.SensorDiagnosticBytesErrorTimeStamp:                         // 0x4
                    {
                        // Same split, labelled as diagnostic bytes.
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                        returnData = "Diagnostic bytes  - " + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)) + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.AmbientLightWarningTimeStamp:                              // 0x0D
                    {
                        // Three words from bytes 12–17, leaving bytes 18–19 raw.
                        string actualValueStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        string calThresholdStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        string registerValueStr = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4));
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, Size.AdditionalInfo - 6).ToArray(), ' ');
                        returnData = "Actual Value  - " + actualValueStr + " Cal Threshold - " + calThresholdStr + " Register Value - " + registerValueStr + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.StateFlagErrorTimeStamp:        // 0x0E
                    {
                        // One byte at offset 12, with seven raw bytes, 13–19, after it.
                        string stateFlag1 = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, Size.AdditionalInfo - 1).ToArray(), ' ');
                        returnData = "State Flag Value  - " + stateFlag1 + "," + dataStr;
                    }
                    break;
                case ErrorEventSpec.LEDOKFlag1BitTimeStamp:                 // 0x14
                    {
                        // Four words are read from bytes 12–19; only the fourth, the fault word at
                        // bytes 18–19, changes the text.
                        UInt16 signalStrength1 = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo);
                        UInt16 signalStrength2 = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2);
                        UInt16 diagBytes = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4);
                        UInt16 contFaults = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 6);
                        // Bits 11 to 14 of the fault word are tested. A word of 0x0800 sets the
                        // first flag, while 0x07FF sets none.
                        int contFaultsBit11 = (contFaults & 0x800);
                        int contFaultsBit12 = (contFaults & 0x1000);
                        int contFaultsBit13 = (contFaults & 0x2000);
                        int contFaultsBit14 = (contFaults & 0x4000);
                        // Labels are joined with slashes in bit order, so 0x3000 (bits 12 and 13)
                        // gives "Sign On/Ref On". Bit 15 and bits 0–10 do not affect the result.
                        if (contFaultsBit11 != 0)
                            returnData = "Temperature";
                        if (contFaultsBit12 != 0)
                            returnData += returnData != string.Empty ? "/Sign On" : "Sign On";
                        if (contFaultsBit13 != 0)
                            returnData += returnData != string.Empty ? "/Ref On" : "Ref On";
                        if (contFaultsBit14 != 0)
                            returnData += returnData != string.Empty ? "/LED Volt" : "LED Volt";
                        // With no tested bit set, the label stays empty and the column starts
                        // straight with the comma.
                        if (returnData != string.Empty)
                            returnData = "LedOK Flag Set - " + returnData;
                        {
                            // This block is not governed by the if above; all eight info bytes are
                            // appended in every case, including the four words already read.
                            string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                            returnData = returnData + "," + dataStr;
                        }
                    }
                    break;
                case ErrorEventSpec.LEDOKFlag0BitTimeStamp:                 //0x15
                    {
                        UInt16 signalStrength1 = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo);
                        UInt16 signalStrength2 = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2);

                        // Keeps the low 11 bits of each of the first two words: 0x8A05 becomes
                        // 0x205, shown as 517, and bits 11–15 are dropped.
                        int fieldCurrentValue = signalStrength1 & 0x7FF;
                        int diagValue = signalStrength2 & 0x7FF;

                        // A trailing space comes before the comma; bytes 16–19 appear only in the
                        // raw dump below.
                        returnData = "Sensor Field Current = " + Convert.ToString(fieldCurrentValue) + "/Diagnostic Value = " + Convert.ToString(diagValue) + " ";

                        {
                            // Here too, all eight info bytes follow the comma.
                            string dataStr = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                            returnData = returnData + "," + dataStr;
                        }
                    }
                    break;

                default:
                    // Reached for recognised codes without a decoder, such as
                    // SignalSaturationTimeStamp; no info bytes are read.
                    returnData = ",";
                    break;
            }

            return returnData;
        }
        /// <summary>
        /// Fixed description per code, empty for unknown codes; that empty string is the
        /// constructor's signal for the raw-dump path. Unlike ErrorEvent, the two LEDOK codes get
        /// different texts.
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
                    eventType = "LEDOK Flag or Signal Strength 1"; // 20 ( 0x14 )
                    break;
                case ErrorEventSpec.LEDOKFlag0BitTimeStamp:
                    eventType = "LEDOK Flag or Signal Strength 2"; // 21 ( 0x15 )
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
        public ErrorEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {

            // Null input returns with all fields empty. Any decoding failure, such as a list
            // shorter than the bytes a branch reads, is logged and rethrown, so no half-built
            // object reaches the caller.
            try
            {
                if (null == eventBytes)
                    return;

                // The copy means reversal for needReverseRecordNo affects only the record number;
                // the counter and other fields keep the machine byte order.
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

                #region Global Counter
                // Global Counter starts from 6 and 4 bytes
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));

                #endregion Global Counter

                // record type starts from 10 and 2 bytes
                UInt16 eventType = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);

                // The description is resolved before the info bytes because whether it is empty
                // picks the decoder.
                RecordType = GetRecordType(eventType);
                // Unknown code 99 yields "Invalid Event - 99," plus all eight info bytes, which
                // needs the full 20 bytes.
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
            // Unlike ErrorEvent, returns the counter decoded from bytes 6–9; it is empty only when
            // the list was null.
            return GlobalCounter;
        }

        #endregion

        #region Public - Members

        /// <summary>
        /// Calculates the size of the log event
        /// </summary>
        public UInt16 GetSize()
        {
            // 2+2+2+4+2+8 = 20 bytes, matching GetMaxRecordSize.
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo);
            return size;
        }

        public static UInt16 GetMaxRecordSize()
        {
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo);
            return size;
        }

        public string GetEventType()
        {
            // Same category tag as ErrorEvent; the header's extra Global Counter column is what
            // separates the two CSV layouts.
            return "READERERROR";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string returnData = "";

            // Eight columns; compared with ErrorEvent, a Global Counter column follows the time.
            returnData = "READERERROR,MM/DD/YYYY,HH:MM:SS,Global Counter,Type,Additional Information,Remaining Data,Record#\r\n";

            return returnData;
        }

        public string GetEventDetails()
        {
            string returnData = string.Empty;
            try
            {

                // The summary leaves out the global counter even though this record carries one.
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
        /// When headerStatus is false, the header is placed first; the row has no line ending. The
        /// row lines up with the header's eight columns because AdditionalInfo supplies two of them
        /// through the comma it embeds.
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
                returnData = returnData + GetGlobalCounter() + ",";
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
