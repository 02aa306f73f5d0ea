/*
 * Decodes one 16-byte record from a device's miscellaneous log into display strings, then renders
 * it as a row of the READERMISC CSV log or as a readable one-line summary. The constructor reads
 * the fixed header fields (record number, date, time and event type word) at the byte positions in
 * Offset. It names the event with GetEventType, then either builds an "Invalid Event" text or
 * passes the record to GetAdditionalInfo, which decodes the eight trailing data bytes according to
 * the type, using the private lookup helpers to turn single code bytes into labels. All decoding
 * happens once in the constructor; the getters, GetEventDetails and GetCSVLine only read the
 * resulting fields, so they can be called in any order afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Implements ILogEvent for the miscellaneous log. A failed decode is logged rather than
    /// thrown, so an instance can exist with some or all of its public fields still empty.
    /// </summary>
    public class MiscellaneousEvent : ILogEvent
    {
        /// <summary>
        /// Fixed length of one record in bytes, reported by both GetSize and GetMaxRecordSize. It
        /// equals Offset.AdditionalInfo plus Size.AdditionalInfo (8 + 8).
        /// </summary>
        private const ushort SIZE = 16;

        /// <summary>
        /// Decoded values are kept as display strings and set only by the constructor. They start
        /// out empty, so a decode that throws part way leaves blanks rather than nulls.
        /// </summary>
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string EventType = string.Empty;
        public string AdditionalInfo = string.Empty;

        /// <summary>
        /// Scratch values for the previous, current and remaining columns. GetAdditionalInfo
        /// overwrites them per case, and only its return value is used afterwards.
        /// </summary>
        private string previousInfo = string.Empty;
        private string currentInfo = string.Empty;
        private string remainingInfo = string.Empty;

        /// <summary>
        /// Expects at least 16 bytes laid out as in Offset; a shorter list makes GetRange or
        /// BitConverter throw, and the catch below logs it, leaving later fields empty.
        /// needReverseRecordNo flips only the two record number bytes. On a little-endian machine,
        /// bytes 01 02 give 513 without reversal and 258 with it.
        /// </summary>
        public MiscellaneousEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                var recNo = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);

                if (needReverseRecordNo)
                {
                    recNo.Reverse();
                }

                RecordNo = Convert.ToString(BitConverter.ToUInt16(recNo.ToArray(), 0));

                // Date, time and type words are read with BitConverter in the machine's byte order
                // straight from their offsets. Unlike the record number, none of them is ever
                // reversed.
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                var eventType = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);

                // GetEventType returns an empty string for any code it has no name for (14, 15 and
                // anything above 60), which is the test used just below.
                EventType = GetEventType(eventType);

                if (EventType == string.Empty)
                {
                    // Unknown types are not decoded further: the raw type number and the eight
                    // data bytes are kept so the row still shows what the device sent. For
                    // example, type 14 gives "Invalid Event - 14," followed by the formatted
                    // bytes.
                    AdditionalInfo = "Invalid Event - " +
                                     Convert.ToString(eventType) +
                                     "," + Helper.FormatBytesToString(
                                         eventBytes.GetRange(Offset.AdditionalInfo, Size.AdditionalInfo).ToArray(), " 0x");
                }
                else
                {
                    // Known types get their data bytes decoded per type. GetAdditionalInfo catches
                    // its own errors and returns "N/A" instead of throwing.
                    AdditionalInfo = GetAdditionalInfo(eventType, eventBytes);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the header is logged and swallowed, so construction
                // always completes.
                CommLibraryLogger.ErrorDump(ex, "");
            }
        }

        /// <summary>
        /// Decodes bytes 8 to 15 of a record into four comma-separated values that line up with the
        /// header's Previous Value, Current Value, Other Information and Remaining Data columns.
        /// Most cases leave Other Information empty through the ",," join; threshold, rate,
        /// predictive and calibration-phase events put a value there. Each code named by
        /// GetEventType has a case here, and an unmatched code returns the empty string. Multi-byte
        /// values come from BitConverter in machine byte order, sometimes at odd offsets such as 9
        /// or 11.
        /// </summary>
        private string GetAdditionalInfo(ushort eventType, List<byte> eventBytes)
        {
            string addInfo = string.Empty;
            // previousInfo and currentInfo are cleared first because cases 31 and 43 set neither
            // of them; remainingInfo is assigned in every case.
            previousInfo = string.Empty;
            currentInfo = string.Empty;

            try
            {
                switch (eventType)
                {
                    case 0:
                    case 26:
                        {
                            //Linked Sensor Id Change
                            //Invalid Sensor
                            var previousId = BitConverter.ToUInt32(eventBytes.ToArray(), 8);
                            var currentId = BitConverter.ToUInt32(eventBytes.ToArray(), 12);

                            // A sensor ID word is split into its top byte, shown as hex in
                            // parentheses, and its low 24 bits, shown in decimal. For example,
                            // 0x1A003039 becomes "(0x1A) 12345". PadLeft keeps a small top byte
                            // two digits wide, so 0x05 shows as 0x05 rather than 0x5.
                            byte prevCrcBits = Convert.ToByte((previousId & 0xFF000000) >> 24);
                            string prevCrcString = String.Format("{0:D2}", (prevCrcBits.ToString("X")).PadLeft(2, '0'));
                            string prevCrcStr = "0x" + prevCrcString;
                            uint prevRawId = previousId & 0x00FFFFFF;
                            string prevRawStr = prevRawId.ToString();

                            byte currCrcBits = Convert.ToByte((currentId & 0xFF000000) >> 24);
                            string currCrcString = String.Format("{0:D2}", (currCrcBits.ToString("X")).PadLeft(2, '0'));
                            string currCrcStr = "0x" + currCrcString;
                            uint currRawId = currentId & 0x00FFFFFF;
                            string currRawStr = currRawId.ToString();

                            previousInfo = "(" + prevCrcStr + ") " + prevRawStr;
                            currentInfo = "(" + currCrcStr + ") " + currRawStr;
                            remainingInfo = "";
                            // Previous ID, current ID, an empty Other Information column, and an
                            // empty remainder, because the two IDs use all eight data bytes.
                            addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 1:
                        {
                            // Time zone offsets are stored as two 3-byte groups: a time word at 8
                            // (or 11), followed by a sign byte at 10 (or 13) where any nonzero
                            // value means negative.
                            var prevHour = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 8), false));
                            var prevSign = Convert.ToString(eventBytes.ToArray()[10]) == "0" ? "" : "-";
                            var curHour = Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 11), false));
                            var curSign = Convert.ToString(eventBytes[13]) == "0" ? "" : "-";

                            // Only the first five characters of each displayed time are kept. An
                            // empty time stays empty, while a non-empty one shorter than five
                            // characters makes Substring throw, turning the whole result into
                            // "N/A".
                            previousInfo = prevSign + (prevHour == "" ? "" : prevHour.Substring(0, 5));
                            currentInfo = curSign + (curHour == "" ? "" : curHour.Substring(0, 5));
                            // Bytes 14 and 15 are the only ones left after the two 3-byte offset
                            // groups.
                            remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(14, 2).ToArray(), ' ');
                            addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        }
                        break;
                    case 2:
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8)); //EEPROM MSP
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));//EEPROM CRC
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' '); //field CRC
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 3:
                        //Sensor Insert Date Change
                        previousInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), 8), false)) + " ";  //First word (Date)
                        previousInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 10), false));  //Second word (Time)

                        currentInfo = Convert.ToString(DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), 12), false)) + " ";  //Third word (Date)
                        currentInfo += Convert.ToString(DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), 14), false));  //Fourth word (Time)
                        // All eight data bytes form the two date-time pairs, so nothing is left
                        // for Remaining Data.
                        remainingInfo = "";
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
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
                        // Gain, sensor error and sensor temperature events share one layout: two
                        // unsigned words at 8 and 10 shown in decimal, with bytes 12 to 15 left
                        // raw.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8));
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 29:
                        // Unlike the otherwise identical layout above, the first word is read as
                        // signed, so 0xFFF6 shows as -10 rather than 65526.
                        previousInfo = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), 8)); //Previous degC
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));//Current ADC count
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');//Reserved
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 5:
                        // One word at 8 is decoded; the current column is left blank and the
                        // remaining six bytes stay raw.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8));
                        currentInfo = "";
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 13:
                        previousInfo = "";
                        // The POST test code word at 8 is mapped to a label that keeps its number
                        // in front, so 4 gives "4: BLE Test". Codes outside 1 to 8, including 0,
                        // get the fallback label.
                        ushort testCode = BitConverter.ToUInt16(eventBytes.ToArray(), 8);
                        if (testCode == 1)
                        {
                            currentInfo = testCode + ": Battery Test";
                        }
                        else if (testCode == 2)
                        {
                            currentInfo = testCode + ": RAM Test";
                        }
                        else if (testCode == 3)
                        {
                            currentInfo = testCode + ": ROM Test";
                        }
                        else if (testCode == 4)
                        {
                            currentInfo = testCode + ": BLE Test";
                        }
                        else if (testCode == 5)
                        {
                            currentInfo = testCode + ": Flash Test";
                        }
                        else if (testCode == 6)
                        {
                            currentInfo = testCode + ": EEPROM Test";
                        }
                        else if (testCode == 7)
                        {
                            currentInfo = testCode + ": A2D Test";
                        }
                        else if (testCode == 8)
                        {
                            currentInfo = testCode + ": Accelerometer Test";
                        }
                        else
                        {
                            currentInfo = testCode + ": Unknow Test Code";
                        }
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 24:
                    case 25:
                        // Threshold events put the single byte at 8 into the Other Information
                        // column. This places the two threshold words at the odd offsets 9 and 11
                        // and leaves only bytes 13 to 15 as the remainder.
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 9)); //Previous Global Threshold
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 11));//Current Global Threshold
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(13, 3).ToArray(), ' ');//Reserved
                        addInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[8]) + "," + remainingInfo;
                        break;
                    case 20:
                    case 21:
                        // Each rate is one unsigned byte in tenths, so byte 25 becomes 2.5 and the
                        // largest value, 255, becomes 25.5. The "0.0" format always shows one
                        // decimal place, using the current culture's decimal separator.
                        Int16 val1 = Convert.ToInt16(eventBytes[9]);

                        float prevfrb = Convert.ToSingle(val1) / 10;
                        previousInfo = prevfrb.ToString("0.0"); //Previous Rate (1 BYTE)

                        Int16 val3 = Convert.ToInt16(eventBytes[10]);
                        float currfrb = Convert.ToSingle(val3) / 10;
                        currentInfo = currfrb.ToString("0.0"); //Current Rate (1 BYTE)
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(11, 5).ToArray(), ' ');//Reserved
                        // As with the threshold events, byte 8 fills the Other Information column.
                        addInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[8]) + "," + remainingInfo;
                        break;
                    case 22:
                    case 23:
                        // Predictive alert times are single bytes shown as they are, with byte 8
                        // again in Other Information and bytes 11 to 15 raw.
                        previousInfo = Convert.ToString(eventBytes[9]); //Previous Predictive alert time (1 BYTE Minute, unsigned)
                        currentInfo = Convert.ToString(eventBytes[10]);//Current Predictive alert time (1 BYTE Minute, unsigned)
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(11, 5).ToArray(), ' ');//Reserved
                        addInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(eventBytes[8]) + "," + remainingInfo;
                        break;
                    case 30:
                        previousInfo = "";
                        // Only byte 8 carries the fault code. It widens to short for the
                        // CriticalFaultRetriever lookup, and bytes 9 to 15 are kept raw.
                        short val = eventBytes[8];
                        currentInfo = getCriticalFaultString(val);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(9, 7).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 31:
                        //Retired Sensor ID
                        var retiredId = BitConverter.ToUInt32(eventBytes.ToArray(), 8);
                        // Uses the same top-byte and 24-bit split as the linked sensor IDs. The
                        // result lands in the first column, and the next two columns are left
                        // empty.
                        byte crcBits = Convert.ToByte((retiredId & 0xFF000000) >> 24);
                        string crcString = String.Format("{0:D2}", (crcBits.ToString("X")).PadLeft(2, '0'));
                        string crcStr = "0x" + crcString;
                        uint rawId = retiredId & 0x00FFFFFF;
                        string rawStr = rawId.ToString();
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');
                        addInfo = "(" + crcStr + ") " + rawStr + ",,," + remainingInfo;
                        break;
                    case 32:
                        previousInfo = "";
                        // The whole eight-byte data area is shown raw in the current column, with
                        // nothing left over.
                        currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(8, 8).ToArray(), ' ');
                        remainingInfo = "";
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 33:
                    case 34:
                        previousInfo = "";
                        // Codes 33 and 34, like 35 below, show the word at 8 in decimal as the
                        // current value and keep the other six bytes raw.
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8)); //USH
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 35:
                        previousInfo = "";
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8));//USH
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 36:
                        previousInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 8)); //temperature, ADC counts
                        currentInfo = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10));//Reserved
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 37:
                        //Calibration Phase
                        previousInfo = Convert.ToString(eventBytes[8]); //Previous Phase
                        currentInfo = Convert.ToString(eventBytes[9]); //Current Phase
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');
                        // The word at 10 goes into Other Information, so this row fills all four
                        // columns: the phase bytes at 8 and 9, the word, then bytes 12 to 15.
                        addInfo = previousInfo + "," + currentInfo + "," + Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), 10)) //Time reached  phase
                        + "," + remainingInfo;
                        break;
                    case 38:
                        previousInfo = Convert.ToString(eventBytes[8]); //Time to Ready for Calibration flag
                        currentInfo = Convert.ToString(eventBytes[9]); //Time remaining for Ready for Calibration flag
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 39:
                        previousInfo = "";
                        // Bytes 8 to 11 are read as one unsigned 32-bit number shown in decimal;
                        // bytes 12 to 15 stay raw.
                        currentInfo = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), 8));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(12, 4).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 40:
                        previousInfo = "";
                        // All eight data bytes are converted to text by Helper.BytesToASCII, so
                        // there is no remainder.
                        currentInfo = Helper.BytesToASCII(eventBytes.GetRange(8, 8).ToArray());
                        remainingInfo = "";
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 41:
                        previousInfo = "";
                        // The status byte is compared as its decimal string, so the "85" check
                        // matches the byte value 85. Any other value except 0 is reported with its
                        // number and the fallback label.
                        var status = Convert.ToString(eventBytes[8]);
                        if (status == "0")
                        {
                            currentInfo = status + ": New Key";
                        }
                        else if (status == "85")
                        {
                            currentInfo = status + ": Key Deleted";
                        }
                        else
                        {
                            currentInfo = status + ": Unknown Change";
                        }

                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(9, 7).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 42:
                        // The old and new mode codes in bytes 8 and 9 are each rendered as
                        // "code:name" by getModeChangeInfo.
                        previousInfo = getModeChangeInfo(Convert.ToString(eventBytes[8]));
                        currentInfo = getModeChangeInfo(Convert.ToString(eventBytes[9]));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 43:
                        // Parent SensorId Event
                        //Get the ID associated with the parent
                        var mostRecentSensorID = BitConverter.ToUInt32(eventBytes.ToArray(), 12);
                        // Unlike the other ID events, the ID here is read from bytes 12 to 15, and
                        // the first four data bytes (8 to 11) become the remainder. The same
                        // top-byte and 24-bit split applies.
                        byte parentCrcBits = Convert.ToByte((mostRecentSensorID & 0xFF000000) >> 24);
                        string parentCrcString = String.Format("{0:D2}", (parentCrcBits.ToString("X")).PadLeft(2, '0'));
                        string parentCrcStr = "0x" + parentCrcString;
                        uint parentRawId = mostRecentSensorID & 0x00FFFFFF;
                        string parentRawStr = parentRawId.ToString();

                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(8, 4).ToArray(), ' ');
                        addInfo = "(" + parentCrcStr + ") " + parentRawStr + ",,," + remainingInfo;
                        break;
                    case 44:
                    case 45:
                    case 46:
                    case 49:
                    case 50:
                    case 51:
                    case 52:
                    case 53:
                    case 54:
                    case 56:
                    case 57:
                    case 58:
                    case 59:
                    case 60:
                        // These events show all eight data bytes raw in the current column, the
                        // same layout as case 32.
                        previousInfo = "";
                        currentInfo = Helper.FormatBytesToString(eventBytes.GetRange(8, 8).ToArray(), ' ');
                        remainingInfo = "";
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 47:
                        //Logs Erased
                        previousInfo = getInfoOnWhichLogErased(Convert.ToString(eventBytes[8]));
                        // Byte 8 names the erased log and byte 9 the cause, each as "code:label".
                        // For example, bytes 255 and 2 give "255:All Logs" and "2:Reset to Factory
                        // Defaults".
                        currentInfo = getLogErasureCause(Convert.ToString(eventBytes[9]));
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 48:
                        //Sensor MSP
                        previousInfo = "Previous MSP:" + Convert.ToString(eventBytes[8]); //previous MSP
                        // Both MSP values are single bytes shown in decimal after a fixed label.
                        currentInfo = "New MSP Written:" + Convert.ToString(eventBytes[9]);
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(10, 6).ToArray(), ' ');
                        addInfo = previousInfo + "," + currentInfo + ",," + remainingInfo;
                        break;
                    case 55:
                        // Byte 8 selects a subtype label, and bytes 9 to 12 are read as a 32-bit
                        // float formatted with the current culture, leaving bytes 13 to 15 as the
                        // remainder.
                        previousInfo = "Subtype: " + getMEPSubtype(Convert.ToString(eventBytes[8]));
                        currentInfo = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), 9))??"";
                        remainingInfo = Helper.FormatBytesToString(eventBytes.GetRange(13, 3).ToArray(), ' ');
                        // This case appends the full eight data bytes again as a fifth field after
                        // the remainder, so its row carries one more comma-separated value than
                        // other events.
                        addInfo = previousInfo + "," + currentInfo + "," + remainingInfo +
                            "," + Helper.FormatBytesToString(eventBytes.GetRange(8, 8).ToArray(), ' ');
                        break;
                }
            }
            catch (Exception ex)
            {
                // A short buffer or a failing helper anywhere above ends up here; the row then
                // shows "N/A" in place of all the data columns.
                addInfo = "N/A";
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return addInfo;
        }
        /// <summary>
        /// Maps the subtype byte, given as a decimal string, to a label. Unlike the other lookups,
        /// it returns the label alone without the code, and the caller adds its own "Subtype: "
        /// prefix.
        /// </summary>
        private string getMEPSubtype(string subTypeNumStr)
        {
            string s = string.Empty;

            switch (subTypeNumStr)
            {
                case "0":
                    s = "Unknown";
                    break;
                case "1":
                    s = "MEP value";
                    break;
                case "2":
                    s = "Ref channel instability metric";
                    break;
                case "3":
                    s = "Drift metric";
                    break;
                case "4":
                    s = "Low ref metric";
                    break;
                case "5":
                    s = "Spike MEP";
                    break;
                default:
                    s = "Unknown Subtype";
                    break;
            }

            return s;
        }
        /// <summary>
        /// Looks up the erased log from its decimal code string and returns "code:label". Code 0
        /// and any code not listed both give "Unknown Log", for example "12:Unknown Log".
        /// </summary>
        private string getInfoOnWhichLogErased(string logStr)
        {
            string s = string.Empty;

            switch (logStr)
            {
                case "0":
                    s = "Unknown Log";
                    break;
                case "1":
                    s = "Blood Log";
                    break;
                case "2":
                    s = "Alert Log";
                    break;
                case "3":
                    s = "Error Log";
                    break;
                case "4":
                    s = "Patient Log";
                    break;
                case "5":
                    s = "Battery Log";
                    break;
                case "6":
                    s = "Misc Log";
                    break;
                case "7":
                    s = "Sensor Log";
                    break;
                case "8":
                    s = "Math Log";
                    break;
                case "9":
                    s = "Date Log";
                    break;
                case "255":
                    s = "All Logs";
                    break;
                default:
                    s = "Unknown Log";
                    break;
            }

            return logStr + ":" + s;
        }

        /// <summary>
        /// Returns the erasure cause in the same "code:label" form; codes above 3 give "Unknown
        /// Cause".
        /// </summary>
        private string getLogErasureCause(string reasonRawStr)
        {
            string s = string.Empty;

            switch (reasonRawStr)
            {
                case "0":
                    s = "Protocol Command";
                    break;
                case "1":
                    s = "Memory Map Change";
                    break;
                case "2":
                    s = "Reset to Factory Defaults";
                    break;
                case "3":
                    s = "Log-write Error Repair";
                    break;
                default:
                    s = "Unknown Cause";
                    break;
            }
            return reasonRawStr + ":" + s;
        }

        /// <summary>
        /// Turns a mode byte's decimal string into "code:label": "3" gives "3:Sleep Mode", and
        /// anything outside 0 to 7 gives the code followed by ":Unknown Mode".
        /// </summary>
        private string getModeChangeInfo(string modeStr)
        {
            string s = string.Empty;

            switch (modeStr)
            {
                case "0":
                    s = "Active Mode";
                    break;
                case "1":
                    s = "Docked Mode";
                    break;
                case "2":
                    s = "Transmitter Placement Mode";
                    break;
                case "3":
                    s = "Sleep Mode";
                    break;
                case "4":
                    s = "Dormant Mode";
                    break;
                case "5":
                    s = "Fault Mode";
                    break;
                case "6":
                    s = "Discoverable Mode";
                    break;
                case "7":
                    s = "Diagnostic Mode";
                    break;
                default:
                    s = "Unknown Mode";
                    break;
            }

            return modeStr + ":" + s;
        }

        /// <summary>
        /// Passes the fault code on to CriticalFaultRetriever and returns its text unchanged as the
        /// current value.
        /// </summary>
        private string getCriticalFaultString(short faultCode)
        {
            return CriticalFaultRetriever.getCriticalFaultString(faultCode);
        }

        /// <summary>
        /// Names a type code for the Event Type column. Codes 14, 15 and above 60 have no case and
        /// return the empty string, which the constructor treats as an invalid event. The local
        /// variable shadows the EventType field, so this method never sets the field itself.
        /// </summary>
        private string GetEventType(ushort eventType)
        {
            string EventType = "";

            switch (eventType)
            {
                case 0:
                    EventType = "Linked Sensor ID Change Event";
                    break;
                case 1:
                    EventType = "Time Zone Change Event";
                    break;
                case 2:
                    EventType = "Sensor EEPROM Change Event";
                    break;
                case 3:
                    EventType = "Sensor Insert Date Change";
                    break;
                case 4:
                    EventType = "Sensor EEPROM Gain Change (Measurement 1)";
                    break;
                case 5:
                    EventType = "Sensor EEPROM # of Blinks";
                    break;
                case 6:
                    EventType = "Sensor EEPROM Gain Change (Measurement 2)";
                    break;
                case 7:
                    EventType = "Sensor EEPROM Gain Change (Measurement 3)";
                    break;
                case 8:
                    EventType = "Sensor EEPROM Gain Change (Measurement 4)";
                    break;
                case 9:
                    EventType = "Sensor EEPROM Gain Change (Measurement 5)";
                    break;
                case 10:
                    EventType = "Sensor EEPROM Gain Change (Measurement 6)";
                    break;
                case 11:
                    EventType = "Sensor EEPROM Gain Change (Measurement 7)";
                    break;
                case 12:
                    EventType = "Sensor EEPROM Gain Change (Measurement 8)";
                    break;
                case 13:
                    EventType = "POST Failure"; break;
                case 16:
                    EventType = "Sensor Low Glucose Alert Threshold Change Event (mg/dL)";
                    break;
                case 17:
                    EventType = "Sensor High Glucose Alert Threshold Change Event (mg/dL)";
                    break;
                case 18:
                    EventType = "Sensor Low Glucose Alarm Threshold Change Event (mg/dL)";
                    break;
                case 19:
                    EventType = "Sensor High Glucose Alarm Threshold Change Event (mg/dL)";
                    break;
                case 20:
                    EventType = "Falling Rate Alert Threshold Change Event (mg/dL/min)";
                    break;
                case 21:
                    EventType = "Rising Rate Alert Threshold Change Event (mg/dL/min)";
                    break;
                case 22:
                    EventType = "Falling Predictive Alert Threshold Change Event (min)";
                    break;
                case 23:
                    EventType = "Rising Predictive Alert Threshold Change Event (min)";
                    break;
                case 24:
                    EventType = "Sensor Low Glucose Target Threshold Change Event (mg/dL)";
                    break;
                case 25:
                    EventType = "Sensor High Glucose Target Threshold Change Event (mg/dL)";
                    break;
                case 26:
                    EventType = "Invalid Sensor";
                    break;
                case 27:
                    EventType = "Sensor Error";
                    break;
                case 28:
                    EventType = "High Sensor Temperature";
                    break;
                case 29:
                    EventType = "High Transmitter Temperature";
                    break;
                case 30:
                    EventType = "Critical Fault";
                    break;
                case 31:
                    EventType = "Sensor Retired";
                    break;
                case 32:
                    EventType = "Sensor Stability Alarm Activated";
                    break;
                case 33:
                    EventType = "Sensor Field Current (Coupling) Log";
                    break;
                case 34:
                    EventType = "Sensor Diagnostic Bytes Log";
                    break;
                case 35:
                    EventType = "System Restart";
                    break;
                case 36:
                    EventType = "Low Sensor Temperature";
                    break;
                case 37:
                    EventType = "Calibration Phase";
                    break;
                case 38:
                    EventType = "Ready for Calibration Register Changed";
                    break;
                case 39:
                    EventType = "Time Change";
                    break;
                case 40:
                    EventType = "Transmitter Name Change";
                    break;
                case 41:
                    EventType = "BLE Key Change";
                    break;
                case 42:
                    EventType = "Mode Change";
                    break;
                case 43:
                    EventType = "Most Recent Sensor ID";
                    break;
                case 44:
                    EventType = "BLE disconnect event";
                    break;
                case 45:
                    EventType = "Algorithm Parameters Updated";
                    break;
                case 46:
                    EventType = "Bluetooth Error";
                    break;
                case 47:
                    EventType = "Logs Erased";
                    break;
                case 48:
                    EventType = "Sensor MSP Updated";
                    break;
                case 49:
                    EventType = "BLE Config ID";
                    break;
                case 50:
                    EventType = "USB Driver Initialized";
                    break;
                case 51:
                    EventType = "BLE Driver Initialized";
                    break;
                case 52:
                    EventType = "FW Upgraded";
                    break;
                case 53:
                    EventType = "Vibration Over-Current Detected";
                    break;
                case 54:
                    EventType = "LED Disconnect Detected";
                    break;
                case 55:
                    EventType = "MEP Periodic Logging";
                    break;
                case 56:
                    EventType = "MEP Alarm";
                    break;
                case 57:
                    EventType = "Sensor Days 0";
                    break;
                case 58:
                    EventType = "Sensor Days 1";
                    break;
                case 59:
                    EventType = "Sensor Days 2";
                    break;
                case 60:
                    EventType = "Sensor Days 3";
                    break;
            }

            return EventType;
        }

        /// <summary>
        /// The getters return the values decoded in the constructor; they are empty strings if
        /// decoding failed before reaching that field.
        /// </summary>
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
        /// Both size methods return the fixed 16-byte record length; the static one can be called
        /// before any record has been constructed.
        /// </summary>
        public ushort GetSize()
        {
            return SIZE;
        }

        public static ushort GetMaxRecordSize()
        {
            return SIZE;
        }

        /// <summary>
        /// Returns the log kind tag written in the first CSV column, not the decoded event name
        /// held in the EventType field.
        /// </summary>
        public string GetEventType()
        {
            return "READERMISC";
        }

        /// <summary>
        /// Column names for the CSV output, ending in CRLF, and virtual so a subclass can supply a
        /// different header. The columns after Event Type line up with the four values
        /// GetAdditionalInfo joins, followed by the record number.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            var eventHeader = "READERMISC,MM/DD/YYYY,HH:MM:SS,Event Type,Previous Value,Current Value,Other Information,Remaining Data,Record#\r\n";
            return eventHeader;
        }

        /// <summary>
        /// Readable one-line summary of the decoded fields. Because the line is built in a single
        /// assignment, an error leaves it as the empty string after being logged.
        /// </summary>
        public string GetEventDetails()
        {
            string eventLine = string.Empty;
            try
            {
                eventLine = "Record No  - " + RecordNo + " , " +
                    "Date  - " + EventDate + " , " +
                    "Time - " + EventTime + " , " +
                    "Event Type - " + EventType + " , " +
                    "Additional Information - " + AdditionalInfo;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return eventLine;
        }

        /// <summary>
        /// Builds one CSV row. When headerStatus is false, the header and its CRLF are written
        /// first, so a single header needs false only on the first row. The row itself has no
        /// trailing line break. AdditionalInfo already contains its own commas, so it spans several
        /// columns before the record number.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string eventHeader = string.Empty;
            string eventLine = string.Empty;
            try
            {
                if (headerStatus == false)
                {
                    eventHeader = GetEventTypeHeader();
                    eventLine = eventHeader;
                }

                eventLine += "READERMISC,";
                eventLine += EventDate + ",";
                eventLine += EventTime + ",";
                eventLine += EventType + ",";
                eventLine += AdditionalInfo;
                eventLine += "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
            }

            return eventLine;
        }

        /// <summary>
        /// Byte positions of the header words and of the start of the eight-byte data area within a
        /// record.
        /// </summary>
        private static class Offset
        {
            public const ushort RecordNo = 0;
            public const ushort EventDate = 2;
            public const ushort EventTime = 4;
            public const ushort EventType = 6;
            public const ushort AdditionalInfo = 8;
        }

        /// <summary>
        /// Widths in bytes: each header word is two bytes and the data area is eight, which
        /// together with Offset.AdditionalInfo gives the 16-byte SIZE.
        /// </summary>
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
