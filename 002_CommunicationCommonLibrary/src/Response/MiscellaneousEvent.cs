/*
 * Parses one fixed 16-byte miscellaneous log record and turns it into display text and a CSV row.
 * The constructor slices the record using the Size and Offset tables and decodes the record
 * number, date, time and event type. It then passes the whole byte list to GetAdditionalInfo,
 * which decodes the last 8 bytes differently for each event type into a comma-separated "previous,
 * current, other, remaining" string. The decoded strings are kept in public fields that GetCSVLine
 * and GetEventDetails read later, so those methods show only what the constructor managed to
 * decode. Parsing errors are caught and logged rather than thrown, and any field not yet set keeps
 * its empty default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response {

    /// <summary>
    /// Implements ILogEvent for the reader's miscellaneous log. All decoding happens once in the
    /// constructor, and the public getters only return the stored strings.
    /// </summary>
    public class MiscellaneousEvent : ILogEvent {
        /// <summary>
        /// Decimal text of the 16-bit record number. It stays empty if the constructor returns
        /// early on null input or fails before this step.
        /// </summary>
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        /// <summary>
        /// Human-readable event name from GetEventType(ushort). It is empty when the number has no
        /// name, and the constructor treats that as an invalid event.
        /// </summary>
        public string EventType = string.Empty;
        /// <summary>
        /// Comma-separated detail text that fills the Previous Value, Current Value, Other
        /// Information and Remaining Data columns of the CSV row. It can instead hold an "Invalid
        /// Event" text, or "N/A" when decoding threw.
        /// </summary>
        public string AdditionalInfo = string.Empty;
        /// <summary>
        /// Raw event type number read from bytes 6-7. It is kept alongside the name so that unknown
        /// numbers can still be reported.
        /// </summary>
        public ushort EventTypeInt = 0;
        /// <summary>
        /// List of bytes 8-15 taken with GetRange. It is set last in the constructor, so it stays
        /// null if the input was null or any earlier step threw.
        /// </summary>
        public List<byte> AdditionalInfoBytes = null;

        /// <summary>
        /// Byte width of each field in a record. The widths add up to 16, which GetSize and
        /// GetMaxRecordSize report.
        /// </summary>
        private static class Size {
            public static readonly int RecordNo = 2;
            public static readonly int EventDate = 2;
            public static readonly int EventTime = 2;
            public static readonly int EventType = 2;
            public static readonly int AdditionalInfo = 8;
        }

        /// <summary>
        /// Start of each field, computed as the previous field's offset plus its size: RecordNo 0,
        /// EventDate 2, EventTime 4, EventType 6, AdditionalInfo 8. Each initializer refers only to
        /// fields declared above it, so textual static initialization order produces these values.
        /// </summary>
        private static class Offset {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = MiscellaneousEvent.Size.RecordNo + MiscellaneousEvent.Offset.RecordNo;
            public static readonly int EventTime = MiscellaneousEvent.Size.EventDate + MiscellaneousEvent.Offset.EventDate;
            public static readonly int EventType = MiscellaneousEvent.Size.EventTime + MiscellaneousEvent.Offset.EventTime;
            public static readonly int AdditionalInfo = MiscellaneousEvent.Size.EventType + MiscellaneousEvent.Offset.EventType;
        }

        /// <summary>
        /// Scratch strings that GetAdditionalInfo fills in each branch and then joins into its
        /// return value.
        /// </summary>
        string previousInfo = string.Empty;
        string currentInfo = string.Empty;
        string remainingInfo = string.Empty;
        public int firmware_version = 0;

        /// <summary>
        /// Decodes a raw record laid out as in Offset and Size, so eventBytes must hold at least 16
        /// bytes from index 0. needReverseRecordNo reverses only the two record-number bytes. For
        /// example, bytes 0x01 0x02 read as 513 on a little-endian host without the flag and as 258
        /// with it. Date, time and type are always read in the platform byte order.
        /// </summary>
        public MiscellaneousEvent(List<byte> eventBytes, bool needReverseRecordNo = false) {
            try {
                // A null record leaves every string field empty and AdditionalInfoBytes null, and
                // nothing is logged.
                if (eventBytes == null) {
                    return;
                }
                // GetRange returns a new list, so reversing it below does not reorder eventBytes
                // itself.
                List<byte> recordNoBytes = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo) {
                    recordNoBytes.Reverse();
                }
                // The two record-number bytes are read as an unsigned 16-bit value, so the text
                // ranges from "0" to "65535".
                this.RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNoBytes.ToArray(), 0));
                // Bytes 2-3 are a 16-bit sensor date that DateUtil converts to display text.
                // eventBytes.ToArray() copies the list each time a field is read.
                this.EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate));
                this.EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime));
                // Bytes 6-7 select both the event name and the branch of GetAdditionalInfo that
                // decodes the remaining 8 bytes.
                this.EventTypeInt = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);
                this.EventType = GetEventType(this.EventTypeInt);
                // An empty name means GetEventType does not know the number, for example 14 or 15.
                // In that case the type number and the 8 payload bytes are formatted by
                // Helper.FormatBytesToString instead of being decoded. For example, type 14 gives
                // "Invalid Event - 14," followed by the formatted bytes.
                if (this.EventType == string.Empty) {
                    this.AdditionalInfo = "Invalid Event - " + Convert.ToString(this.EventTypeInt) + "," +
                                          Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), " 0x");
                } else {
                    // GetAdditionalInfo catches its own exceptions and returns "N/A", so a bad
                    // payload does not skip the AdditionalInfoBytes step below.
                    this.AdditionalInfo = GetAdditionalInfo(this.EventTypeInt, eventBytes);
                }
                this.AdditionalInfoBytes = eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo);
            } catch (Exception ex) {
                CommLibraryLogger.ErrorDump(ex, "");
            }
        }

        /// <summary>
        /// Business logic to get additional info depending upon the event type.
        /// </summary>
        /// <param name="eventType">Event type</param>
        /// <param name="eventBytes">Bytes of the whole log record; the additional info starts at its offset.</param>
        /// <returns>String which needs to be displayed in CSV file/dialog. Should be properly formatted based on event types.</returns>
        private string GetAdditionalInfo(ushort eventType, List<byte> eventBytes) {
            // For most types the result has four comma-separated parts that match the Previous
            // Value, Current Value, Other Information and Remaining Data columns. Other
            // Information is empty unless a branch fills it. Type numbers with no branch here,
            // such as 72-75 and 77, give an empty string even though GetEventType names them.
            string retInfo = string.Empty;
            // previousInfo and currentInfo are reset so that a branch that leaves one unset does
            // not show text from an earlier call.
            previousInfo = string.Empty;
            currentInfo = string.Empty;
            try {
                switch (eventType) {
                    case 0: //Linked Sensor ID Change Event
                    case 26: //Invalid Sensor
                        // Bytes 8-11 hold the previous sensor ID and bytes 12-15 the current one,
                        // each read as a 32-bit value.
                        uint preVal = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo);
                        uint curVal = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo+4);
                        // The top byte of the ID is a code printed as two hex digits, and the low
                        // 24 bits are a decimal sequence number. For example, 0x1A00012C gives
                        // "(0x1A) 300". The two-digit width comes from PadLeft, because the {0:D2}
                        // format has no effect on a string argument.
                        byte bytePreVal = Convert.ToByte((preVal & (0xFF000000)) >> 24);
                        byte byteCurVal = Convert.ToByte((curVal & (0xFF000000)) >> 24);
                        string preValSensorCode = string.Format("{0:D2}", (bytePreVal).ToString("X").PadLeft(2, '0'));
                        string preValSensorSeq = (((preVal & (0x00FFFFFF)))).ToString();
                        string curSensorCode = string.Format("{0:D2}", (byteCurVal).ToString("X").PadLeft(2, '0'));
                        string curSensorSeq = (((curVal & (0x00FFFFFF)))).ToString();
                        previousInfo = "(0x" + preValSensorCode + ") " + preValSensorSeq;
                        currentInfo = "(0x" + curSensorCode + ") " + curSensorSeq;
                        remainingInfo = "";
                        // Other Information stays empty and nothing remains, because both IDs use
                        // all 8 payload bytes.
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 1: //Time Zone Change Event
                        // Bytes 8-9 and 11-12 are times formatted by DateUtil. Bytes 10 and 13 are
                        // sign flags, and any nonzero value adds a "-" prefix. Bytes 14-15 go to
                        // the remaining column.
                        string preValueTimeZoneStr = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo)));
                        string preValueSignStr = (Convert.ToString(eventBytes.ToArray()[Offset.AdditionalInfo + 2]) == "0") ? "" : "-";
                        string curValueTimeZoneStr = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 3)));
                        string curValueSignStr = (Convert.ToString(eventBytes[Offset.AdditionalInfo + 5]) == "0") ? "" : "-";
                        // Only the first five characters of the formatted time are kept. If
                        // DateUtil returns a non-empty string shorter than five characters,
                        // Substring throws and the whole result becomes "N/A".
                        previousInfo = preValueSignStr + ((preValueTimeZoneStr == "") ? "" : preValueTimeZoneStr.Substring(0, 5));
                        currentInfo = curValueSignStr + ((curValueTimeZoneStr == "") ? "" : curValueTimeZoneStr.Substring(0, 5));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 6, (Size.AdditionalInfo - 6)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 2: //Sensor EEPROM Change Event
                        // The previous and current values are two unsigned 16-bit words at bytes
                        // 8-9 and 10-11. Bytes 12-15 are passed to Helper.FormatBytesToString as
                        // remaining data.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    // The previous value is a date word at bytes 8-9 plus a time word at 10-11,
                    // joined by a space. The current value uses bytes 12-15 in the same way, so no
                    // bytes remain.
                    case 3: //Sensor Insert Date Change
                        //This sensor date to display date only needs 4 bytes for preVal & curVal
                        previousInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo))) + " ";
                        previousInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)));
                        currentInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 4))) + " ";
                        currentInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 6)));
                        remainingInfo = "";
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    // Types 4 to 12, 27 and 28 share the type 2 layout: two unsigned words, then
                    // four leftover bytes.
                    case 4: //Sensor EEPROM Gain Change (Measurement 1)
                    case 6: //Sensor EEPROM Gain Change (Measurement 2)
                    case 7: //Sensor EEPROM Gain Change (Measurement 3)
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 27: //Sensor Error
                    case 28: //High Sensor Temperature
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4) ).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 29: //High Transmitter Temperature
                        // Here the previous word is read as signed and the current word as
                        // unsigned. On a little-endian host, bytes F6 FF give "-10" as the
                        // previous value but would give "65526" in the current position.
                        previousInfo = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2) );
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 5: //Sensor EEPROM # of Blinks
                        // Only one word is decoded, so the current value stays empty and six bytes
                        // remain.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        currentInfo = "";
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 13: //POST Failure
                        previousInfo = "";
                        // Bytes 8-9 give the failed test number, which is mapped to a label for 1
                        // through 8. Any other number is labelled as unknown, and the previous
                        // value stays empty.
                        ushort postTest = BitConverter.ToUInt16(eventBytes.ToArray(),Offset.AdditionalInfo );
                        if(postTest == 1) { currentInfo = postTest + ": Battery Test"; }
                        else if (postTest == 2) { currentInfo = postTest + ": RAM Test"; }
                        else if (postTest == 3) { currentInfo = postTest + ": ROM Test"; }
                        else if (postTest == 4) { currentInfo = postTest + ": BLE Test"; }
                        else if (postTest == 5) { currentInfo = postTest + ": Flash Test"; }
                        else if (postTest == 6) { currentInfo = postTest + ": EEPROM Test"; }
                        else if (postTest == 7) { currentInfo = postTest + ": A2D Test"; }
                        else if (postTest == 8) { currentInfo = postTest + ": Accelerometer Test"; }
                        else { currentInfo = postTest + ": Unknow Test Code"; }
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 16: //Sensor Low Glucose Alert Threshold Change Event (mg/dL)
                    case 17:
                    case 18:
                    case 19:
                    case 24:
                    case 25:
                        // For thresholds, byte 8 goes in Other Information, the previous word is
                        // at bytes 9-10 and the current word at 11-12, and bytes 13-15 remain. For
                        // example, on a little-endian host a payload starting 01 46 00 50 00 gives
                        // "70,80,1," followed by the remaining bytes.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 1));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 3));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 5, (Size.AdditionalInfo - 5)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        break;
                    case 20: //Falling Rate Alert
                    case 21:
                        // Rate thresholds are single bytes in tenths, so byte 25 becomes "2.5".
                        // The invariant culture keeps the decimal mark a period, so no extra comma
                        // enters the CSV row.
                        ushort uiValue3info = (eventBytes[Offset.AdditionalInfo + 1]);
                        Single vif3info = Convert.ToSingle(uiValue3info) / 10f;
                        previousInfo = vif3info.ToString("0.0", CultureInfo.InvariantCulture);
                        ushort ui4value3info = (eventBytes[Offset.AdditionalInfo + 2]);
                        Single vif4info = Convert.ToSingle(ui4value3info) / 10f;
                        currentInfo = vif4info.ToString("0.0", CultureInfo.InvariantCulture);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, (Size.AdditionalInfo - 3)).ToArray(), ' ');
                        // Byte 8 again goes in the Other Information column, and bytes 11-15
                        // remain.
                        retInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        break;
                    case 22: //Falling Predictive Alert
                    case 23:
                        // Predictive thresholds are single raw bytes at 9 and 10, shown in
                        // decimal, with byte 8 in Other Information.
                        previousInfo = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                        currentInfo = Convert.ToString(eventBytes[Offset.AdditionalInfo + 2]);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, (Size.AdditionalInfo - 3)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[Offset.AdditionalInfo]) + "," + remainingInfo;
                        break;
                    case 30: //Critical Fault Code
                        previousInfo = "";
                        // Only byte 8 is the fault code, so codes range from 0 to 255. Its text
                        // comes from CriticalFaultRetriever through getCriticalFaultString.
                        Int16 critfaultcode = (eventBytes[Offset.AdditionalInfo]);
                        currentInfo = getCriticalFaultString(critfaultcode);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, (Size.AdditionalInfo - 1)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 31: //Sensor Retired
                        // A single sensor ID at bytes 8-11 is decoded as for types 0 and 26.
                        uint sensorId = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo);
                        byte sensorCode = Convert.ToByte((sensorId & (0xFF000000)) >> 24);
                        string sensorCodeStr = string.Format("{0:D2}", (sensorCode).ToString("X").PadLeft(2, '0'));
                        string sensorSeqNo = ((sensorId & (0x00FFFFFF))).ToString();
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        // The ID fills the Previous Value column, the next two columns stay empty,
                        // and bytes 12-15 remain.
                        retInfo = "(0x" + sensorCodeStr + ") " + sensorSeqNo + ",,," + remainingInfo;
                        break;
                    case 32: //Sensor Stability Alarm Activated
                        previousInfo = "";
                        // All eight payload bytes are formatted into the Current Value column, and
                        // nothing remains.
                        currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, (Size.AdditionalInfo)).ToArray(), ' ');
                        remainingInfo = "";
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    // Types 33 to 35 share this layout: one word at bytes 8-9 as the current
                    // value, then six remaining bytes.
                    case 33: //Sensor Field Current (Coupling) Log
                        previousInfo = "";
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 34: //Sensor Diagnostic Bytes Log
                        previousInfo = "";
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 35: //System Restart
                        previousInfo = "";
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 36: //Low Sensor Temperature
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 37: //Calibration Phase
                        // Bytes 8 and 9 are the previous and current phase numbers, passed as
                        // decimal strings to QuickCommands for a label.
                        string preValue1 = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        string curValue2 = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                        previousInfo = preValue1 + ":" + QuickCommands.GetCurrentPhaseTranslation(preValue1);
                        currentInfo = curValue2 + ":" + QuickCommands.GetCurrentPhaseTranslation(curValue2);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        // The word at bytes 10-11 goes in Other Information and bytes 12-15
                        // remain.
                        retInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AdditionalInfo + 2)) + "," + remainingInfo;
                        break;
                    case 38: //Ready for Calibration Register Changed
                        // Same byte-pair pattern as type 37, but translated as
                        // ready-for-calibration values, with six remaining bytes.
                        string preValReg = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        string curValReg = Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                        previousInfo = preValReg + ":" + QuickCommands.GetReadyForCalibrationTranslation(preValReg);
                        currentInfo = curValReg + ":" + QuickCommands.GetReadyForCalibrationTranslation(curValReg);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 39: //Time Change
                        previousInfo = "";
                        // Bytes 8-11 are read as a signed 32-bit value and shown as a plain
                        // number.
                        currentInfo = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.AdditionalInfo));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 4, (Size.AdditionalInfo - 4)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 40: //Transmitter Name Change (New Name in ASCII)
                        previousInfo = "";
                        // All eight bytes are converted to ASCII text by Helper.BytesToASCII, and
                        // nothing remains.
                        currentInfo = Helper.BytesToASCII(eventBytes.GetRange(Offset.AdditionalInfo, (Size.AdditionalInfo)).ToArray());
                        remainingInfo = "";
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 41: //BLE Key Changed
                        previousInfo = "";
                        // Byte 8 is compared as its decimal string: "0" labels a new key, "85" a
                        // deleted key, and any other value an unknown change.
                        var bleKeyChangeInfoStr = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        if(bleKeyChangeInfoStr == "0") {
                            currentInfo = bleKeyChangeInfoStr + ": New Key";
                        } else if (bleKeyChangeInfoStr == "85") {
                            currentInfo = bleKeyChangeInfoStr + ": Key Deleted";
                        }  else {
                            currentInfo = bleKeyChangeInfoStr + ": Unknown Change";
                        }
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 1, (Size.AdditionalInfo - 1)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 42: //Mode Change
                        // Bytes 8 and 9 are the previous and current mode numbers.
                        // getModeChangeInfo returns each as "number:label".
                        previousInfo = getModeChangeInfo(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                        currentInfo = getModeChangeInfo(Convert.ToString(eventBytes[Offset.AdditionalInfo+1]));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 43: //Most Recent Sensor ID
                        // The sensor ID sits in the second half, bytes 12-15. The first four
                        // bytes, 8-11, go to the remaining column, which is the reverse of the
                        // type 31 layout.
                        uint sensorIdRcnt = BitConverter.ToUInt32(eventBytes.ToArray(), Offset.AdditionalInfo+4);
                        byte sensorCodeRcnt = Convert.ToByte((sensorIdRcnt & (0xFF000000)) >> 24);
                        string sensorCodeStrRcnt = string.Format("{0:D2}", (sensorCodeRcnt).ToString("X").PadLeft(2, '0'));
                        string sensorSeqNoRcnt = ((sensorIdRcnt & (0x00FFFFFF))).ToString();
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, (Size.AdditionalInfo-4)).ToArray(), ' ');
                        // As in type 31, the ID fills Previous Value and the next two columns stay
                        // empty.
                        retInfo = "(0x"+sensorCodeStrRcnt + ") " + sensorSeqNoRcnt + ",,," + remainingInfo;
                        break;
                    case 44: //BLE disconnect event
                    case 45: //Algorithm Parameters Updated
                    case 46: //Bluetooth Status
                    case 49: //BLE Config ID
                    case 50: //USB Driver Initialized
                    case 51: //BLE Driver Initialized
                    case 52: //FW Upgraded
                    case 53: //Vibration Over-Current Detected
                    case 54: //LED Disconnect Detected
                    case 56: //MEP alarm
                    case 57: //Sensor Days 0
                    case 58:
                    case 59:
                    case 60:
                    case 61: //BLE Reboot
                    case 62: //Buzzer Active
                    case 63: //BLE Reconnect
                    case 64: //Sensor Days 4
                        previousInfo = "";
                        // These types have no decoded fields, so all eight bytes go into the
                        // Current Value column.
                        currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, (Size.AdditionalInfo)).ToArray(), ' ');
                        remainingInfo = "";
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 65: //Enable Rate Alert
                    case 66: //Enable Predictive Alert
                    case 67: //Enable Falling Rate Alert
                    case 68: //Enable Rising Rate Alert
                    case 69: //Enable Falling Predictive Alert
                    case 70: //Enable Rising Predictive Alert
                    case 71: //Enable High Glucose Alarm
                        previousInfo = "";
                        // Only the byte at offset 10 appears in the output. It is labelled
                        // Disabled for 0, Enabled for 85 and Unknown Change otherwise, the
                        // previous value stays empty, and bytes 11-15 remain.
                        byte rateAlertPreVal = eventBytes[Offset.AdditionalInfo + 1];
                        byte rateAlertcurVal = eventBytes[Offset.AdditionalInfo + 2];
                        if (rateAlertcurVal == 0) { currentInfo = rateAlertcurVal.ToString() + ": Disabled"; }
                        else if (rateAlertcurVal == 85) { currentInfo = rateAlertcurVal.ToString() + ": Enabled"; }
                        else { currentInfo = rateAlertcurVal.ToString() + ": Unknown Change"; }
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 3, (Size.AdditionalInfo - 3)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 47: //Logs Erased
                        // Byte 8 says which log was erased and byte 9 says why. Both helpers
                        // return "number:label".
                        previousInfo = getInfoOnWhichLogErased(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                        currentInfo = getLogErasureCause(Convert.ToString(eventBytes[Offset.AdditionalInfo+1]));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 48: //Sensor MSP Updated
                        // Bytes 8 and 9 are shown as plain decimals with fixed prefixes.
                        previousInfo = "Previous MSP:"+Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        currentInfo = "New MSP Written:"+Convert.ToString(eventBytes[Offset.AdditionalInfo + 1]);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 2, (Size.AdditionalInfo - 2)).ToArray(), ' ');
                        retInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 55: //MEP Periodic Logging
                        // Byte 8 is the subtype and bytes 9-12 a 32-bit float formatted with the
                        // invariant culture. Bytes 13-15 are the remaining data.
                        previousInfo = "Subtype: "+getMEPSubtype(Convert.ToString(eventBytes[Offset.AdditionalInfo]));
                        currentInfo = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(),Offset.AdditionalInfo + 1), CultureInfo.InvariantCulture) ?? "";
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo + 5, (Size.AdditionalInfo - 5)).ToArray(), ' ');
                        // The third part holds the remaining bytes and the fourth repeats all
                        // eight payload bytes. In the CSV row, Other Information therefore carries
                        // the remaining bytes and Remaining Data the full payload.
                        retInfo = previousInfo + "," + currentInfo + "," + remainingInfo + "," +
                                  Helper.FormatBytesToString(eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), ' ');
                        break;
                    case 76: //Delamination Detected
                        // Bytes 8-11 are four thresholds and 12-15 four values, joined into one
                        // string without commas. The CSV row for this type therefore has fewer
                        // columns before Record# than the header lists.
                        previousInfo = "Threshold 0:"+Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        previousInfo += " Threshold 1:"+Convert.ToString(eventBytes[Offset.AdditionalInfo+1]);
                        previousInfo += " Threshold 2:"+ Convert.ToString(eventBytes[Offset.AdditionalInfo + 2]);
                        previousInfo += " Threshold 3:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 3]);
                        previousInfo += " Value 0:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 4]);
                        previousInfo += " Value 1:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 5]);
                        previousInfo += " Value 2:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 6]);
                        previousInfo += " Value 3:" + Convert.ToString(eventBytes[Offset.AdditionalInfo + 7]);
                        remainingInfo = "";
                        retInfo = previousInfo;
                        break;
                }
                // Reached for every type, including unhandled ones that leave retInfo empty.
                return retInfo;
            } catch (Exception ex) {
                // Any exception in a branch, such as from Substring or a short list, replaces the
                // whole result with "N/A" after it is logged.
                retInfo = "N/A";
                CommLibraryLogger.ErrorDump(ex, "");
                return retInfo;
            }
        }

        /// <summary>
        /// Maps the MEP subtype byte, given as a decimal string, to a label. Unlike the helpers
        /// below, it returns the label without the number.
        /// </summary>
        private string getMEPSubtype(string subTypeNumStr)
        {
            string retInfo = string.Empty;
            switch (subTypeNumStr)
            {
                case "0":
                    retInfo = "Unknown";
                    break;
                case "1":
                    retInfo = "MEP value";
                    break;
                case "2":
                    retInfo = "Ref channel instability metric";
                    break;
                case "3":
                    retInfo = "Drift metric";
                    break;
                case "4":
                    retInfo = "Low ref metric";
                    break;
                case "5":
                    retInfo = "Spike MEP";
                    break;
                default:
                    retInfo = "Unknown Subtype";
                    break;
            }
            return retInfo;
        }

        /// <summary>
        /// Maps the erased-log byte to a log name. 255 means all logs, and any unlisted value gets
        /// the same label as 0. Returns "number:label", for example "7:Sensor Log".
        /// </summary>
        private string getInfoOnWhichLogErased(string logStr)
        {
            string retInfo = string.Empty;
            switch (logStr)
            {
                case "0":
                    retInfo = "Unknown Log";
                    break;
                case "1":
                    retInfo = "Blood Log";
                    break;
                case "2":
                    retInfo = "Alert Log";
                    break;
                case "3":
                    retInfo = "Error Log";
                    break;
                case "4":
                    retInfo = "Patient Log";
                    break;
                case "5":
                    retInfo = "Battery Log";
                    break;
                case "6":
                    retInfo = "Misc Log";
                    break;
                case "7":
                    retInfo = "Sensor Log";
                    break;
                case "8":
                    retInfo = "Math Log";
                    break;
                case "9":
                    retInfo = "Date Log";
                    break;
                case "255":
                    retInfo = "All Logs";
                    break;
                default:
                    retInfo = "Unknown Log";
                    break;
            }
            return logStr+":"+retInfo;
        }

        /// <summary>
        /// Maps erasure reason bytes 0-3 to a cause and any other value to "Unknown Cause",
        /// prefixed with the number, for example "2:Reset to Factory Defaults".
        /// </summary>
        private string getLogErasureCause(string reasonRawStr)
        {
            string retInfo = string.Empty;
            switch (reasonRawStr)
            {
                case "0":
                    retInfo = "Protocol Command";
                    break;
                case "1":
                    retInfo = "Memory Map Change";
                    break;
                case "2":
                    retInfo = "Reset to Factory Defaults";
                    break;
                case "3":
                    retInfo = "Log-write Error Repair";
                    break;
                default:
                    retInfo = "Unknown Cause";
                    break;
            }
            return reasonRawStr + ":" + retInfo;
        }

        /// <summary>
        /// Maps mode numbers 0-7 to mode names as "number:label", for example "3:Sleep Mode". Other
        /// values are labelled "Unknown Mode".
        /// </summary>
        private string getModeChangeInfo(string modeStr)
        {
            string retInfo = string.Empty;
            switch (modeStr)
            {
                case "0":
                    retInfo = "Active Mode";
                    break;
                case "1":
                    retInfo = "Docked Mode";
                    break;
                case "2":
                    retInfo = "Transmitter Placement Mode";
                    break;
                case "3":
                    retInfo = "Sleep Mode";
                    break;
                case "4":
                    retInfo = "Dormant Mode";
                    break;
                case "5":
                    retInfo = "Fault Mode";
                    break;
                case "6":
                    retInfo = "Discoverable Mode";
                    break;
                case "7":
                    retInfo = "Diagnostic Mode";
                    break;
                default:
                    retInfo = "Unknown Mode";
                    break;
            }
            return modeStr + ":" + retInfo;
        }

        /// <summary>
        /// Delegates the lookup to CriticalFaultRetriever. The only caller passes a single byte
        /// promoted to Int16.
        /// </summary>
        private string getCriticalFaultString(Int16 faultCode)
        {
            return CriticalFaultRetriever.getCriticalFaultString(faultCode);
        }

        /// <summary>
        ///  Business logic to infer the event type name from the event type number.
        /// </summary>
        /// <param name="eventType">Number of event.</param>
        /// <returns>Name of the event type, or an empty string for an unknown number.</returns>
        private string GetEventType(ushort eventType) {

            // Empty is the marker for an unknown number, which the constructor checks to build its
            // "Invalid Event" text. Numbers 14, 15 and anything above 77 produce it.
            string retString = "";
            switch (eventType) {
                case 0:
                    retString = "Linked Sensor ID Change Event";
                    break;
                case 1:
                    retString = "Time Zone Change Event";
                    break;
                case 2:
                    retString = "Sensor EEPROM Change Event";
                    break;
                case 3:
                    retString = "Sensor Insert Date Change";
                    break;
                case 4:
                    retString = "Sensor EEPROM Gain Change (Measurement 1)";
                    break;
                case 5:
                    retString = "Sensor EEPROM # of Blinks";
                    break;
                case 6:
                    retString = "Sensor EEPROM Gain Change (Measurement 2)";
                    break;
                case 7:
                    retString = "Sensor EEPROM Gain Change (Measurement 3)";
                    break;
                case 8:
                    retString = "Sensor EEPROM Gain Change (Measurement 4)";
                    break;
                case 9:
                    retString = "Sensor EEPROM Gain Change (Measurement 5)";
                    break;
                case 10:
                    retString = "Sensor EEPROM Gain Change (Measurement 6)";
                    break;
                case 11:
                    retString = "Sensor EEPROM Gain Change (Measurement 7)";
                    break;
                case 12:
                    retString = "Sensor EEPROM Gain Change (Measurement 8)";
                    break;
                case 13:
                    retString = "POST Failure";
                    break;
                case 16:
                    retString = "Sensor Low Glucose Alert Threshold Change Event (mg/dL)";
                    break;
                case 17:
                    retString = "Sensor High Glucose Alert Threshold Change Event (mg/dL)";
                    break;
                case 18:
                    retString = "Sensor Low Glucose Alarm Threshold Change Event (mg/dL)";
                    break;
                case 19:
                    retString = "Sensor High Glucose Alarm Threshold Change Event (mg/dL)";
                    break;
                case 20:
                    retString = "Falling Rate Alert Threshold Change Event (mg/dL/min)";
                    break;
                case 21:
                    retString = "Rising Rate Alert Threshold Change Event (mg/dL/min)";
                    break;
                case 22:
                    retString = "Falling Predictive Alert Threshold Change Event (min)";
                    break;
                case 23:
                    retString = "Rising Predictive Alert Threshold Change Event (min)";
                    break;
                case 24:
                    retString = "Sensor Low Glucose Target Threshold Change Event (mg/dL)";
                    break;
                case 25:
                    retString = "Sensor High Glucose Target Threshold Change Event (mg/dL)";
                    break;
                case 26:
                    retString = "Invalid Sensor";
                    break;
                case 27:
                    retString = "Sensor Error";
                    break;
                case 28:
                    retString = "High Sensor Temperature";
                    break;
                case 29:
                    retString = "High Transmitter Temperature";
                    break;
                case 30:
                    retString = "Critical Fault";
                    break;
                case 31:
                    retString = "Sensor Retired";
                    break;
                case 32:
                    retString = "Sensor Stability Alarm Activated";
                    break;
                case 33:
                    retString = "Sensor Field Current (Coupling) Log";
                    break;
                case 34:
                    retString = "Sensor Diagnostic Bytes Log";
                    break;
                case 35:
                    retString = "System Restart";
                    break;
                case 36:
                    retString = "Low Sensor Temperature";
                    break;
                case 37:
                    retString = "Calibration Phase";
                    break;
                case 38:
                    retString = "Ready for Calibration Register Changed";
                    break;
                case 39:
                    retString = "Time Change";
                    break;
                case 40:
                    retString = "Transmitter Name Change";
                    break;
                case 41:
                    retString = "BLE Key Change";
                    break;
                case 42:
                    retString = "Mode Change";
                    break;
                case 43:
                    retString = "Most Recent Sensor ID";
                    break;
                case 44:
                    retString = "BLE disconnect event";
                    break;
                case 45:
                    retString = "Algorithm Parameters Updated";
                    break;
                case 46:
                    retString = "Bluetooth Status";
                    break;
                case 47:
                    retString = "Logs Erased";
                    break;
                case 48:
                    retString = "Sensor MSP Updated";
                    break;
                case 49:
                    retString = "BLE Config ID";
                    break;
                case 50:
                    retString = "USB Driver Initialized";
                    break;
                case 51:
                    retString = "BLE Driver Initialized";
                    break;
                case 52:
                    retString = "FW Upgraded";
                    break;
                case 53:
                    retString = "Vibration Over-Current Detected";
                    break;
                case 54:
                    retString = "LED Disconnect Detected";
                    break;
                case 55:
                    retString = "MEP Periodic Logging";
                    break;
                case 56:
                    retString = "MEP Alarm";
                    break;
                case 57:
                    retString = "Sensor Days 0";
                    break;
                case 58:
                    retString = "Sensor Days 1";
                    break;
                case 59:
                    retString = "Sensor Days 2";
                    break;
                case 60:
                    retString = "Sensor Days 3";
                    break;
                case 61:
                    retString = "BLE Reboot";
                    break;
                case 62:
                    retString = "Buzzer Active";
                    break;
                case 63:
                    retString = "BLE Reconnect";
                    break;
                case 64:
                    retString = "Sensor Days 4";
                    break;
                case 65:
                    retString = "Enable Rate Alert";
                    break;
                case 66:
                    retString = "Enable Predictive Alert";
                    break;
                case 67:
                    retString = "Enable Falling Rate Alert";
                    break;
                case 68:
                    retString = "Enable Rising Rate Alert";
                    break;
                case 69:
                    retString = "Enable Falling Predictive Alert";
                    break;
                case 70:
                    retString = "Enable Rising Predictive Alert";
                    break;
                case 71:
                    retString = "Enable High Glucose Alarm";
                    break;
                case 72:
                    retString = "Sensor Retired due to MSP";
                    break;
                case 73:
                    retString = "Sensor Retired due to MOP";
                    break;
                case 74:
                    retString = "Sensor Retired due to Diffusion Time";
                    break;
                case 75:
                    retString = "Sensor Retired due to Agreement";
                    break;
                case 76:
                    retString = "Delamination Detected";
                    break;
                case 77:
                    retString = "Suspicious Finger Stick Removed";
                    break;
                default:
                    break;
            }

            return retString;
        }

        /// <summary>
        /// Returns the decimal record number decoded in the constructor, or empty if decoding never
        /// reached it.
        /// </summary>
        public string GetRecordNumber() {
            return this.RecordNo;
        }

        public string GetDateEvent() {
            return this.EventDate;
        }

        public string GetTimeEvent() {
            return this.EventTime;
        }

        /// <summary>
        /// Always empty, as the record layout in Size has no counter field.
        /// </summary>
        public string GetGlobalCounter() {
            return string.Empty;
        }

        /// <summary>
        /// Returns the size of a log record.
        /// </summary>
        /// <returns>
        /// Size of a log record.
        /// </returns>
        public ushort GetSize() {
            // 2 + 2 + 2 + 2 + 8 = 16 bytes, the fixed length of every record of this type.
            return (ushort)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.EventType + Size.AdditionalInfo);
        }

        /// <summary>
        /// Returns the max size of a log record.
        /// </summary>
        /// <returns>
        /// Size of a log record.
        /// </returns>
        public static ushort GetMaxRecordSize() {
            // Same 16 bytes as GetSize but available without an instance. Records here have no
            // variable part, so the maximum and actual sizes match.
            return (ushort)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.EventType + Size.AdditionalInfo);
        }

        /// <summary>
        /// Unlike the private GetEventType(ushort), this overload returns the fixed log tag that
        /// also begins each CSV row and the header.
        /// </summary>
        public string GetEventType() {
            return "READERMISC";
        }

        /// <summary>
        /// Virtual and empty here, since this record has no single value field.
        /// </summary>
        public virtual string GetEventValue() {
            return string.Empty;
        }

        /// <summary>
        /// The header ends with CRLF so the first data row starts on its own line. Its nine columns
        /// line up with the tag, date, time, event name, the four parts of AdditionalInfo and the
        /// record number.
        /// </summary>
        public virtual string GetEventTypeHeader() {
            string retString = "";
            retString = "READERMISC,MM/DD/YYYY,HH:MM:SS,Event Type,Previous Value,Current Value,Other Information," +
                        "Remaining Data,Record#\r\n";
            return retString;

        }


        /// <summary>
        /// One-line human-readable summary built from the stored fields. AdditionalInfo is included
        /// unchanged, commas and all.
        /// </summary>
        public string GetEventDetails() {
            string retString = string.Empty;
            try {
                retString = "Record No  - " + this.RecordNo + " , Date  - " + this.EventDate + " , Time - " + this.EventTime + " , Event Type - " + this.EventType
                + " , Additional Information - " + this.AdditionalInfo;
            } catch (Exception ex) {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return retString;
        }


        /// <summary>
        /// headerStatus true means a header was already written, so only the data row is returned;
        /// false puts the header first. The row itself has no trailing line break. Example:
        /// "READERMISC,&lt;date&gt;,&lt;time&gt;,Mode Change,1:Docked Mode,0:Active
        /// Mode,,&lt;remaining&gt;,42".
        /// </summary>
        public string GetCSVLine(bool headerStatus) {
            string retString = string.Empty;
            try {
                if (!headerStatus) {
                    string CSVHeader = GetEventTypeHeader();
                    retString += CSVHeader;
                }
                retString += "READERMISC" + ",";
                retString = retString + this.EventDate + ",";
                retString = retString + this.EventTime + ",";
                retString = retString + this.EventType + ",";
                // AdditionalInfo brings its own internal commas, so the only separator added after
                // it is the one before the record number.
                retString += this.AdditionalInfo;
                retString = retString + "," + this.GetRecordNumber();
            } catch (Exception ex) {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return retString;
        }

    }
}
