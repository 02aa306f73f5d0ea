/*
 * Drives log downloads from a reader over the transmitter's TCP link. It finds a log's first and
 * last record numbers by reading registers, sends a download command for that record range, and
 * parses the reply into a list of ILogEvent items. GetFirstLastRecordNumber picks the
 * lowest-record and highest-record registers for a log and reads each through GetRecordNumber,
 * which gives 0 when a register is empty or unreadable. SendDownloadCommand rejects a zero or
 * reversed range, so a 0 from that lookup stops a download. Register reads and log replies both
 * pass through the shared Transmitter.Port.tcpMessage, which GetRecordNumber and
 * GetEventCollection parse once the reader has answered.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Registers;

namespace CommunicationCommonLibrary.Command
{
    public partial class DownloadCommands
    {
        /// <summary>
        /// Maximum No of message stored in the Venice reader
        /// </summary>
        public const int NO_OF_EEPROMS = 26;
        /// <summary>
        /// Maximum No of message stored in the Original reader
        /// </summary>
        public const int NO_OF_EEPROM_ORIGINAL = 26;
        /// <summary>
        /// Maximum No of message stored in the Venice reader
        /// </summary>
        public const int NO_OF_VENICE_EEPROM = 64;
        /// <summary>
        /// Send the Download Log command in a single as there is an option of specifying first and last record to be downloaded
        /// </summary>
        /// <param name="cmdID">command id of the event log type</param>
        /// <param name="firstRecordNo">First record to be downloaded</param>
        /// <param name="lastRecordNo">Last record to be downloaded</param>
        /// <returns>Response Status</returns>
        public static ResponseStatus SendDownloadCommand(CommandID cmdID, uint firstRecordNo, uint lastRecordNo, out byte[] totalByteArray)
        {
            CommandFieldType cmdType = CommandFieldType.DateField;
            // Assigned before the try so the out parameter is set on every path, including the
            // early returns and the catch. Callers get null when the connection or range check
            // fails or when the packet cannot be built.
            totalByteArray = null;
            try
            {
                // Nothing is built or sent without a connected transmitter, and this case is
                // reported as ERROR rather than NO_DATA.
                if (Transmitter.Port.IsTransmitterConnected() == false)
                    return ResponseStatus.ERROR;

                // Zero is not a valid record number here, and GetRecordNumber returns 0 for an
                // empty or unreadable log. A 0 at either end, or a reversed range such as 10..3,
                // yields NO_DATA. Equal values such as 7..7 are allowed and ask for a single
                // record.
                if ((firstRecordNo == 0) || (lastRecordNo == 0) || (firstRecordNo > lastRecordNo))
                    return ResponseStatus.NO_DATA;

                // Sensor glucose measurement logs and the glucose algorithm log encode each record
                // number in three bytes, and every other log uses two. The width chosen here
                // decides how many bytes each record number takes in the packet.
                if (((cmdID == CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT) ||
                    (cmdID == CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT) ||
                    (cmdID == CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG) ||
                    (cmdID == CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG)))
                {
                    cmdType = CommandFieldType.ThreeByteField;
                }
                else
                {
                    cmdType = CommandFieldType.DoubleByteField;
                }

                /// Construct the command packet
                ICommand command = CommandFactory.GetCommand(cmdID);

                // The first number is added before the last, and the order of the two AddField
                // calls sets the order of the fields in the packet.
                command.AddField(firstRecordNo, cmdType);
                command.AddField(lastRecordNo, cmdType);
                // The bytes are taken only after both range fields are added, so the packet
                // carries the full range.
                byte[] cmdBuffer = command.GetCommandBytes();
                // The packet bytes are fetched a second time for the out parameter, so the caller
                // also gets the command bytes as built.
                totalByteArray = command.GetCommandBytes();

                // Sends the whole buffer from offset 0. No reply is read here, so OK only means
                // the command was handed to the transmitter. The reply can then be parsed by
                // GetEventCollection from Transmitter.Port.tcpMessage.
                Transmitter.SendTCPMessage(cmdBuffer, 0, cmdBuffer.Count());

                return ResponseStatus.OK;
            }
            catch (Exception ex)
            {
                // Any failure while building or sending is logged and reported as ERROR. If the
                // send itself threw, totalByteArray may already hold the packet.
                CommLibraryLogger.ErrorDump(ex, "");
                return ResponseStatus.ERROR;
            }
        }


        /// <summary>
        /// Get an array of event series depending on the command type
        /// </summary>
        /// <param name="cmdID">command ID sent from the PC application</param>
        /// <param name="algorithmFormatVersion">Algo FW version in reader </param>
        /// <param name="pEventCollection">Event Collection to be returned</param>
        /// <returns></returns>
        public static ResponseStatus GetEventCollection(CommandID cmdID, UInt16 algorithmFormatVersion, out List<ILogEvent> pEventCollection, int fwFullVersion = 0)
        {
            ResponseBase response = null;
            
            // Stays null for a command ID that is not listed in the switch, even though OK is
            // still returned. It also stays null when a response constructor throws.
            pEventCollection = null;
            // A version of 0 means the caller supplied none, so it is fetched through
            // Helper.GetFullFirmwareVersion with an empty argument.
            if (fwFullVersion == 0) fwFullVersion = Helper.GetFullFirmwareVersion("");

            try
            {
                // Each case wraps the last message held in Transmitter.Port.tcpMessage in the
                // response type for that log and takes its EventCollection. That message therefore
                // has to be the reply to the matching command. The read-in-range ID and the
                // download ID of the same log share one parser.
                switch (cmdID)
                {
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                        // The short and long sensor glucose parsers and the math model parser also
                        // receive algorithmFormatVersion. The other log parsers do not take it.
                        response = new ReadLogSensorGlucoseInRecordNumberRangeShortResponse(new TCPMessage(Transmitter.Port.tcpMessage), algorithmFormatVersion);
                        pEventCollection = ((ReadLogSensorGlucoseInRecordNumberRangeShortResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                    case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                        // The sensor glucose download command shares the long-format parser, not
                        // the short one.
                        response = new ReadLogSensorGlucoseInRecordNumberRangeLongResponse(new TCPMessage(Transmitter.Port.tcpMessage), algorithmFormatVersion);
                        pEventCollection = ((ReadLogSensorGlucoseInRecordNumberRangeLongResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                        response = new ReadLogAlarmAlertInRecordNumberRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogAlarmAlertInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                        // The one-date-time blood glucose read has its own parser. The
                        // two-date-time read and the blood glucose download share the parser in
                        // the next case.
                        response = new ReadLogBloodGlucoseRecordRangeResponse018(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogBloodGlucoseRecordRangeResponse018)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                    case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                        response = new ReadLogBloodGlucoseRecordRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogBloodGlucoseRecordRangeResponse)response).EventCollection;
                        break;


                    case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                        response = new ReadLogPatientEventsResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogPatientEventsResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                        response = new ReadLogMathModelParamInRecordNumberRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage), algorithmFormatVersion);
                        pEventCollection = ((ReadLogMathModelParamInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                        response = new ReadLogReaderBatteryEventsInRecordNumberRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogReaderBatteryEventsInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                        response = new ReadLogMiscEventInRecordNumberRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogMiscEventInRecordNumberRangeResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                    case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                        response = new ReadLogErrorInRecordNumberRangeResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        pEventCollection = ((ReadLogErrorInRecordNumberRangeResponse)response).EventCollection;
                        break;
                        
                    case CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG:
                        // The bootloader parser is built from the raw message body rather than
                        // from a TCPMessage wrapper.
                        response = new ReadLogBootloaderResponse(Transmitter.Port.tcpMessage.messageBody);
                        pEventCollection = ((ReadLogBootloaderResponse)response).EventCollection;
                        break;

                    case CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG:
                        // The glucose algorithm log download is parsed with the same bootloader
                        // response type, also from the message body.
                        response = new ReadLogBootloaderResponse(Transmitter.Port.tcpMessage.messageBody);
                        pEventCollection = ((ReadLogBootloaderResponse)response).EventCollection;
                        break;
                }
                // OK reports only that parsing did not throw, so check pEventCollection for null
                // before use.
                return ResponseStatus.OK;
            }
            catch (Exception ex)
            {
                // Parser failures are logged and turned into ERROR instead of being thrown to the
                // caller.
                CommLibraryLogger.ErrorDump(ex, "");
                return ResponseStatus.ERROR;
            }
        }

        /// <summary>
        /// Method returns the First and Last Log record number
        /// </summary>
        /// <param name="cmdID"></param>
        /// <param name="firstRecordNo"></param>
        /// <param name="lastRecordNo"></param>
        public static void GetFirstLastRecordNumber(CommandID cmdID, string FWVersion, out uint firstRecordNo, out uint lastRecordNo)
        {
            // Looks up the address span mapped to the command and passes its start address to each
            // GetRecordNumber call.
            MemoryAddressSpan addressSpan = (MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID];
            uint startAddress = addressSpan.StartAddress;
            ResponseStatus status = ResponseStatus.ERROR;

            // Both outputs start at 0. A command ID outside the switch therefore yields the range
            // 0..0, which SendDownloadCommand rejects as NO_DATA.
            firstRecordNo = 0x00;
            lastRecordNo = 0x00;
            // Each log has one register that holds its lowest record number and another that holds
            // its highest. They are read in that order into firstRecordNo and lastRecordNo. The
            // status of each read is overwritten and not returned, so a failed or empty read shows
            // only as a 0 in that output.
            switch (cmdID)
            {
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                    // The short-format read, the long-format read and the sensor glucose download
                    // all use the same pair of registers.
                    status = GetRecordNumber(typeof(LRSensorGlucoseDataLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRSensorGlucoseDataLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                    // Alert reads and alert downloads resolve to the alert log's own lowest and
                    // highest registers.
                    status = GetRecordNumber(typeof(LRSensorGlucoseAlertLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRSensorGlucoseAlertLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                    status = GetRecordNumber(typeof(LRBloodGlucoseDataLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRBloodGlucoseDataLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                    status = GetRecordNumber(typeof(LRPatientEventLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRPatientEventLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                    status = GetRecordNumber(typeof(LRMathematicalModelLowestRecordNumber).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRMathematicalModelHighestRecordNumber).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                    status = GetRecordNumber(typeof(LRBatteryLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRBatteryLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                    status = GetRecordNumber(typeof(LRMiscellaneousEventLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRMiscellaneousEventHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                    status = GetRecordNumber(typeof(LRErrorLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRErrorLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
                // In this mapping the glucose algorithm log is reachable only through its download
                // command.
                case CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG:
                    status = GetRecordNumber(typeof(LRGlucoseAlgoLogLowestRecord).Name, startAddress, FWVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRGlucoseAlgoLogHighestRecord).Name, startAddress, FWVersion, out lastRecordNo);
                    break;
            }
        }

        /// <summary>
        /// Method returns the First and Last Log record number
        /// </summary>
        /// <param name="cmdID"></param>
        /// <param name="firstRecordNo"></param>
        /// <param name="lastRecordNo"></param>
        public static void GetFirstLastRecordNumber(CommandID cmdID, int fwFullVersion, out uint firstRecordNo, out uint lastRecordNo)
        {
            MemoryAddressSpan addressSpan = (MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID];
            uint startAddress = addressSpan.StartAddress;
            ResponseStatus status = ResponseStatus.ERROR;

            // The zero defaults also cover command IDs outside the switch.
            firstRecordNo = 0x00;
            lastRecordNo = 0x00;
            // Converts the command ID into a LogType and delegates, so a log's read ID and
            // download ID resolve to the same registers. Both sensor formats map to SENSORLONG,
            // which the LogType overload handles the same way as SENSORSHORT.
            switch (cmdID)
            {
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                    GetFirstLastRecordNumber(LogType.SENSORLONG, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ALERT_LOG:    
                    GetFirstLastRecordNumber(LogType.ALARM, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                    GetFirstLastRecordNumber(LogType.BLOODGLUCOSE, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                    GetFirstLastRecordNumber(LogType.PATIENT, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                    GetFirstLastRecordNumber(LogType.MATH, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                    GetFirstLastRecordNumber(LogType.BATTERY, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                    GetFirstLastRecordNumber(LogType.MISC, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                    GetFirstLastRecordNumber(LogType.ERROR, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
                case CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG:
                    GetFirstLastRecordNumber(LogType.GLUCOSEALGO, fwFullVersion, out firstRecordNo, out lastRecordNo);
                    break;
            }
        }

        /// <summary>
        /// Get first and last records in a log type.
        /// </summary>
        /// <param name="logType">SENSORLONG, PATIENT, etc</param>
        /// <param name="fwFullVersion"></param>
        /// <param name="firstRecordNo">out param</param>
        /// <param name="lastRecordNo">out param</param>
        public static void GetFirstLastRecordNumber(LogType logType, int fwFullVersion, out uint firstRecordNo, out uint lastRecordNo)
        {
            ResponseStatus status = ResponseStatus.ERROR;

            // Both outputs default to 0 for any LogType not listed in the switch.
            firstRecordNo = 0x00;
            lastRecordNo = 0x00;
            // Reads the lowest-record register first and the highest second. It uses the
            // GetRecordNumber overload that takes the full firmware version rather than a version
            // string and a start address. The returned status is overwritten and dropped, so a 0
            // in either output is the only sign of an empty or failed read.
            switch (logType)
            {
                case LogType.SENSORLONG:
                case LogType.SENSORSHORT:
                    status = GetRecordNumber(typeof(LRSensorGlucoseDataLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRSensorGlucoseDataLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.ALARM:
                    status = GetRecordNumber(typeof(LRSensorGlucoseAlertLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRSensorGlucoseAlertLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.BLOODGLUCOSE:
                    status = GetRecordNumber(typeof(LRBloodGlucoseDataLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRBloodGlucoseDataLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.PATIENT:
                    status = GetRecordNumber(typeof(LRPatientEventLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRPatientEventLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.MATH:
                    status = GetRecordNumber(typeof(LRMathematicalModelLowestRecordNumber).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRMathematicalModelHighestRecordNumber).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.BATTERY:
                // The average-voltage battery type shares the battery log's registers.
                case LogType.BATTERYAVGVOLT:
                    status = GetRecordNumber(typeof(LRBatteryLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRBatteryLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.MISC:
                    status = GetRecordNumber(typeof(LRMiscellaneousEventLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRMiscellaneousEventHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.ERROR:
                    status = GetRecordNumber(typeof(LRErrorLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRErrorLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
                case LogType.GLUCOSEALGO:
                    status = GetRecordNumber(typeof(LRGlucoseAlgoLogLowestRecord).Name, fwFullVersion, out firstRecordNo);
                    status = GetRecordNumber(typeof(LRGlucoseAlgoLogHighestRecord).Name, fwFullVersion, out lastRecordNo);
                    break;
            }
        }

        /// <summary>
        /// Get Lowest and Highest Record Number from the transmitter based on log type
        /// </summary>
        /// <param name="logType">Sensore Glucose Log/ Markers Log</param>
        /// <returns></returns>
        public static ResponseStatus GetRecordNumber(string logType, uint startAddress, string FWVersion, out uint recordNo)
        {
            // Set first so that every failure path, including a thrown exception or a failed read,
            // leaves 0 behind.
            recordNo = 0x00;
            try
            {
                ResponseStatus status = ResponseStatus.NO_DATA;
                // The register address for the log's lowest or highest record depends on the
                // firmware version string. Any 0x prefix is stripped before the address is passed
                // to the flash read.
                string regAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, FWVersion).Replace("0x", "");
                // The register width in bytes decides how the reply is decoded below and which
                // all-ones value counts as empty.
                int regLength = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, FWVersion);
                // On OK the reader's reply is in Transmitter.Port.tcpMessage, and the branches
                // below parse it. Any other status is returned unchanged, with recordNo still 0.
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, regLength, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    // A three-byte value is rendered as a hex string and parsed, so bytes
                    // rendering as 0001F4 give 500. If the parse fails, TryParse leaves recordNo
                    // at 0 and OK is still returned.
                    if (regLength == 3)
                    {
                        ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        bool parsed = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out recordNo);
                        // All 24 bits set means the register holds no record number, so the result
                        // becomes 0 and the status NO_DATA.
                        if (recordNo == 0xFFFFFF)
                        {
                            recordNo = 0x00;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (regLength == 2)
                    {
                        // Two-byte and four-byte values are decoded by
                        // ResponseFactory.ProcessFlashRegisterResponse and converted to uint.
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, regLength));
                        // For this width, 0xFFFF (all 16 bits set) marks an empty register.
                        if (recordNo == 0xFFFF)
                        {
                            recordNo = 0x00;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (regLength == 4)
                    {
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, regLength));
                        // For a four-byte register, 0xFFFFFFFF marks an empty register.
                        if (recordNo == 0xFFFFFFFF)
                        {
                            recordNo = 0x00;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else
                    {
                        // Any other width cannot be decoded here and is reported as ERROR.
                        recordNo = 0x00;
                        return ResponseStatus.ERROR;
                    }
                }
                // Reached either with a decoded value and OK, or after a failed read with that
                // read's own status.
                return status;
            }
            catch (Exception ex)
            {
                // Exceptions from the address lookup, the read or the decoding are logged and
                // reported as ERROR, with recordNo still 0.
                CommLibraryLogger.ErrorDump(ex, "");
                return ResponseStatus.ERROR;
            }
        }

    }
}
