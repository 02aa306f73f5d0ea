/*
 * Builds log-download requests for a transmitter, finds each log's lowest and highest record
 * numbers in device registers, turns replies into lists of log events, builds CSV header blocks
 * from live device queries, and erases memory blocks. Every reply is read from the shared
 * Transmitter.Port.tcpMessage, so each parse must follow the request whose reply it decodes, with
 * no other traffic in between. A typical download calls GetFirstLastRecordNumber, then
 * SendDownloadCommand with those bounds, then GetEventCollection once the reply is in tcpMessage.
 * Exceptions are logged through CommLibraryLogger and become ResponseStatus.ERROR, or the text
 * "ERROR" for headers, rather than being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Registers;
using System.Globalization;

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Holds only static members and no instance state; all device I/O goes through the static
    /// Transmitter and QuickCommands.
    /// </summary>
    public class DownloadCommands
    {
        /// <summary>
        /// Each member's numeric value equals the byte count it names, so
        /// (int)NO_OF_BYTES.THREE_BYTES is 3.
        /// </summary>
        public enum NO_OF_BYTES : int
        {
            TWO_BYTES = 2,
            THREE_BYTES = 3,
            FOUR_BYTES = 4,
        }
        /// <summary>
        /// Sets how many EEPROM registers the EEPROMVALUES header reads. It must match the 26
        /// column names EEP00 to EEP25 written in that header, or values and column names stop
        /// lining up.
        /// </summary>
        public const int NO_OF_EEPROMS = 26;
        /// <summary>
        /// Loop bound for the EEPROMVALUES_O header, which writes the same 26 column names, so the
        /// same limit applies.
        /// </summary>
        public const int NO_OF_EEPROM_ORIGINAL = 26;
        #region DownloadCommand APIs
        /// <summary>
        /// Builds a command holding the first and last record numbers and sends it. It does not
        /// wait for or check a reply. totalByteArray receives the built command bytes, or stays
        /// null if the method returns before building them.
        /// </summary>
        public static ResponseStatus SendDownloadCommand(CommandID cmdID, UInt32 firstRecordNo,
                        UInt32 lastRecordNo, out byte[] totalByteArray)
        {
            CommandFieldType fieldType = CommandFieldType.DateField;
            totalByteArray = null;
            try
            {
                // The connection check comes first, so a disconnected transmitter gives ERROR even
                // when the record range is also invalid.
                if (!Transmitter.Port.IsTransmitterConnected())
                {
                    return ResponseStatus.ERROR;
                }
                // No data is there, don't process
                if (firstRecordNo == 0 || lastRecordNo == 0 || firstRecordNo > lastRecordNo)
                {
                    return ResponseStatus.NO_DATA;
                }

                // Sensor-glucose range and download commands carry each record number in a
                // three-byte field, and every other command uses two bytes. A two-byte field holds
                // at most 65535, so for example record 70000 fits only in the three-byte form.
                if (cmdID == CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT ||
                    cmdID == CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT ||
                    cmdID == CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG)
                {
                    fieldType = CommandFieldType.ThreeByteField;
                }
                else
                {
                    fieldType = CommandFieldType.DoubleByteField;
                }
                // Retreive command from factory
                ICommand command = CommandFactory.GetCommand(cmdID);
                // The first record goes in before the last, matching the range check above, which
                // requires first <= last. For example, first 5 and last 3 was already rejected as
                // NO_DATA, and first 1 with last 1 asks for a single record.
                command.AddField(firstRecordNo, fieldType);
                command.AddField(lastRecordNo, fieldType);
                // The full length of the built bytes is passed to SendTCPMessage, starting at
                // offset 0.
                byte[] byteArrayCommand = command.GetCommandBytes();
                totalByteArray = command.GetCommandBytes();
                // Send command to the transmitter
                Transmitter.SendTCPMessage(byteArrayCommand, (int)0, byteArrayCommand.Count<byte>());
            }
            catch (Exception exception)
            {
                // A failure in the factory, while building fields or while sending ends here.
                // totalByteArray may already hold the command bytes if sending was the step that
                // threw.
                CommLibraryLogger.ErrorDump(exception, "");
                return ResponseStatus.ERROR;
            }
            // OK only means the bytes were handed to SendTCPMessage without an exception.
            return ResponseStatus.OK;
        }

        /// <summary>
        /// Parses the last received message according to the command ID and fills the
        /// out parameter pEventCollection with its events; returns the status of the processing
        /// </summary>
        public static ResponseStatus GetEventCollection(CommandID cmdID,
                       out List<ILogEvent> pEventCollection)
        {
            ResponseBase response = null;
            pEventCollection = null;
            ResponseStatus status = ResponseStatus.ERROR;
            try
            {
                // Each case wraps the current tcpMessage in a new TCPMessage and passes it to the
                // parser class for that log. Where a "read in range" ID and a "download" ID share
                // a case, both replies go through the same parser.
                switch(cmdID)
                {
                    // The short-format sensor-glucose reply has its own parser. Long format and
                    // the sensor-glucose download share the parser below.
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                        response = new ReadLogSensorGlucoseInRecordNumberRangeShortResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogSensorGlucoseInRecordNumberRangeShortResponse)response).EventCollection;
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                    case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                        response = new ReadLogSensorGlucoseInRecordNumberRangeLongResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogSensorGlucoseInRecordNumberRangeLongResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                        response = new ReadLogAlarmAlertInRecordNumberRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogAlarmAlertInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    // Blood Glucose
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                    // The one-datetime blood-glucose read and the blood-glucose download use the
                    // 018 parser. The two-datetime read has its own parser further down.
                    case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                        response = new ReadLogBloodGlucoseRecordRangeResponse018(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogBloodGlucoseRecordRangeResponse018)response).EventCollection;
                        break;

                    // Blood Glucose one liner command
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                        response = new ReadLogBloodGlucoseRecordRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogBloodGlucoseRecordRangeResponse)response).EventCollection;
                        break;

                    // PatientEvents
                    case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                        response = new ReadLogPatientEventsResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogPatientEventsResponse)response).EventCollection;
                        break;

                    // MathModel
                    case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                        response = new ReadLogMathModelParamInRecordNumberRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogMathModelParamInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    // ReaderBattery
                    case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                        response = new ReadLogReaderBatteryEventsInRecordNumberRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogReaderBatteryEventsInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    // MiscEvent
                    case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                        response = new ReadLogMiscEventInRecordNumberRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogMiscEventInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    // ErrorLog
                    case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                        response = new ReadLogErrorInRecordNumberRangeResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogErrorInRecordNumberRangeResponse)response).EventCollection;
                        break;
                    // Any other ID builds no parser and leaves pEventCollection null, yet status
                    // still becomes OK below. Callers must therefore check the list for null as
                    // well as checking the status.
                    default:
                        break;
                }

                // OK is reported whenever no exception was thrown, whatever the collection holds.
                status = ResponseStatus.OK;
            }
            catch (Exception exception)
            {
                // pEventCollection stays null if the parser constructor threw. If a later step
                // threw, it may already hold a value.
                CommLibraryLogger.ErrorDump(exception, "");
                status = ResponseStatus.ERROR;
            }
            return status;
        }

        /// <summary>
        /// Looks up the log's address span, then reads the log's lowest and highest record-number
        /// registers into firstRecordNo and lastRecordNo. Both start at 0 and stay 0 for IDs
        /// without a case, such as the short-format sensor-glucose read. The statuses
        /// GetRecordNumber returns are not kept, so an empty or unreadable log shows up only as 0.
        /// If such a 0 is passed to SendDownloadCommand, it returns NO_DATA.
        /// </summary>
        public static void GetFirstLastRecordNumber(CommandID cmdID, string FWVersion, out UInt32 firstRecordNo,
                out UInt32 lastRecordNo)
        {
            // The span is fetched by casting the entry that memoryAddressMapping stores for cmdID.
            // Only StartAddress is used, and only to pass it on to GetRecordNumber.
            MemoryAddressSpan addressSpan = (MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID];
            UInt32 startAddress = addressSpan.StartAddress;
            firstRecordNo = 0;
            lastRecordNo = 0;
            switch(cmdID)
            {
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                    // typeof(...).Name turns the register class into its name string, which
                    // GetRecordNumber uses as the register key. Renaming one of these classes
                    // changes the key it looks up.
                    GetRecordNumber(typeof(LRSensorGlucoseDataLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRSensorGlucoseDataLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                    GetRecordNumber(typeof(LRSensorGlucoseAlertLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRSensorGlucoseAlertLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                // Both blood-glucose read formats and the blood-glucose download read the same
                // pair of bound registers.
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                    GetRecordNumber(typeof(LRBloodGlucoseDataLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRBloodGlucoseDataLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                    GetRecordNumber(typeof(LRPatientEventLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRPatientEventLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                    GetRecordNumber(typeof(LRMathematicalModelLowestRecordNumber).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRMathematicalModelHighestRecordNumber).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                    GetRecordNumber(typeof(LRBatteryLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRBatteryLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                    GetRecordNumber(typeof(LRErrorLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRErrorLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;

                case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                    GetRecordNumber(typeof(LRMiscellaneousEventLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    GetRecordNumber(typeof(LRMiscellaneousEventHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the address and byte width of the logType register in the date-log buffer table
        /// for FWVersion, reads it, and decodes the reply according to that width. Widths of 2, 3
        /// and 4 are handled, and any other width returns ERROR. A failed read returns the read's
        /// status with recordNo still 0.
        /// </summary>
        public static ResponseStatus GetRecordNumber(
            string logType, UInt32 startAddress, string FWVersion, out UInt32 recordNo)
        {
            recordNo = 0;
            try
            {
                ResponseStatus status = ResponseStatus.NO_DATA;
                // The address text is passed on with its "0x" prefix removed.
                string logDateLogBufferAddress = QuickCommands.GetRegisterAddress(
                    CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, FWVersion).Replace("0x", "");
                int dateLogAddressRegisterBytes = QuickCommands.GetRegisterNoOfBytes(
                    CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, FWVersion);
                // The reply lands in Transmitter.Port.tcpMessage, which the branches below decode.
                // No other message may be sent between this read and that decoding.
                status = QuickCommands.ReadFlashRegisterMemory(logDateLogBufferAddress, dateLogAddressRegisterBytes, 
                                                                CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.OK)
                {
                    // The three-byte value is turned into text by Helper.BytesToString and parsed
                    // as hexadecimal. If the parse fails, TryParse leaves recordNo at 0 while the
                    // status stays OK.
                    if (dateLogAddressRegisterBytes == 3)
                    {
                        ReadNByteSerialFlashRegisterResponse register = new ReadNByteSerialFlashRegisterResponse(
                            new TCPMessage(Transmitter.Port.tcpMessage));
                        UInt32.TryParse(Helper.BytesToString(register.RegValue).Replace("0x", ""), NumberStyles.HexNumber, null,
                            out recordNo);
                        // An all-ones 24-bit value, 0xFFFFFF (16777215), is reported as NO_DATA
                        // with recordNo 0 rather than as a record number.
                        if (recordNo == 0xFFFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (dateLogAddressRegisterBytes == 2)
                    {
                        // ProcessFlashRegisterResponse returns text, and Convert.ToUInt32 parses
                        // it as decimal. Text that is not a decimal number throws, and the catch
                        // below turns that into ERROR.
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(
                            Transmitter.Port.tcpMessage, dateLogAddressRegisterBytes));
                        // An all-ones 16-bit value, 0xFFFF (65535), means NO_DATA.
                        if (recordNo == 0xFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (dateLogAddressRegisterBytes == 4)
                    {
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(
                            Transmitter.Port.tcpMessage, dateLogAddressRegisterBytes));
                        // An all-ones 32-bit value, 0xFFFFFFFF (the largest UInt32), means
                        // NO_DATA.
                        if (recordNo == 0xFFFFFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else
                    {
                        // An unsupported width returns ERROR even though the register read itself
                        // succeeded.
                        recordNo = 0;
                        return ResponseStatus.ERROR;
                    }
                }

                // Here status is either OK with a decoded recordNo, or the failed read's status
                // with recordNo 0.
                return status;
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                return ResponseStatus.ERROR;
            }
        }

        /// <summary>
        /// Returns one CSV block for the requested header type. Most types produce a line of column
        /// names and a line of values, each ending in "\r\n". A header type without a case returns
        /// an empty string. Any exception returns the literal "ERROR" instead of a partly built
        /// block.
        /// </summary>
        public static string PrepareHeaderCSV(LogHeaderType headerLine = LogHeaderType.VERSION,
                                              string SoftwareAbbr = "",
                                              string version = "")
        {
            string header = "";
            try
            {
                switch (headerLine)
                {
                    case LogHeaderType.VERSION:
                        // With SoftwareAbbr "AB" and version "1.2", this case yields
                        // "ABVERSION,1.2\r\n" followed by "FORMATVERSION,2\r\n".
                        header += SoftwareAbbr + "VERSION," + version + "\r\n";
                        header += "FORMATVERSION,2\r\n";
                        break;

                    case LogHeaderType.SENSORID:
                        // SensorID, Manufacture code and Serial number
                        header = header + "SENSORID," +
                                QuickCommands.GetSensorID(true) + "\r\n";
                        break;

                    case LogHeaderType.IMPLANTDATE:
                        // Sensor Implant Date and Time
                        header += "IMPLANTDATE,MM/DD/YYYY,HH:MM:SS\r\n";
                        header += "IMPLANTDATE,";
                        // The date and time are separated by a comma so they fill the MM/DD/YYYY
                        // and HH:MM:SS columns named on the line above.
                        header = header + QuickCommands.GetImplantDate(false) + ",";
                        header = header + QuickCommands.GetImplantTime(false) + "\r\n";
                        break;

                    case LogHeaderType.READERINFO:
                        // Reader Name, Serial Number, Model Number, Software and Comm Protocol Versions
                        header += "READERINFO,Name,Serial Number,Model Number,Software Version,Comm Protocol Version\r\n";
                        header += "READERINFO,";
                        // Each value is followed by a comma except the last, so the five values
                        // fill the five named columns.
                        header = header + QuickCommands.GetReaderName() + ",";
                        header = header + QuickCommands.GetSerialNumber() + ",";
                        header = header + QuickCommands.GetModelNumber() + ",";
                        header = header + QuickCommands.GetReaderSoftwareVersion() + ",";
                        header = header + QuickCommands.GetCommunicationProtocolVersion() + "\r\n";
                        break;

                    case LogHeaderType.READERSTATUS:
                        //Reader Status (TimeZone, Battery Voltage, Battery Indicator %, Signal Strength)
                        header += "READERSTATUS,Time Zone (±HH:MM),Battery Voltage (V),Battery Indicator (%),Signal Strength\r\n";
                        header += "READERSTATUS,";
                        // Values are written in the same order as the column names on the line
                        // above.
                        header = header + QuickCommands.GetTimeZone() + ",";
                        header = header + QuickCommands.GetBatteryVoltage() + ",";
                        header = header + QuickCommands.GetBatteryIndicator() + ",";
                        header = header + QuickCommands.GetSignalStrength() + "\r\n";
                        break;

                    // This case and EEPROMVALUES differ only in the row label and in the register
                    // key that gives the first EEPROM address. The date and time are the host
                    // computer's current time in UTC, not a value read from the device.
                    case LogHeaderType.EEPROMVALUES_O:
                        // Eeprom values
                        header += "EEPROMNAMES,MM/DD/YYYY,HH:MM:SS,EEP00,EEP01,EEP02,EEP03,EEP04,EEP05,EEP06,EEP07,EEP08,EEP09,EEP10,EEP11,EEP12";
                        header += ",EEP13,EEP14,EEP15,EEP16,EEP17,EEP18,EEP19,EEP20,EEP21,EEP22,EEP23,EEP24,EEP25\r\n";

                        header += "EEPROMVALUES (O),";
                        header = header + DateTime.Now.ToUniversalTime().ToString("MM/dd/yyyy") + ",";
                        header += DateTime.Now.ToUniversalTime().ToString("HH:mm:ss");
                        // The register is looked up under the key "PSREEPROMOBegin" with an empty
                        // FWVersion. The address text has its "0x" prefix removed so it can be
                        // parsed as hexadecimal below.
                        string eepromStartAdd = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                                        "PSREEPROMOBegin", "").Replace("0x", "");
                        int eepromRegisterBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                            "PSREEPROMOBegin", "");
                        // Each EEPROM is read on its own at start + index × width, and the address
                        // is formatted as uppercase hex. For example, a start of "100" with width
                        // 2 gives "106" for index 3. A failed read writes ",N/A", so every row
                        // still has 26 value columns.
                        for (int index = 0; index < NO_OF_EEPROM_ORIGINAL; index++)
                        {
                            ResponseStatus status = ResponseStatus.ERROR;
                            status = QuickCommands.ReadFlashRegisterMemory((UInt32.Parse(eepromStartAdd,
                            NumberStyles.HexNumber) + (UInt32)index * (UInt32)eepromRegisterBytes).ToString("X"),
                            eepromRegisterBytes, CommandTimeout.CMD_ALL);
                            if (status == ResponseStatus.OK)
                            {
                                string val = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, 
                                                                                          eepromRegisterBytes);
                                // The value at loop index i lands under column EEPi, because the
                                // row begins with the label, date and time just as the names line
                                // does.
                                header = header + "," + val;
                            }
                            else
                                header += ",N/A";
                        }
                        header += "\r\n";
                        break;

                    case LogHeaderType.EEPROMVALUES:
                        // Eeprom values
                        header += "EEPROMNAMES,MM/DD/YYYY,HH:MM:SS,EEP00,EEP01,EEP02,EEP03,EEP04,EEP05,EEP06,EEP07,EEP08,EEP09,EEP10,EEP11,EEP12";
                        header += ",EEP13,EEP14,EEP15,EEP16,EEP17,EEP18,EEP19,EEP20,EEP21,EEP22,EEP23,EEP24,EEP25\r\n";

                        header += "EEPROMVALUES,";
                        header = header + DateTime.Now.ToUniversalTime().ToString("MM/dd/yyyy") + ",";
                        header += DateTime.Now.ToUniversalTime().ToString("HH:mm:ss");
                        // These variables were declared in the EEPROMVALUES_O section. C# case
                        // sections share the switch's scope, so they are assigned again here
                        // rather than declared again.
                        eepromStartAdd = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                                        "PSREEPROMBegin", "").Replace("0x", "");
                        eepromRegisterBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                            "PSREEPROMBegin", "");
                        // Same layout as the EEPROMVALUES_O case, but the start address comes from
                        // the "PSREEPROMBegin" register.
                        for (int index = 0; index < NO_OF_EEPROMS; index++)
                        {
                            ResponseStatus status = ResponseStatus.ERROR;
                            status = QuickCommands.ReadFlashRegisterMemory((UInt32.Parse(eepromStartAdd,
                            NumberStyles.HexNumber) + (UInt32)index * (UInt32)eepromRegisterBytes).ToString("X"),
                            eepromRegisterBytes, CommandTimeout.CMD_ALL);
                            if (status == ResponseStatus.OK)
                            {
                                string val = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage,
                                                                                            eepromRegisterBytes);
                                header = header + "," + val;
                            }
                            else
                                header += ",N/A";
                        }
                        header += "\r\n";
                        break;

                    // Reads how many algorithm parameter bytes there are, then asks for that many
                    // raw bytes and appends them separated by colons. Any failed step throws, so
                    // the whole method returns "ERROR".
                    case LogHeaderType.ATCCALVALUES:
                        header += "ATCCALNAMES,MM/DD/YYYY,HH:MM:SS,Parameter Bytes\r\n";
                        header += "ATCCALVALUES,";
                        header = header + DateTime.Now.ToUniversalTime().ToString("MM/dd/yyyy") + ",";
                        header += DateTime.Now.ToUniversalTime().ToString("HH:mm:ss");

                        string startAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS,
                                        "PTRSizeOfAlgorithmParameters", "").Replace("0x", "");
                        int noOfBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS,
                            "PTRSizeOfAlgorithmParameters", "");
                        ResponseStatus rs = QuickCommands.ReadFlashRegisterMemory(startAddress, noOfBytes,
                                            CommandTimeout.CMD_ALL);
                        if (rs == ResponseStatus.OK)
                        {
                            string val = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                            UInt16 noOfParameters = 0;
                            // The count must be decimal text within 0 to 65535. Anything else
                            // throws.
                            if (!UInt16.TryParse(val, out noOfParameters))
                                throw new Exception("Exception: converting noOfParameters at " + startAddress);
                            
                            // The command is built directly rather than through CommandFactory. It
                            // takes a fixed three-byte address field and the parameter count as a
                            // two-byte field.
                            ICommand command = new ReadNRawBytesTestCommand();
                            command.AddField("1200", CommandFieldType.ThreeByteAddressField);
                            command.AddField(noOfParameters, CommandFieldType.DoubleByteField);
                            byte[] byteArrayCommand = command.GetCommandBytes();
                            Transmitter.SendTCPMessage(byteArrayCommand, (int)0, byteArrayCommand.Count<byte>());
                            // Unlike the register reads above, this reply is awaited with the
                            // CMD_DOWNLOAD timeout.
                            ResponseStatus rs1 = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);
                            if (rs1 == ResponseStatus.OK)
                            {
                                byte[] responseBytes = Helper.GetTCPBytes(Transmitter.Port.tcpMessage);
                                List<byte> byteList = responseBytes.OfType<byte>().ToList();
                                // Keeps the bytes from index 9 up to, but not including, the last
                                // two. A 20-byte message gives indexes 9 to 17, which is 9 bytes.
                                // A message shorter than 11 bytes makes GetRange throw.
                                List<byte> byteRange = byteList.GetRange(9, byteList.Count - 11);
                                // separator before the parameter bytes
                                header += ",";
                                // The values line ends here without "\r\n", unlike the other
                                // cases.
                                header += Helper.FormatBytesToString(byteRange.ToArray(), ':');
                            }
                            else
                                throw new Exception("Exception: error reading ATCcal bytes");
                        }
                        else
                            throw new Exception("Exception: fetching noOfParameters at " + startAddress);
                        break;
                }

            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                return "ERROR";
            }
            return header;
        }
        #endregion

        /// <summary>
        /// Erases the memory span mapped to cmdID by sending a block-erase command with the span's
        /// start and end addresses, then waits for the reply. The DataReceived handler is detached
        /// at the start and attached again in finally. That runs on every exit, including the
        /// PORT_NOT_OPEN return and exceptions. Changing one side of this pairing would either
        /// leave the handler detached or attach it twice.
        /// </summary>
        public static ResponseStatus EraseBlockMemory(CommandID cmdID)
        {
            ResponseStatus status = ResponseStatus.NO_DATA;
            try
            {
                Transmitter.Port.DataReceived -= Transmitter.Port.ReaderSerialPort_DataReceived;
                MemoryAddressSpan addressSpan = (MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID];
                // Each address is turned into bytes by BitConverter.GetBytes, which uses the
                // machine's byte order, and then into text. The first two characters of that text
                // are dropped before it is used as a three-byte address field.
                string startAddress = Helper.BytesToString(BitConverter.GetBytes(addressSpan.StartAddress)).Substring(2);
                string endAddress = Helper.BytesToString(BitConverter.GetBytes(addressSpan.EndAddress)).Substring(2);
                // This check comes after the address lookup but before anything is sent, so a
                // closed port sends nothing.
                if (Transmitter.Port.IsOpen != true)
                    return ResponseStatus.PORT_NOT_OPEN;
                // Retreive block command from factory
                ICommand command = CommandFactory.GetCommand(CommandID.CMD_BLOCK_ERASE_MEMORY);
                command.AddField(startAddress, CommandFieldType.ThreeByteAddressField);
                command.AddField(endAddress, CommandFieldType.ThreeByteAddressField);
                byte[] byteArrayCommand = command.GetCommandBytes();
                // Send command to the transmitter
                Transmitter.SendTCPMessage(byteArrayCommand, (int)0, byteArrayCommand.Count<byte>());
                // The status of waiting for the reply becomes the method's result.
                status = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);
                if (status == ResponseStatus.OK)
                {
                    // The reply is decoded only after an OK read. If building this response
                    // throws, the method returns ERROR.
                    EraseDateLogResponse response = new EraseDateLogResponse(
                        new TCPMessage(Transmitter.Port.tcpMessage));
                }
                return status;
            }
            catch (Exception exception)
            {
                CommLibraryLogger.ErrorDump(exception, "");
                return ResponseStatus.ERROR;
            }
            finally
            {
                // Runs after every return and exception above, so the handler is attached again
                // exactly once per call.
                Transmitter.Port.DataReceived += Transmitter.Port.ReaderSerialPort_DataReceived;
            }
        }
    }
}
