using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;

namespace CommunicationCommonLibrary.Command
{
    public partial class DownloadCommands
    {
        /// <summary>
        /// Builds one CSV header block. Each block is a names line followed by a values line, both
        /// ending in CRLF. Any exception makes the whole result the literal "ERROR" instead of a
        /// partial header. The last three parameters are accepted for callers that pass them; these
        /// header blocks do not use them.
        /// </summary>
        public static string PrepareHeaderCSV(LogHeaderType headerLine = LogHeaderType.VERSION,
                                              string SoftwareAbbr = "",
                                              string version = "",
                                              bool interimSave = false,
                                              int fwFullVersion = 0,
                                              string memMapVersion = "")
        {
            string header = "";
            try
            {
                switch (headerLine)
                {
                    case LogHeaderType.VERSION:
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
                        header = header + QuickCommands.GetImplantDate(false) + ",";
                        header = header + QuickCommands.GetImplantTime(false) + "\r\n";
                        break;

                    case LogHeaderType.READERINFO:
                        // Reader Name, Serial Number, Model Number, Software and Comm Protocol Versions
                        header += "READERINFO,Name,Serial Number,Model Number,Software Version,Comm Protocol Version\r\n";
                        header += "READERINFO,";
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
                        header = header + QuickCommands.GetTimeZone() + ",";
                        header = header + QuickCommands.GetBatteryVoltage() + ",";
                        header = header + QuickCommands.GetBatteryIndicator() + ",";
                        header = header + QuickCommands.GetSignalStrength() + "\r\n";
                        break;

                    case LogHeaderType.EEPROMVALUES_O:
                        // Eeprom values
                        header += "EEPROMNAMES,MM/DD/YYYY,HH:MM:SS,EEP00,EEP01,EEP02,EEP03,EEP04,EEP05,EEP06,EEP07,EEP08,EEP09,EEP10,EEP11,EEP12";
                        header += ",EEP13,EEP14,EEP15,EEP16,EEP17,EEP18,EEP19,EEP20,EEP21,EEP22,EEP23,EEP24,EEP25\r\n";

                        header += "EEPROMVALUES (O),";
                        // The date and the time are two separate reads of the clock, so a block
                        // written across midnight UTC can pair one day's date with the next day's
                        // time.
                        header = header + DateTime.Now.ToUniversalTime().ToString("MM/dd/yyyy") + ",";
                        header += DateTime.Now.ToUniversalTime().ToString("HH:mm:ss");
                        string eepromStartAdd = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                                        "PSREEPROMOBegin", "").Replace("0x", "");
                        int eepromRegisterBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                            "PSREEPROMOBegin", "");
                        // Register i sits at start + i * width. With start 0x100 and width 2,
                        // index 3 reads 0x106. The hex text is formatted without a prefix to match
                        // the address argument.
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
                        eepromStartAdd = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                                        "PSREEPROMBegin", "").Replace("0x", "");
                        eepromRegisterBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS,
                            "PSREEPROMBegin", "");
                        // NO_OF_EEPROMS must stay equal to the number of EEPxx names written in
                        // the names line above, or the values will not line up with their columns.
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
                            // The parameter count must parse as an unsigned 16-bit decimal,
                            // because it is sent as a double-byte field in the raw read that
                            // follows.
                            if (!UInt16.TryParse(val, out noOfParameters))
                                throw new Exception("Exception: converting noOfParameters at " + startAddress);
                            
                            ICommand command = new ReadNRawBytesTestCommand();
                            command.AddField("1200", CommandFieldType.ThreeByteAddressField);
                            command.AddField(noOfParameters, CommandFieldType.DoubleByteField);
                            byte[] byteArrayCommand = command.GetCommandBytes();
                            Transmitter.SendTCPMessage(byteArrayCommand, (int)0, byteArrayCommand.Count<byte>());
                            ResponseStatus rs1 = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);
                            if (rs1 == ResponseStatus.OK)
                            {
                                byte[] responseBytes = Helper.GetTCPBytes(Transmitter.Port.tcpMessage);
                                List<byte> byteList = responseBytes.OfType<byte>().ToList();
                                // The reply is trimmed by 9 leading bytes and 2 trailing bytes to
                                // keep only the parameter bytes. A reply of 20 bytes yields bytes
                                // 9 to 17, which is 9 values. A reply shorter than 11 bytes throws
                                // and makes the header "ERROR".
                                List<byte> byteRange = byteList.GetRange(9, byteList.Count - 11);
                                // separator before the parameter bytes
                                header += ",";
                                // The bytes are joined with ':' so they stay in a single CSV
                                // field.
                                header += Helper.FormatBytesToString(byteRange.ToArray(), ':');
                            }
                            else
                                throw new Exception("Exception: error reading ATCcal bytes");
                        }
                        else
                            throw new Exception("Exception: fetching noOfParameters at " + startAddress);
                        // This block ends without CRLF, so whatever is appended next continues on
                        // the same line.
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
    }
}
