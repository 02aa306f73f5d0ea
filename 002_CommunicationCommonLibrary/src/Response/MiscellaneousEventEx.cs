/*
 * Decodes one binary miscellaneous event record of 20 bytes into display strings and formats them
 * as a CSV row or as a readable summary. The constructor reads the header fields at the positions
 * given by the Offset and Size tables and looks up the event name in MiscEventList. It then passes
 * the buffer to GetAdditionalInfo, which picks a layout by the numeric event type and turns the
 * 8-byte payload into four comma-separated fields. Those fields line up with the Previous Value,
 * Current Value, Other Information and Remaining Data columns of GetEventTypeHeader, so GetCSVLine
 * can join them as they are. All decoding happens once in the constructor; the getters and
 * formatters only read the stored strings, and exceptions are logged through CommLibraryLogger
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Util.Extensions;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// This is the class to represent miscellaneous event in EL record
    /// </summary>
    public class MiscellaneousEventEx : ILogEvent
    {
        #region Private Members
        /// <summary>
        /// This is the private static class to store the size of each component of the frame
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// Byte widths of the record's fields in wire order. They add up to 2+2+2+4+2+8 = 20
            /// bytes, the value GetSize and GetMaxRecordSize return. The last 8 bytes are the
            /// type-specific payload that GetAdditionalInfo decodes.
            /// </summary>
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int EventType = 2;
            public static readonly int AdditionalInfo = 8;
        }
        /// <summary>
        /// This is the private static class to store the offset in the message buffer for each component
        /// </summary>
        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous field's offset plus that field's width, so the fields
            /// start at 0, 2, 4, 6, 10 and 12. Static initializers in a class run in textual order,
            /// so each line must stay below the one it adds to. If it were moved above, it would
            /// read that field as 0.
            /// </summary>
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int GlobalCounter = Size.EventTime + EventTime;
            public static readonly int EventType = Size.GlobalCounter + GlobalCounter;
            /// <summary>
            /// AdditionalInfo = 2 + 10 = 12, so the payload occupies bytes 12 through 19. Every
            /// payload index in GetAdditionalInfo, written as Offset.AdditionalInfo + n, must keep
            /// n below 8.
            /// </summary>
            public static readonly int AdditionalInfo = Size.EventType + EventType;
        }
        #endregion //Private Members

        #region Public Members
        /// <summary>
        /// Public member to hold the Record Number of the Miscellaneous Event
        /// </summary>
        public string RecordNo = string.Empty;
        /// <summary>
        /// Public member to hold the Date of the Miscellaneous Event
        /// </summary>
        public string EventDate = string.Empty;
        /// <summary>
        /// Public member to hold the Time if the Miscellaneous Event
        /// </summary>
        public string EventTime = string.Empty;
        /// <summary>
        /// Public member to hold the Global Counter number at which the Event has occurred
        /// </summary>
        public string GlobalCounter = string.Empty;
        /// <summary>
        /// Public member to hold the type of Event that has occurred
        /// </summary>
        public string EventType = string.Empty;
        /// <summary>
        /// Public member to hold the additional information of the miscellaneous event 
        /// </summary>
        public string AdditionalInfo = string.Empty;
        /// <summary>
        /// Public member to hold the type of event as Integer
        /// </summary>
        public UInt16 EventTypeInt = 0x0000;
        /// <summary>
        /// Public member to hold the additional information of the miscellaneous event in bytes
        /// </summary>
        public List<byte> AdditionalInfoBytes = null;
        #endregion //Public Members
        #region Private member
        // Previous info holds the previous state if any changes happened, current info holds the current value and the remainingInfo holds
        // remaining bytes if applicable, else it will be empty.
        private string previousInfo = string.Empty;
        /// <summary>
        /// Only GetAdditionalInfo writes and reads these. It clears previousInfo and currentInfo on
        /// entry, and every decoding case assigns remainingInfo.
        /// </summary>
        private string currentInfo = string.Empty;
        private string remainingInfo = string.Empty;
        #endregion //Private member
        #region Public member
        public int firmware_version = 0;
        #endregion
        #region Constructor
        /// <summary>
        /// This is constructor to initialize the object with message buffer - 18 bytes of miscellaneous event.
        /// </summary>
        /// <param name="eventBytes">Buffer of 18 bytes miscellaneous event</param>
        /// <param name="needReverseRecordNo">True if Record No is to be reversed else false</param>
        /// <returns>MiscellaneousEventEx object</returns>
        public MiscellaneousEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            // Any exception during decoding is logged and swallowed, such as GetRange or
            // BitConverter throwing on a buffer shorter than 20 bytes. Fields assigned before the
            // failure keep their values and the rest stay empty or null, so callers get a partly
            // filled object instead of an exception.
            try
            {
                // With no buffer, every string field stays empty, EventTypeInt stays 0 and
                // AdditionalInfoBytes stays null.
                if(eventBytes == null)
                    return;

                // GetRange returns a new list, so reversing it below changes neither the caller's
                // buffer nor the later reads from it.
                List<byte> recList = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    // Swapping the two bytes reads the record number in the opposite byte order.
                    // Bytes 0x01 0x02 give 0x0201 = 513 on a little-endian host, and 0x0102 = 258
                    // when reversed.
                    recList.Reverse();
                }
                // BitConverter reads in the host's byte order, which is little-endian on common
                // platforms. The other header fields are read that way with no option to reverse
                // them.
                RecordNo = Convert.ToString(BitConverter.ToUInt16(recList.ToArray(), 0));
                // Date and time are 16-bit raw values that DateUtil turns into display text. Each
                // ToArray call builds a fresh array for that read.
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate));
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime));
                // The global counter is the only 32-bit header field, bytes 6 to 9, and is printed
                // as an unsigned decimal.
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                // The numeric type is kept next to the name because GetAdditionalInfo selects its
                // layout by this number, not by the name.
                EventTypeInt = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);
                EventType = GetEventType(EventTypeInt);
                // An empty name from MiscEventList marks a type it does not know, and such records
                // skip payload decoding entirely.
                if(EventType == string.Empty)
                {
                    EventType = "Invalid Event - " + Convert.ToString(EventTypeInt);
                    // The three leading commas leave Previous Value, Current Value and Other
                    // Information empty, so the 8 payload bytes land in the Remaining Data column.
                    // This keeps the four value columns that GetEventTypeHeader declares. This
                    // path passes " 0x" as the separator, while the decoded types pass a space.
                    AdditionalInfo = ",,," + Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), " 0x");
                }
                else
                {
                    // A type that MiscEventList names but that has no case in GetAdditionalInfo
                    // yields an empty string here. A decoding exception yields "N/A".
                    AdditionalInfo = GetAdditionalInfo(EventTypeInt, eventBytes);
                }
                // The raw 8-byte payload is stored for known and unknown types alike, including
                // when decoding uses only part of it.
                AdditionalInfoBytes = eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo);
            }
            catch (Exception e)
            {
                // Logged only; the object stays usable with whatever fields were already filled.
                CommLibraryLogger.ErrorDump(e);
            }
        }
        #endregion //Constructor

        #region Private Interface
        /// <summary>
        /// This function gives the Additional information of the miscellaneous event depending upon the type
        /// </summary>
        /// <param name="eventType">Type of the Miscellaneous event that has occurred</param>
        /// <param name="eventBytes">Additional Information of the miscellaneous event in bytes</param>
        /// <returns>string of additional information of miscellaneous event</returns>
        string GetAdditionalInfo(ushort eventType, List<byte> eventBytes)
        {
            // Each case builds four comma-separated fields that match the header: Previous Value,
            // Current Value, Other Information and Remaining Data. Most cases leave Other
            // Information empty with ",,". The cases that fill it place a payload byte or value
            // between the second and third commas.
            string retValue = string.Empty;
            // The helper fields live on the instance, so they are cleared first. Cases that build
            // retValue directly, and types with no case, then leave them empty.
            previousInfo = string.Empty;
            currentInfo = string.Empty;
            try
            {
                // Payload positions below are relative to Offset.AdditionalInfo (byte 12). In most
                // cases Remaining is the tail of the payload after the last decoded byte,
                // formatted by Helper.FormatBytesToString.
                switch (eventType)
                {
                    case 0:
                    case 26:
                        {
                            // Payload bytes 0-3 and 4-7 are two 32-bit values formatted the same
                            // way: the top byte as two hex digits in parentheses, the low 24 bits
                            // as decimal. For example, 0x0A000123 gives "(0x0A) 291". They fill
                            // Previous and Current, and all 8 bytes are used, so Remaining is
                            // empty.
                            int fw_Version = BitConverter.ToInt32(eventBytes.ToArray(), Offset.AdditionalInfo);
                            int fw_VersionSimulated = BitConverter.ToInt32(eventBytes.ToArray(), Offset.AdditionalInfo + 4);
                            // fw_Version is signed, so the uint mask promotes the expression to 64
                            // bits. The shift still yields the top byte in the range 0..255 when
                            // the value is negative, so Convert.ToByte does not overflow.
                            byte v1 = Convert.ToByte((fw_Version & 0xFF000000) >> 24);
                            // PadLeft supplies the two-digit width, so hex "5" becomes "05". The
                            // {0:D2} format has no effect on a string argument.
                            string v1_str = string.Format("{0:D2}", v1.ToString("X").PadLeft(2, '0'));
                            string v2_str = (fw_Version & 0x00FFFFFF).ToString();
                            byte v3 = Convert.ToByte((fw_VersionSimulated & 0xFF000000) >> 24);
                            string v3_str = string.Format("{0:D2}", v3.ToString("X").PadLeft(2, '0'));
                            string v4_str = (fw_VersionSimulated & 0x00FFFFFF).ToString();
                            previousInfo = "(0x" + v1_str + ") " + v2_str;
                            currentInfo = "(0x" + v3_str + ") " + v4_str;
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 1:
                        {
                            // Case 1 reads two 3-byte groups, each a 16-bit time at +0 or +3
                            // followed by a flag byte at +2 or +5. The flag is compared through
                            // its decimal text, so any value other than 0 adds a leading minus
                            // sign.
                            string previousDateStr = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)));
                            string previousRemainder = (Convert.ToString(eventBytes.ToArray()[Offset.AdditionalInfo + 2]) == "0") ? "" : "-";
                            string currentDateStr = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 3)));
                            string currentRemainder = (Convert.ToString(eventBytes[Offset.AdditionalInfo + 5]) == "0") ? "" : "-";
                            // Only the first five characters of each time text are kept. A
                            // non-empty text shorter than five characters would make Substring
                            // throw, and the whole payload would then show "N/A".
                            previousInfo = previousRemainder + ((previousDateStr == "") ? "" : previousDateStr.Substring(0, 5));
                            currentInfo = currentRemainder + ((currentDateStr == "") ? "" : currentDateStr.Substring(0, 5));
                            // Only bytes +6 and +7 are left for Remaining.
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, Size.AdditionalInfo - 6).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 2:
                        {
                            // Case 2 prints two unsigned 16-bit values at +0 and +2 as Previous
                            // and Current, and bytes +4 to +7 as Remaining.
                            previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 3:
                        {
                            // Case 3 uses all 8 bytes: a date and time pair at +0/+2 for Previous
                            // and another at +4/+6 for Current, each joined by a single space.
                            previousInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo))) + " ";
                            previousInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)));
                            currentInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4))) + " ";
                            currentInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 6)));
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 4:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 27:
                    case 28:
                        {
                            // These types share the layout of case 2.
                            previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 29:
                        {
                            // Case 29 differs from case 2 only in reading Previous as signed.
                            // Bytes 0xFF 0xFF give "-1" here but would give "65535" in Current.
                            previousInfo = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 5:
                        {
                            // Case 5 has a single 16-bit value. Current stays empty and bytes +2
                            // to +7 are Remaining.
                            previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            currentInfo = "";
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 13:
                        {
                            previousInfo = "";
                            // The 16-bit test code selects a label, and the number is kept in
                            // front of it, as in "3: ROM Test". Any value outside 1..8 gets the
                            // fallback label.
                            UInt16 testCode = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo);
                            switch (testCode)
                            {
                                case 1:
                                    currentInfo = testCode + ": Battery Test";
                                    break;
                                case 2:
                                    currentInfo = testCode + ": RAM Test";
                                    break;
                                case 3:
                                    currentInfo = testCode + ": ROM Test";
                                    break;
                                case 4:
                                    currentInfo = testCode + ": BLE Test";
                                    break;
                                case 5:
                                    currentInfo = testCode + ": Flash Test";
                                    break;
                                case 6:
                                    currentInfo = testCode + ": EEPROM Test";
                                    break;
                                case 7:
                                    currentInfo = testCode + ": A2D Test";
                                    break;
                                case 8:
                                    currentInfo = testCode + ": Accelerometer Test";
                                    break;
                                default:
                                    currentInfo = testCode + ": Unknow Test Code";
                                    break;
                            }
                            // The label goes to Current and Previous stays empty. Bytes +2 to +7
                            // remain.
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 24:
                    case 25:
                        {
                            // For these types byte +0 goes to the Other Information column. The
                            // two 16-bit values start at the odd offsets +1 and +3, and bytes +5
                            // to +7 remain.
                            previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 1));
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 3));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 5, Size.AdditionalInfo - 5).ToArray(), ' ');
                            // Byte +0 is written in decimal between the second and third commas,
                            // so a value of 7 sits alone in Other Information.
                            retValue = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        }
                        break;
                    case 20:
                    case 21:
                        {
                            UInt16 previousinfoUint16 = eventBytes[Offset.AdditionalInfo + 1];
                            // Each value is one byte in tenths: byte 37 gives "3.7" and byte 0
                            // gives "0.0", so the range is 0.0 to 25.5. Byte +0 goes to Other
                            // Information, and bytes +3 to +7 remain.
                            float previousInfoFloat = Convert.ToSingle(previousinfoUint16) / 10.0f;
                            // ToString("0.0") uses the invariant culture, so the decimal mark is
                            // always a dot and never splits the CSV field.
                            previousInfo = previousInfoFloat.ToString("0.0", CultureInfo.InvariantCulture);
                            UInt16 currentinfoUint16 = eventBytes[Offset.AdditionalInfo + 2];
                            float currentInfoFloat = Convert.ToSingle(currentinfoUint16) / 10.0f;
                            currentInfo = currentInfoFloat.ToString("0.0", CultureInfo.InvariantCulture);

                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, Size.AdditionalInfo - 3).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        }
                        break;
                    case 22:
                    case 23:
                        {
                            // Same layout as cases 20 and 21, but bytes +1 and +2 are printed as
                            // plain integers without scaling.
                            previousInfo = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                            currentInfo = Convert.ToString(eventBytes[Offset.AdditionalInfo + 2]);
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, Size.AdditionalInfo - 3).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        }
                        break;
                    case 30:
                        {
                            previousInfo = "";
                            // Only byte +0 is the fault code. CriticalFaultRetriever supplies its
                            // text, which fills Current.
                            Int16 faultCode = eventBytes[Offset.AdditionalInfo];
                            currentInfo = getCriticalFaultString(faultCode);
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, Size.AdditionalInfo - 1).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 31:
                        {
                            // Case 31 splits the 32-bit value at +0 into a hex top byte and a
                            // decimal low 24 bits, as cases 0 and 26 do. The result is written
                            // straight into the Previous column, so the helper fields for Previous
                            // and Current stay empty.
                            UInt32 pc = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo);
                            byte v1 = Convert.ToByte((pc & 0xFF000000) >> 24);
                            string v1_str = string.Format("{0:D2}", v1.ToString("X").PadLeft(2, '0'));
                            string v2_str = (pc & 0x00FFFFFF).ToString();
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = "(0x" + v1_str + ") " + v2_str + ",,," + remainingInfo;
                        }
                        break;
                    case 32:
                        {
                            previousInfo = "";
                            // All 8 bytes are printed as Current, with nothing left for Remaining.
                            currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 33:
                    case 34:
                        {
                            previousInfo = "";
                            // Cases 33 to 35 print the 16-bit value at +0 as Current and the other
                            // six bytes as Remaining. Case 35 has its own label but the same body.
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 35:
                        {
                            previousInfo = "";
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 36:
                        {
                            // Same layout as case 2.
                            previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 37:
                        {
                            // Bytes +0 and +1 are phase codes, each shown as "code:translation"
                            // from QuickCommands. The 16-bit value at +2 fills Other Information,
                            // and bytes +4 to +7 remain.
                            string previousInformation = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                            string currentInformation = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                            previousInfo = previousInformation + ":" + QuickCommands.GetCurrentPhaseTranslation(previousInformation);
                            currentInfo = currentInformation + ":" + QuickCommands.GetCurrentPhaseTranslation(currentInformation);
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + "," + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)) + "," + remainingInfo;
                        }
                        break;
                    case 38:
                        {
                            string previousInformation = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                            string currentInformation = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);

                            // Same shape as case 37 but with a different QuickCommands lookup and
                            // no Other value. Bytes +2 to +7 remain.
                            previousInfo = previousInformation + ":" + QuickCommands.GetReadyForCalibrationTranslation(previousInformation);
                            currentInfo = currentInformation + ":" + QuickCommands.GetReadyForCalibrationTranslation(currentInformation);
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 39:
                        {
                            previousInfo = "";
                            // The signed 32-bit value at +0 goes in Current, and bytes +4 to +7
                            // remain.
                            currentInfo = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.AdditionalInfo));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 40:
                        {
                            previousInfo = "";
                            // All 8 bytes are turned into text by Helper.BytesToASCII and shown as
                            // Current.
                            currentInfo = Helper.BytesToASCII(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray());
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 41:
                        {
                            previousInfo = "";
                            // The change byte is compared as its decimal text, so "85" means byte
                            // value 85. The code is kept in front of the label, as in "0: New
                            // Key".
                            var changeType = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                            if (changeType == "0")
                            {
                                currentInfo = changeType + ": New Key";
                            }
                            else if (changeType == "85")
                            {
                                currentInfo = changeType + ": Key Deleted";
                            }
                            else
                            {
                                currentInfo = changeType + ": Unknown Change";
                            }
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, Size.AdditionalInfo - 1).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 42:
                        {
                            // Byte +0 is the previous mode and byte +1 the new one, both shown as
                            // "code:name" from getModeChangeInfo. Bytes +2 to +7 remain.
                            previousInfo = getModeChangeInfo(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                            currentInfo = getModeChangeInfo(Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 43:
                        {
                            // Case 43 decodes the upper four bytes (+4 to +7) and prints the lower
                            // four (+0 to +3) as Remaining, the reverse of the other cases. The
                            // split value goes into the Previous column.
                            UInt32 timeVal = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo + 4);
                            byte v1 = Convert.ToByte((timeVal & 0xFF000000) >> 24);
                            string v1_str = string.Format("{0:D2}", v1.ToString("X").PadLeft(2, '0'));
                            string v2_str = (timeVal & 0x00FFFFFF).ToString();
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo - 4).ToArray(), ' ');
                            retValue = "(0x" + v1_str + ") " + v2_str + ",,," + remainingInfo;
                        }
                        break;
                    case 44:
                    case 45:
                    case 46:
                    case 49:
                    case 50:
                    case 51:
                    case 53:
                    case 54:
                    case 56:
                    case 57:
                    case 58:
                    case 59:
                    case 60:
                    case 61:
                    case 62:
                    case 63:
                    case 64:
                    case 77:
                    case 78:
                    case 79:
                    case 80:
                    case 81:
                    case 82:
                    case 84:
                    case 88:
                    case 93:
                    case 94:
                        {
                            // These types have no decoded fields. All 8 payload bytes go to
                            // Remaining, and the three other value columns are empty.
                            previousInfo = "";
                            currentInfo = "";
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 52:
                        {
                            previousInfo = "";
                            // Case 52 fills Current with all 8 bytes in two groups: three
                            // formatted bytes, then the fourth byte as decimal padded to two
                            // digits, repeated for bytes +4 to +7. Padding only adds digits, so 5
                            // becomes "05" while 123 stays "123".
                            currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, 3).ToArray(), ' ') + " ";
                            currentInfo += Convert.ToString(eventBytes[Offset.AdditionalInfo + 3]).PadLeft(2, '0') + " ";
                            currentInfo += Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, 3).ToArray(), ' ') + " ";
                            currentInfo += Convert.ToString(eventBytes[Offset.AdditionalInfo + 7]).PadLeft(2, '0');
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 65:
                    case 66:
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        {
                            previousInfo = "";
                            // Only byte +2 is examined: 0 is shown as Disabled and 85 as Enabled.
                            // Bytes +0 and +1 appear in no column and are available only through
                            // AdditionalInfoBytes. Bytes +3 to +7 remain.
                            byte featureState = eventBytes[Offset.AdditionalInfo + 2];
                            if (featureState == 0)
                            {
                                currentInfo = featureState + ": Disabled";
                            }
                            else if (featureState == 85)
                            {
                                currentInfo = featureState + ": Enabled";
                            }
                            else
                            {
                                currentInfo = featureState + ": Unknown Change";
                            }
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, Size.AdditionalInfo - 3).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 87:
                        {
                            previousInfo = "";
                            // Only the low two bits of byte +0 count; for example, 0x06 & 0x03 =
                            // 2. A result of 3 matches no branch and leaves Current empty.
                            // Remaining starts at +1, so byte +0 itself is not printed.
                            byte updateStatus = (byte)(eventBytes[Offset.AdditionalInfo] & 0x03);
                            if (updateStatus == 0)
                            {
                                currentInfo = updateStatus + ": FW update was started";
                            }
                            else if (updateStatus == 1)
                            {
                                currentInfo = updateStatus + ": Failure due to incorrect key exchange";
                            }
                            else if (updateStatus == 2)
                            {
                                currentInfo = updateStatus + ": Failure due to bad bootloader image";
                            }
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, Size.AdditionalInfo - 1).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 89:
                        {
                            // Case 89 shows two 16-bit dates at +0 and +2, and Previous ends with
                            // a trailing space. The 32-bit value at +4 is split as in case 31 and
                            // appended to Current after a space.
                            previousInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo))) + " ";
                            currentInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)));
                            UInt32 tempReg = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo + 4);
                            byte v1 = Convert.ToByte((tempReg & 0xFF000000) >> 24);
                            string v1_str = string.Format("{0:D2}", v1.ToString("X").PadLeft(2, '0'));
                            string v2_str = (tempReg & 0x00FFFFFF).ToString();
                            currentInfo += " (0x" + v1_str + ") " + v2_str;
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 90:
                        {
                            // Same two dates as case 89. Byte +4 is skipped, and bytes +5 to +7
                            // remain.
                            previousInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo))) + " ";
                            currentInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 5, Size.AdditionalInfo - 5).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 91:
                        {
                            previousInfo = "";
                            // The signed 16-bit value at +0 goes in Current. Bytes +2 to +7 are
                            // not printed.
                            currentInfo = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 92:
                        {
                            // Byte +0 is the previous setting and byte +1 the current one. A value
                            // of 0 reads as two calibrations per day and 1 as one per day. Any
                            // other value leaves only the "Previous Value:" or "Current Value:"
                            // prefix.
                            byte prevValue = eventBytes[Offset.AdditionalInfo];
                            byte currentValue = eventBytes[Offset.AdditionalInfo + 1];
                            string calMethodValue = "";
                            if (prevValue == 0) calMethodValue = "Two cal per day ";
                            else if (prevValue == 1) calMethodValue = "One cal per day ";
                            previousInfo = "Previous Value:" + calMethodValue;
                            // Cleared so that an unknown current value does not reuse the previous
                            // label.
                            calMethodValue = "";
                            if (currentValue == 0) calMethodValue = "Two cal per day ";
                            else if (currentValue == 1) calMethodValue = "One cal per day ";
                            currentInfo = "Current Value:" + calMethodValue;
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 47:
                        {
                            // Byte +0 names the erased log and byte +1 the cause, both as
                            // "code:text". For example, bytes 255 and 2 give "255:All Logs" and
                            // "2:Reset to Factory Defaults".
                            previousInfo = getInfoOnWhichLogErased(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                            currentInfo = getLogErasureCause(Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]));
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 48:
                        {
                            // Raw bytes +0 and +1 are printed in decimal behind fixed prefixes,
                            // and bytes +2 to +7 remain.
                            previousInfo = "Previous MSP:" + Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                            currentInfo = "New MSP Written:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, Size.AdditionalInfo - 2).ToArray(), ' ');
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 55:
                        {
                            // Byte +0 selects the subtype text which, unlike the other lookups,
                            // leaves out the numeric code.
                            previousInfo = "Subtype: " + getMEPSubtype(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                            // The float starts at the unaligned offset +1. Its text uses the
                            // invariant culture. Convert.ToString never returns null for a float, so
                            // the ?? fallback never applies.
                            currentInfo = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.AdditionalInfo + 1), CultureInfo.InvariantCulture) ?? "";
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 5, Size.AdditionalInfo - 5).ToArray(), ' ');
                            // Case 55 arranges its four fields differently from the others. Bytes
                            // +5 to +7 go to Other Information, and the Remaining column repeats
                            // all 8 payload bytes.
                            retValue = previousInfo + "," + currentInfo + "," + remainingInfo + "," + Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                        }
                        break;
                    case 76:
                        {
                            previousInfo = "";
                            // Two 32-bit floats fill all 8 bytes. The Other and Remaining columns
                            // are left empty.
                            currentInfo = "Threshold = " + Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.AdditionalInfo), CultureInfo.InvariantCulture);
                            currentInfo += " Value = " + Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.AdditionalInfo + 4), CultureInfo.InvariantCulture);
                            remainingInfo = "";
                            retValue = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    // A type that MiscEventList names but that has no case here returns an empty
                    // string, with the helper fields left cleared.
                    default:
                        break;
                }
                return retValue;
            }
            catch (Exception ex)
            {
                // Any decoding failure, such as Substring in case 1 or a failed conversion,
                // replaces the whole payload text with "N/A" after logging.
                retValue = "N/A";
                CommLibraryLogger.ErrorDump(ex);
                return retValue;
            }
        }
        /// <summary>
        /// Maps the decimal text of payload byte +0 in case 55 to a subtype name. Only "0" to "5"
        /// have entries; anything else gets the fallback.
        /// </summary>
        string getMEPSubtype(string subTypeNumStr)
        {
            string type = string.Empty;

            switch (subTypeNumStr)
            {
                case "0":
                    type = "Unknown";
                    break;
                case "1":
                    type = "MEP value";
                    break;
                case "2":
                    type = "Ref channel instability metric";
                    break;
                case "3":
                    type = "Drift metric";
                    break;
                case "4":
                    type = "Low ref metric";
                    break;
                case "5":
                    type = "Spike MEP";
                    break;
                default:
                    type = "Unknown Subtype";
                    break;
            }

            return type;
        }

        /// <summary>
        /// Turns a byte's decimal text into "code:log name". "255" stands for all logs, and
        /// unmatched codes get the same name as "0".
        /// </summary>
        string getInfoOnWhichLogErased(string logStr)
        {
            string logName = string.Empty;

            switch (logStr)
            {
                case "0":
                    logName = "Unknown Log";
                    break;
                case "1":
                    logName = "Blood Log";
                    break;
                case "2":
                    logName = "Alert Log";
                    break;
                case "3":
                    logName = "Error Log";
                    break;
                case "4":
                    logName = "Patient Log";
                    break;
                case "5":
                    logName = "Battery Log";
                    break;
                case "6":
                    logName = "Misc Log";
                    break;
                case "7":
                    logName = "Sensor Log";
                    break;
                case "8":
                    logName = "Math Log";
                    break;
                case "9":
                    logName = "Date Log";
                    break;
                case "255":
                    logName = "All Logs";
                    break;
                default:
                    logName = "Unknown Log";
                    break;
            }

            return (logStr + ":" + logName);
        }

        /// <summary>
        /// Returns "code:cause" for codes "0" to "3" and "code:Unknown Cause" for any other code.
        /// </summary>
        string getLogErasureCause(string reasonRawStr)
        {
            string reason = string.Empty;

            switch (reasonRawStr)
            {
                case "0":
                    reason = "Protocol Command";
                    break;
                case "1":
                    reason = "Memory Map Change";
                    break;
                case "2":
                    reason = "Reset to Factory Defaults";
                    break;
                case "3":
                    reason = "Log-write Error Repair";
                    break;
                default:
                    reason = "Unknown Cause";
                    break;
            }

            return (reasonRawStr + ":" + reason);
        }

        /// <summary>
        /// Maps a mode byte's decimal text to "code:mode". For example, "3" gives "3:Sleep Mode"
        /// and "9" gives "9:Unknown Mode".
        /// </summary>
        string getModeChangeInfo(string modeStr)
        {
            string info = string.Empty;
            switch (modeStr)
            {
                case "0":
                    info = "Active Mode";
                    break;
                case "1":
                    info = "Docked Mode";
                    break;
                case "2":
                    info = "Transmitter Placement Mode";
                    break;
                case "3":
                    info = "Sleep Mode";
                    break;
                case "4":
                    info = "Dormant Mode";
                    break;
                case "5":
                    info = "Fault Mode";
                    break;
                case "6":
                    info = "Discoverable Mode";
                    break;
                case "7":
                    info = "Diagnostic Mode";
                    break;
                default:
                    info = "Unknown Mode";
                    break;
            }
            return (modeStr + ":" + info);
        }

        /// <summary>
        /// Widens the fault byte to Int16 and leaves the text entirely to CriticalFaultRetriever.
        /// </summary>
        private string getCriticalFaultString(Int16 faultCode)
        {
            return CriticalFaultRetriever.getCriticalFaultString(faultCode);
        }
        #endregion //Private Interface
        #region Public Interface
        /// <summary>
        /// This function gives the type of miscellaneous type depending upon the event type
        /// </summary>
        /// <param name="eventType">Type of miscellaneous event that is occured</param>
        /// <returns>string of type of miscellaneous event</returns>
        private string GetEventType(ushort eventType)
        {
            // Delegates to MiscEventList. The constructor treats an empty result as an unknown
            // type.
            string retType = "";
            retType = MiscEventList.GetEventType(eventType);
            return retType;
        }
        /// <summary>
        /// This function is to get record number from the Miscellaneous Event
        /// </summary>
        /// <returns>string of miscellaneous event record number</returns>
        public string GetRecordNumber()
        {
            return RecordNo;
        }
        /// <summary>
        /// This function is to get the date of the miscellaneous event
        /// </summary>
        /// <returns>string of miscellaneous event date</returns>
        public string GetDateEvent()
        {
            return EventDate;
        }
        /// <summary>
        /// This function is to get the time of the miscellaneous event
        /// </summary>
        /// <returns>string of miscellaneous event time</returns>
        public string GetTimeEvent()
        {
            return EventTime;
        }
        /// <summary>
        /// This function is to get the global counter value of the miscellaneous event
        /// </summary>
        /// <returns>string of global counter value</returns>
        public string GetGlobalCounter()
        {
            return GlobalCounter;
        }
        /// <summary>
        /// This function is to get the size of the miscellaneous event record
        /// </summary>
        /// <returns>18 bytes sized miscellaneous event record</returns>
        public UInt16 GetSize()
        {
            // Sums the Size table, giving 20 bytes. GetMaxRecordSize computes the same value.
            return (ushort)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo);
        }
        /// <summary>
        /// This function is to get the maximum record size of the miscellaneous event record
        /// </summary>
        /// <returns>18 bytes sized miscellaneous event record</returns>
        public static UInt16 GetMaxRecordSize()
        {
            // Callable without an instance and returns the same 20 as GetSize.
            return (ushort)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo);
        }
        #endregion //Public Interface

        #region ILogEvent members
        /// <summary>
        /// This function gives the type of the record
        /// </summary>
        /// <returns>READERMISC is the string returned as the event type</returns>
        public string GetEventType()
        {
            // This tag is also the first column that GetCSVLine writes and the first header cell.
            return "READERMISC";
        }
        /// <summary>
        /// This function gives the Additional Information of the Event
        /// </summary>
        /// <returns>Empty String is returned</returns>
        public virtual string GetEventValue()
        {
            // Returns empty. The decoded payload text is held in AdditionalInfo and written by
            // GetCSVLine.
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string csvString = "";
            // There are ten header cells, and the four between Event Type and Record# match the
            // four fields GetAdditionalInfo builds. The header ends with CR LF so a data row can
            // follow it directly.
            csvString = "READERMISC,MM/DD/YYYY,HH:MM:SS,Global Counter,Event Type,Previous Value,Current Value," + 
            "Other Information,Remaining Data,Record#\r\n";
            return csvString;
        }
        /// <summary>
        /// This function provides string representation of the miscellanenous object with record number, date and time of the event.
        /// </summary>
        /// <returns>Miscellaneous Record information string</returns>
        public string GetEventDetails()
        {
            string retDetails = string.Empty;
            try
            {
                // Leaves out the global counter and inserts AdditionalInfo with its internal
                // commas.
                retDetails = "Record No  - " + RecordNo + " , Date  - " + EventDate + " , Time - " + EventTime +
                            " , Event Type - " + EventType + " , Additional Information - " + AdditionalInfo;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
            }
            return retDetails;
        }

        public string GetCSVLine(bool headerStatus)
        {
            string retDetails = string.Empty;
            try
            {
                // headerStatus false means the header has not been written yet, so it is prepended
                // with its CR LF. The data row itself has no line ending, so line breaks between
                // rows are left to the caller.
                if (!headerStatus)
                {
                    string headerString = GetEventTypeHeader();
                    retDetails = headerString;
                }
                // The column order must match GetEventTypeHeader: tag, date, time, counter, type,
                // the four payload fields from AdditionalInfo, then the record number.
                retDetails = retDetails + "READERMISC,";
                retDetails = retDetails + EventDate + ",";
                retDetails = retDetails + EventTime + ",";
                retDetails = retDetails + GetGlobalCounter() + ",";
                retDetails = retDetails + EventType + ",";
                retDetails = retDetails + AdditionalInfo;
                // The record number comes last in the row even though it is the first field in the
                // binary record.
                retDetails = retDetails + "," + GetRecordNumber();
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
            }
            return retDetails;
        }
        #endregion
    }
}
