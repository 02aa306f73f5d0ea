/*
 * Static helpers that drive a reader or transmitter over the shared Transmitter port, and that
 * turn calibration-file text into the bytes written to it. A device call gets a command from
 * CommandFactory and adds any fields. It sends the command with Transmitter.SendTCPMessage and
 * waits with Transmitter.ReadTCPMessage; on OK, a response class parses the reply left in
 * Transmitter.Port.tcpMessage. Register reads and writes go through ReadFlashRegisterMemory and
 * WriteFlashRegisterMemory. Each register's address and size are looked up by name in an XML
 * memory map taken from the embedded resources and chosen by firmware number. Port exchanges run
 * with the port's DataReceived handler detached and re-attached in a finally block. Most device
 * methods log exceptions and return ERROR or a default value, while the map lookups log and
 * rethrow.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Diagnostics;
using System.Xml;
using System.Globalization;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Properties;
using System.Threading;

namespace CommunicationCommonLibrary.Command
{   
    // All utility functions are added here
    public class QuickCommands
    {
        #region Variable definations
        /// <summary>
        /// Exact, case-sensitive text that must appear in the first comma-separated field of a
        /// calibration-file line; GetSensorIdFromCalibrationFile takes the last such line in the
        /// file as the source of the sensor serial and version fields.
        /// </summary>
        public const string EEPROM_STRING = "EEPROMVALUES";
        /// <summary>
        /// Marker for the line whose fields from index 3 onward are parsed as unsigned 16-bit
        /// values by GetEEPROMOParamsFromCalibrationFile (after its CRC check) and by
        /// GetEEPROMParamsFromCalibrationFile; the space and parentheses are part of the match.
        /// </summary>
        public const string EEPROM_ORIGINAL_STRING = "EEPROMVALUES (O)";
        /// <summary>
        /// Marker for the line carrying the calibration parameters:
        /// GetMathematicalParamsFromCalibrationFile treats the line after it as its data-type row,
        /// and the Server5 reader parses the same line's fields as floats.
        /// </summary>
        public const string ATCCAL_STRING = "ATCCALVALUES";
        #endregion Variable definations

        #region Public Functions

        #region PingReader
        /// <summary>
        /// Check whether the communication is ok
        /// </summary>
        public static ResponseStatus PingReader()
        {
            // Every path below returns directly, so the result is PORT_NOT_OPEN, ERROR from the
            // catch, or whatever ReadTCPMessage reports for the ping reply.
            ResponseStatus eResponseStatus = ResponseStatus.ERROR;

            try
            {
                // The port's DataReceived handler is detached for the length of the exchange and
                // re-attached in finally, a pair used throughout this class; finally runs on every
                // exit, including the early PORT_NOT_OPEN return, so the handler is back in place
                // whatever the outcome.
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
                
                // Forces the shared TransmitterTimer flag, which LinkReaderToSensor polls while
                // waiting, into the timed-out state before a new exchange starts.
                TransmitterTimer.TimedOut = true;

                // No command is built or sent when the port is closed; the caller gets
                // PORT_NOT_OPEN rather than ERROR, which lets it tell a closed port from a failed
                // exchange.
                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // The ping carries no fields: the factory's command bytes are sent as they are, in
                // full, from offset 0.
                ICommand pingCommand = CommandFactory.GetCommand(CommandID.CMD_PING);
                byte[] bCommand = pingCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                // The status of reading the reply is the whole result; the reply contents in
                // Transmitter.Port.tcpMessage are not inspected.
                eResponseStatus = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return eResponseStatus;
            }

            catch (Exception ex)
            {
                // Any exception from sending or reading is logged and turned into ERROR, so
                // callers never see it thrown.
                CommLibraryLogger.ErrorDump(ex);
                
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region GetReaderDateTime
        /// <summary>
        /// get reader datetime.
        /// </summary>
        public static ResponseStatus GetReaderDateTime(out DateTime readerDateTime, bool bConverttoLocal = false)
        {
            // The out value is set to the DateTime default first, so a closed port or any failure
            // leaves readerDateTime at that default value rather than unassigned.
            readerDateTime = new DateTime();
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                ResponseStatus response = ResponseStatus.ERROR;

                TransmitterTimer.TimedOut = true;

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // Requests the reader's current date and time; the reply is parsed only after
                // ReadTCPMessage reports OK.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_GET_CURRENT_READER_DATE_TIME_USB);
                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                // A non-OK status is turned into an exception so it takes the same catch path as a
                // parse failure: it is logged and the method returns ERROR, not the original
                // status such as TIMEOUT.
                if (response != ResponseStatus.OK)
                {
                    throw new Exception();
                }

                // Parses the reply that the read above leaves in Transmitter.Port.tcpMessage; the
                // same shared field is parsed after each successful exchange in this class.
                ReadCurrentDateTimeResponse readDatetimeResponse = new ReadCurrentDateTimeResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                // The reader's date and time fields are handed to DateUtil as GMT values, and
                // bConverttoLocal is passed through to choose whether the result is converted to
                // local time.
                DateTime readerLocalDateTime = DateUtil.GMTToDisplayDateTime(readDatetimeResponse.CurrentDate, readDatetimeResponse.CurrentTime, bConverttoLocal);
                readerDateTime = readerLocalDateTime;

                return response;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion
        
        #region ResetReader
        /// <summary>
        /// Reset the reader
        /// </summary>
        public static ResponseStatus ResetReader()
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                ResponseStatus response = ResponseStatus.ERROR;
                
                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // The reset command has no fields.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_RESET_READER_USB);
                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                // The calling thread is blocked for five seconds between sending the reset and
                // reading the reply, so a call with an open port always takes at least that long,
                // including when SetSerialNumber calls it at its end.
                Thread.Sleep(5000);

                // The reply is read with the normal CMD_ALL timeout after the fixed wait, and the
                // status of that read is returned as it is.
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);
                
                return response;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion
        
        #region GetRegisterAddress
        /// <summary>
        /// Looks up a register's address text in an XML memory map embedded as a resource. The map
        /// is chosen by command group and firmware, and the group node by CommandTag. The first
        /// child whose RegisterType attribute matches case-insensitively then supplies its Address
        /// attribute. The text is returned as stored in the XML, callers strip a "0x" prefix, and a
        /// name that matches nothing gives an empty string.
        /// </summary>
        public static string GetRegisterAddress(CommandID CommandTag, string RegisterType, string FWVersion)
        {
            try
            {
                string strRegisterAddress = string.Empty;

                // A new document is parsed on every call, so each lookup re-reads a whole embedded
                // map; a getter such as GetReaderName parses a map twice, once for the address and
                // once for the size, before it talks to the device.
                XmlDocument doc = new XmlDocument();
                XmlNode node = null;
                XmlNodeList childNodes = null;
                XmlNode childNode = null;

                // Log registers have their own family of maps; every other group uses the
                // RegisterMemoryMap family chosen further below.
                if (CommandTag == CommandID.CMD_CSR_DATE_LOG_BUFFER)
                {

                    // String.Compare orders the two strings as text, not as version numbers: "6.4"
                    // sorts after "5.12" because '6' follows '5', while "10.0" sorts before it
                    // because '1' precedes '5'.
                    if (String.Compare(FWVersion, "5.12") < 0)//For FW version prior to 5.12 , the Log register map will be different
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMapBefore512);
                    }
                    else
                    {
                        // FWVersion only gates the pre-5.12 branch; the finer choice uses the full
                        // firmware number from Helper.GetFullFirmwareVersion, an integer compared
                        // with values such as 60401.
                        int fwNoDots = Helper.GetFullFirmwareVersion(string.Empty);
                        // Examples: 60450 loads LogRegisterMemoryMap60400, 60350 loads
                        // LogRegisterMemoryMap60300, and 60400 or 60250 fall through to the
                        // general LogRegisterMemoryMap.
                        if (fwNoDots >= 60401)
                            doc.LoadXml(Properties.Resources.LogRegisterMemoryMap60400);
                        else
                            if (fwNoDots >= 60300 && fwNoDots <= 60399)
                            {
                                doc.LoadXml(Properties.Resources.LogRegisterMemoryMap60300);
                            }
                            else
                                doc.LoadXml(Properties.Resources.LogRegisterMemoryMap);
                    }
                }
                else
                {
                    //Select XML Doc depends on Tx FW
                    int fwNoDots = Helper.GetFullFirmwareVersion(string.Empty);
                    // The branches are tested top to bottom, so their order matters. 60450 takes
                    // the 60400 map and 60350 the base RegisterMemoryMap. 60400 and 60210 both
                    // reach the 60207 map, since 60400 is neither at least 60401 nor in
                    // 60300–60399. 60205 has its own map, 60206 falls through to
                    // RegisterMemoryMapBeforeFw7, and 54560 takes the 54554 map.
                    if (fwNoDots >= 60401)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60400);
                    }
                    else if (fwNoDots >= 60300 && fwNoDots <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap);
                    }
                    else if (fwNoDots >= 60207)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60207);
                    }
                    else if (fwNoDots == 60205)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60205);
                    }
                    else if ((fwNoDots >= 54554) && (fwNoDots <= 54599))
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_54554);
                    }
                    else
                        doc.LoadXml(Properties.Resources.RegisterMemoryMapBeforeFw7);
                }

                // Only these seven tags select a group node; any other tag leaves node null, so
                // the HasChildNodes check below throws NullReferenceException, which is logged and
                // rethrown.
                switch (CommandTag)
                {
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                        break;
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                        break;
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                        break;
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                        break;
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                        node = doc.SelectSingleNode("MemoryMap/LogRegisters");
                        break;
                    case CommandID.CMD_MATH_PARAMETERS:
                        node = doc.SelectSingleNode("MemoryMap/MathParameters");
                        break;
                    case CommandID.CMD_GLUCOSE_PARAMETERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseParameters");
                        break;
                }

                // A group node with no children yields the empty string, the same result as a name
                // that matches nothing.
                if (node.HasChildNodes)
                {
                    childNodes = node.ChildNodes;

                    // The scan stops at the first match, so if a map lists the same RegisterType
                    // twice, the earlier entry wins.
                    for (int i = 0; i <= childNodes.Count - 1; i++)
                    {
                        childNode = node.ChildNodes[i];
                        string strRegistertype = string.Empty;

                        // Elements without a RegisterType attribute are passed over and the scan
                        // continues with the next child.
                        if (childNode.Attributes["RegisterType"] != null)
                        {
                            strRegistertype = Convert.ToString(childNode.Attributes["RegisterType"].Value);
                            // Both sides are upper-cased, so "psrsensorid" and "PSRSensorID"
                            // match; RegisterType must not be null, or ToUpper throws and the
                            // exception is rethrown.
                            if (strRegistertype.ToUpper() == RegisterType.ToUpper())
                            {
                                // A matching element must carry an Address attribute; without one
                                // the indexer yields null, the Value access throws, and the
                                // exception reaches the caller.
                                strRegisterAddress = Convert.ToString(childNode.Attributes["Address"].Value);
                                break;
                            }
                        }
                    }
                }
                return strRegisterAddress;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                // Lookup failures are not turned into a return value here: the exception is logged
                // and thrown again, and most getters below then catch it in their own handlers.
                throw e;
            }

        }


        /// <summary>
        /// Returns the Register address based on the Firmware version
        /// </summary>
        public static string GetRegisterAddress(CommandID CommandTag, string RegisterType, int fwFullVersion = 0)
        {
            // Same lookup as the string overload, but the firmware number is a parameter;
            // UnlockTransmitter calls this form with 0.
            try
            {
                string strRegisterAddress = string.Empty;

                XmlDocument doc = new XmlDocument();
                XmlNode node = null;
                XmlNodeList childNodes = null;
                XmlNode childNode = null;

                // Zero is the sentinel for "not given", so the number is then fetched with
                // Helper.GetFullFirmwareVersion and a caller cannot ask for the map of firmware 0
                // itself.
                if (fwFullVersion == 0)
                    fwFullVersion = Helper.GetFullFirmwareVersion("");

                if (CommandTag == CommandID.CMD_CSR_DATE_LOG_BUFFER)
                {
                    // The log-map choice differs from the string overload: there is no branch for
                    // 60401 and above, so 60450 gets LogRegisterMemoryMap here, and the pre-5.12
                    // map is chosen for any number up to and including 51200.
                    if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMap60300);
                    }
                    else if (fwFullVersion <= 51200)//For FW version prior to 5.12 , the Log register map will be different
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMapBefore512);
                    }
                    else
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMap);
                }
                else
                {
                    //Select XML Doc depends on Tx FW
                    if (fwFullVersion >= 60401)
                    {
                        // Same top-to-bottom ladder as in the string overload; for example 60400
                        // is not caught here or by the 60300–60399 range and reaches
                        // RegisterMemoryMap_60207.
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60400);
                    }
                    else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap);
                    }
                    else if (fwFullVersion >= 60207)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60207);
                    }
                    else if (fwFullVersion == 60205)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60205);
                    }
                    else if ((fwFullVersion >= 54554) && (fwFullVersion <= 54599))
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_54554);
                    }
                    else
                        doc.LoadXml(Properties.Resources.RegisterMemoryMapBeforeFw7);
                }

                // Group selection, the child scan and error handling repeat the string overload;
                // an unlisted tag again ends in a logged and rethrown NullReferenceException.
                switch (CommandTag)
                {
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                        break;
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                        break;
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                        break;
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                        break;
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                        node = doc.SelectSingleNode("MemoryMap/LogRegisters");
                        break;
                    case CommandID.CMD_MATH_PARAMETERS:
                        node = doc.SelectSingleNode("MemoryMap/MathParameters");
                        break;
                    case CommandID.CMD_GLUCOSE_PARAMETERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseParameters");
                        break;
                }

                if (node.HasChildNodes)
                {
                    childNodes = node.ChildNodes;

                    for (int i = 0; i <= childNodes.Count - 1; i++)
                    {
                        childNode = node.ChildNodes[i];
                        string strRegistertype = string.Empty;

                        if (childNode.Attributes["RegisterType"] != null)
                        {
                            strRegistertype = Convert.ToString(childNode.Attributes["RegisterType"].Value);
                            if (strRegistertype.ToUpper() == RegisterType.ToUpper())
                            {
                                strRegisterAddress = Convert.ToString(childNode.Attributes["Address"].Value);
                                break;
                            }
                        }
                    }
                }
                return strRegisterAddress;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                throw e;
            }
        }
        #endregion

        #region GetRegisterNoOfBytes
        /// <summary>
        /// Return No. of Bytes associated with given register address based on the Firmware version.
        /// </summary>
        public static int GetRegisterNoOfBytes(CommandID CommandTag, string RegisterType, string FWVersion)
        {
            // Returns the NoOfBytes attribute of the matching register instead of its address,
            // with 0 when no child matches; the map selection mirrors GetRegisterAddress except
            // for the log-register rule noted below.
            try
            {
                int RegisterNoOfBytes = 0;
                 
                XmlDocument doc = new XmlDocument();
                XmlNode node = null;
                XmlNodeList childNodes = null;
                XmlNode childNode = null;

                if (CommandTag == CommandID.CMD_CSR_DATE_LOG_BUFFER)
                {
                    if (String.Compare(FWVersion, "5.12") < 0)//For FW version prior to 5.12 , the Log register map will be different
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMapBefore512);
                    }
                    else
                    {
                        // This overload has no 60401-and-above branch for log registers, so with
                        // 60450 the size comes from LogRegisterMemoryMap while the string
                        // GetRegisterAddress takes the address from LogRegisterMemoryMap60400.
                        int fwNoDots = Helper.GetFullFirmwareVersion(string.Empty);
                        if (fwNoDots >= 60300 && fwNoDots <= 60399)
                        {
                            doc.LoadXml(Properties.Resources.LogRegisterMemoryMap60300);
                        }
                        else
                            doc.LoadXml(Properties.Resources.LogRegisterMemoryMap);
                    }
                }
                else
                {
                    //Select XML Doc depends on Tx FW
                    int fwNoDots = Helper.GetFullFirmwareVersion(string.Empty);

                    if (fwNoDots >= 60401)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60400);
                    }
                    else if (fwNoDots >= 60300 && fwNoDots <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap);
                    }
                    else if (fwNoDots >= 60207)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60207);
                    }
                    else if (fwNoDots == 60205)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60205);
                    }
                    else if ((fwNoDots >= 54554) && (fwNoDots <= 54599))
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_54554);
                    }
                    else
                        doc.LoadXml(Properties.Resources.RegisterMemoryMapBeforeFw7);
                }

                // This switch lists five groups; CMD_MATH_PARAMETERS and CMD_GLUCOSE_PARAMETERS
                // are not among them, so asking for their size leaves node null and ends in a
                // logged, rethrown exception.
                switch (CommandTag)
                {
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                        break;
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                        break;
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                        break;
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                        break;
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                        node = doc.SelectSingleNode("MemoryMap/LogRegisters");
                        break;
                }

                if (node.HasChildNodes)
                {
                    childNodes = node.ChildNodes;

                    for (int i = 0; i <= childNodes.Count - 1; i++)
                    {
                        childNode = node.ChildNodes[i];
                        string strRegistertype = string.Empty;

                        if (childNode.Attributes["RegisterType"] != null)
                        {
                            strRegistertype = Convert.ToString(childNode.Attributes["RegisterType"].Value);
                            if (strRegistertype.ToUpper() == RegisterType.ToUpper())
                            {
                                // Convert.ToInt16 parses the attribute as decimal text; a
                                // non-numeric value or one above 32767 throws and is rethrown. The
                                // size returned here decides the command kind in
                                // ReadFlashRegisterMemory and WriteFlashRegisterMemory.
                                RegisterNoOfBytes = Convert.ToInt16(childNode.Attributes["NoOfBytes"].Value);
                                break;
                            }
                        }
                    }
                }
                return RegisterNoOfBytes;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                throw e;
            }
        }

        /// <summary>
        /// Return No. of Bytes associated with given register address based on the Firmware version.
        /// </summary>
        public static int GetRegisterNoOfBytes(CommandID CommandTag, string RegisterType, int fwFullVersion = 0)
        {
            try
            {
                // Int form of the size lookup; 0 again means fetch the firmware number, and the
                // map ladders match GetRegisterAddress(int), including its log-map rules.
                int RegisterNoOfBytes = 0;

                XmlDocument doc = new XmlDocument();
                XmlNode node = null;
                XmlNodeList childNodes = null;
                XmlNode childNode = null;

                if (fwFullVersion == 0)
                    fwFullVersion = Helper.GetFullFirmwareVersion("");

                if (CommandTag == CommandID.CMD_CSR_DATE_LOG_BUFFER)
                {
                    if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMap60300);
                    }
                    else if (fwFullVersion <= 51200)//For FW version prior to 5.12 , the Log register map will be different
                    {
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMapBefore512);
                    }
                    else
                        doc.LoadXml(Properties.Resources.LogRegisterMemoryMap);
                }
                else
                {
                    //Select XML Doc depends on Tx FW
                    if (fwFullVersion >= 60401)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60400);
                    }
                    else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap);
                    }
                    else if (fwFullVersion >= 60207)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60207);
                    }
                    else if (fwFullVersion == 60205)
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_60205);
                    }
                    else if ((fwFullVersion >= 54554) && (fwFullVersion <= 54599))
                    {
                        doc.LoadXml(Properties.Resources.RegisterMemoryMap_54554);
                    }
                    else
                        doc.LoadXml(Properties.Resources.RegisterMemoryMapBeforeFw7);
                }

                // Same five groups as the string overload, so math and glucose parameter tags
                // throw here too.
                switch (CommandTag)
                {
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                        break;
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                        break;
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                        break;
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                        node = doc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                        break;
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                        node = doc.SelectSingleNode("MemoryMap/LogRegisters");
                        break;
                }

                if (node.HasChildNodes)
                {
                    childNodes = node.ChildNodes;

                    for (int i = 0; i <= childNodes.Count - 1; i++)
                    {
                        childNode = node.ChildNodes[i];
                        string strRegistertype = string.Empty;

                        if (childNode.Attributes["RegisterType"] != null)
                        {
                            strRegistertype = Convert.ToString(childNode.Attributes["RegisterType"].Value);
                            if (strRegistertype.ToUpper() == RegisterType.ToUpper())
                            {
                                RegisterNoOfBytes = Convert.ToInt16(childNode.Attributes["NoOfBytes"].Value);
                                break;
                            }
                        }
                    }
                }
                return RegisterNoOfBytes;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                throw e;
            }
        }
        #endregion

        #region Read Elements of Reader FLASH
        /// <summary>
        /// Read the Unique Reader Name.
        /// </summary>
        public static string GetReaderName()
        {
            // The "N/A" default survives a failed read and an exception; on success the text from
            // ProcessFlashRegisterResponse replaces it.
            string strReaderName = "N/A";
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                // Address and size come from two lookups of the same name; the "0x" prefix is
                // removed to give bare hex digits, the same form as the literal addresses such as
                // "000A" used elsewhere in this class.
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTransmitterName", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTransmitterName", string.Empty);

                // The register size decides which read command goes out: 1, 2 or 4 bytes use the
                // fixed-size reads, any other size the N-byte read.
                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    // ProcessFlashRegisterResponse turns the reply in Transmitter.Port.tcpMessage
                    // into text using the same size that was requested.
                    strReaderName = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                }
                // Trailing NUL and space characters are removed; SetReaderName pads names with
                // NULs up to the register size, so this strips that padding.
                return strReaderName.TrimEnd('\0', ' ');
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strReaderName;
            }
        }

        /// <summary>
        /// Get the Legacy Software Version
        /// </summary>
        public static string GetReaderSoftwareVersion()
        {
            string strReaderSWversion = string.Empty;
            string strReaderSWversionExtension = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;
                // Fixed address 000A rather than a map lookup, read as four bytes;
                // GetReaderSoftwareVersionWithoutExt and UnlockTransmitter read the same location.
                string strRegisterAddress = "000A";
                response = ReadFlashRegisterMemory(strRegisterAddress, 4);
                if (response == ResponseStatus.OK)
                {
                    strReaderSWversion = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, 4);
                    // The decimal text from ProcessFlashRegisterResponse is parsed back into a
                    // 32-bit number. BitConverter splits it into four bytes in the machine's byte
                    // order, and Helper.BytesToASCII renders those bytes as characters.
                    strReaderSWversion = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(strReaderSWversion)));
                    // The extension read has its own try, so a failure there still returns the
                    // base version rather than an empty string.
                    try
                    {
                        response = ResponseStatus.NO_DATA;
                        // A second fixed four-byte register at 00A2 holds the extension, decoded
                        // the same way and appended to the base text.
                        strRegisterAddress = "00A2";
                        response = ReadFlashRegisterMemory(strRegisterAddress, 4);
                        if (response == ResponseStatus.OK)
                        {
                            strReaderSWversionExtension = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, 4);
                            strReaderSWversionExtension = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(strReaderSWversionExtension)));
                            strReaderSWversion += strReaderSWversionExtension;
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("GetReaderSoftwareVersionExtension Exception: " + ex);
                        CommunicationCommonLibrary.Util.CommLibraryLogger.ErrorDump(ex);
                    }


                    // Surrounding whitespace is trimmed, then leading '0' characters are removed;
                    // a failed first read skips all of this and returns the empty string below.
                    return strReaderSWversion.Trim().TrimStart(new char[] { '0' });
                }
                return strReaderSWversion;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strReaderSWversion;
            }
        }

        /// <summary>
        /// Get the Legacy Software Version
        /// </summary>
        public static UInt32 GetReaderSoftwareVersionWithoutExt()
        {
            // Returns the same 000A register as a raw 32-bit number, without character conversion
            // or extension; 0 stands for a failed read or an exception.
            UInt32 readerSoftwareVersion = 0;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;
                string strRegisterAddress = "000A";
                response = ReadFlashRegisterMemory(strRegisterAddress, 4);
                if (response == ResponseStatus.OK)
                {
                    // ReadFourByteSerialFlashRegisterResponse parses the reply that the four-byte
                    // read left in Transmitter.Port.tcpMessage.
                    ReadFourByteSerialFlashRegisterResponse FourByteFlashRegisterResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    readerSoftwareVersion = FourByteFlashRegisterResponse.RegValue;

                }
                return readerSoftwareVersion;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return readerSoftwareVersion;
            }
        }

        /// <summary>
        /// Read Model Number
        /// </summary>
        public static string GetModelNumber()
        {
            // Empty string on failure; on success the model number is the text
            // ProcessFlashRegisterResponse gives for the register, with no trimming or character
            // conversion.
            string strModelNumber = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterModelNumber", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterModelNumber", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    strModelNumber = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                }
                return strModelNumber;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strModelNumber;
            }
        }

        /// <summary>
        /// Read Algorithm Parameter Format
        /// </summary>
        public static UInt16 GetAlgorithmParameterFormatVersion(UInt16 defaultVersion = 0)
        {
            // The caller's defaultVersion is returned when the read fails or anything throws;
            // GetMathematicalParamsFromCalibrationFile passes 0, so a failed read there looks like
            // format version 0 to its compatibility check.
            UInt16 algoParamsVersion = defaultVersion;
            try
            {
                ResponseStatus response;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRAlgorithmParameterFormatVersion", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRAlgorithmParameterFormatVersion", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    // Parsed as a two-byte reply, which requires the map to give this register a
                    // size of 2 so that the two-byte read command was the one sent.
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    algoParamsVersion = TwoByteFlashRegisterResponse.RegValue;
                }

                return algoParamsVersion;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return defaultVersion;
            }
        }

        /// <summary>
        /// Read Sensor Insertion Date
        /// </summary>
        public static string GetImplantDate(bool bConverttoLocal = false)
        {
            // The insertion register is read with the N-byte command whatever its size, since the
            // reply is parsed below as an N-byte response.
            ResponseStatus response = ResponseStatus.ERROR;
            string strImplantDate = string.Empty;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty);

                response = ReadNByteFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    // The first two bytes are the sensor-format date and the next two the time,
                    // each read as an unsigned 16-bit value in machine byte order; a register
                    // shorter than four bytes makes the second read throw, and the empty string is
                    // returned.
                    UInt16 lastCalibratedDate = BitConverter.ToUInt16(nbyteFlashRegisterResponse.RegValue, 0);
                    UInt16 lastCalibratedTime = BitConverter.ToUInt16(nbyteFlashRegisterResponse.RegValue, 2);

                    String strCalibrationDate = DateUtil.SensorDateToDisplayDate(lastCalibratedDate);
                    String strCalibrationTime = DateUtil.SensorTimeToDisplayTime(lastCalibratedTime);

                    // The stored date and time are passed to DateUtil as GMT and optionally
                    // converted to local time; GetImplantTime repeats this work and keeps the time
                    // part instead.
                    DateTime lastCalDateTime_Local = DateUtil.GMTToDisplayDateTime(strCalibrationDate, strCalibrationTime, bConverttoLocal);

                    // In a custom .NET format string '/' is replaced by the current culture's date
                    // separator, so the text has slashes only where that separator is '/'.
                    strImplantDate = lastCalDateTime_Local.ToString("MM/dd/yyyy");
                }
                return strImplantDate;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strImplantDate;
            }
        }

        /// <summary>
        /// Read Sensor Insertion Time
        /// </summary>
        public static string GetImplantTime(bool bConverttoLocal = false)
        {
            // Identical read and conversion to GetImplantDate; only the final formatting differs,
            // so showing both date and time costs two device reads.
            ResponseStatus response = ResponseStatus.ERROR;
            string strImplantTime = string.Empty;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty);

                response = ReadNByteFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt16 lastCalibratedDate = BitConverter.ToUInt16(nbyteFlashRegisterResponse.RegValue, 0);
                    UInt16 lastCalibratedTime = BitConverter.ToUInt16(nbyteFlashRegisterResponse.RegValue, 2);

                    String strCalibrationDate = DateUtil.SensorDateToDisplayDate(lastCalibratedDate);
                    String strCalibrationTime = DateUtil.SensorTimeToDisplayTime(lastCalibratedTime);

                    DateTime lastCalDateTime_Local = DateUtil.GMTToDisplayDateTime(strCalibrationDate, strCalibrationTime, bConverttoLocal);

                    // DateUtil.GetFormattedTime supplies the time text; the empty string stands
                    // for a failed read or an exception.
                    strImplantTime = DateUtil.GetFormattedTime(lastCalDateTime_Local);
                }
                return strImplantTime;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strImplantTime;
            }
        }


        /// <summary>
        /// Read serial Number of Reader.
        /// </summary>
        public static string GetSerialNumber()
        {
            // Read as a four-byte register and shown as its unsigned decimal value; for example a
            // register holding 0x000F4240 is returned as "1000000". The empty string means
            // failure.
            string strSerialNumber = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterSerialNumber", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterSerialNumber", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadFourByteSerialFlashRegisterResponse FourByteFlashRegisterResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    strSerialNumber = Convert.ToString(FourByteFlashRegisterResponse.RegValue);
                }
                return strSerialNumber.TrimEnd('\0', ' ');

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strSerialNumber;
            }
        }

        /// <summary>
        /// Read CommunicationProtocol version
        /// </summary>
        public static string GetCommunicationProtocolVersion()
        {
            // Decoded like the software version: the number is split into four bytes, the bytes
            // become characters, and trailing NULs and spaces are cut.
            string strCommProtocolVersion = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRCommunicationProtocolVersion", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRCommunicationProtocolVersion", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    strCommProtocolVersion = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                    strCommProtocolVersion = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(strCommProtocolVersion)));

                    return strCommProtocolVersion.TrimEnd('\0', ' ');
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strCommProtocolVersion;
            }
        }

        /// <summary>
        /// Read Memory Map version
        /// </summary>
        public static string GetMemoryMapVersion()
        {
            // Same decoding as GetCommunicationProtocolVersion, applied to the memory map version
            // register; empty on a failed read or exception.
            string strMemMapVersion = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRMemoryMapVersion", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRMemoryMapVersion", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    strMemMapVersion = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                    strMemMapVersion = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(strMemMapVersion)));

                    return strMemMapVersion.TrimEnd('\0', ' ');
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strMemMapVersion;
            }
        }

        /// <summary>
        /// Read Current Calibration Phase
        /// </summary>
        public static string GetCurrentCalibrationPhase()
        {
            // Returns the label from GetCurrentPhaseTranslation for the phase code text, or the
            // empty string if the read fails; an unknown code gives "N/A".
            ResponseStatus response;
            string strCalPhase = "";

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRCurrentCalibrationPhase", string.Empty).Replace("0x", "");
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRCurrentCalibrationPhase", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    string strCode = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                    strCalPhase = GetCurrentPhaseTranslation(strCode);

                }
                return strCalPhase;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strCalPhase;
            }
        }

        /// <summary>
        /// Maps phase code text to a label by exact string match, so "01" or " 1" gives "N/A";
        /// codes 0 through 6 are known.
        /// </summary>
        public static string GetCurrentPhaseTranslation(string phaseCode)
        {
            switch (phaseCode)
            {
                case "0":
                    return "Unknown";
                case "1":
                    return "Warm Up";
                case "2":
                    return "Initialization";
                case "3":
                    return "Daily Calibration";
                case "4":
                    return "Suspicious Fingerstick";
                case "5":
                    return "Dropout";
                case "6":
                    return "Debug/Test";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// Maps ready-for-calibration code text to a message; codes 0 through 9 and 255 are known,
        /// and any other text, including an empty string, returns "N/A".
        /// </summary>
        public static string GetReadyForCalibrationTranslation(string value)
        {
            switch (value)
            {
                case "0":
                    return ("Ready for Calibration");
                case "1":
                    return ("Not enough sensor data points to accept calibration");
                case "2":
                    return ("Glucose rate of change is too high to accept calibration");
                case "3":
                    return ("Too soon for calibration");
                case "4":
                    return ("Six hour dropout phase is in progress");
                case "5":
                    return ("Sensor EOL (Sensor Replacement required)");
                case "6":
                    return ("Not linked to a Sensor (Unable to accept a calibration)");
                case "7":
                    return ("Auto Link Mode Enabled");
                case "8":
                    return ("Waiting for post-calibration sensor measurements");
                case "9":
                    return ("LED disconnect detected");
                case "255":
                    return ("Not ready to Calibrate (reason unknown)");
                default:
                    return "N/A";
            }
        }



        /// <summary>
        /// Read Sensor Glucose Trend Value
        /// </summary>
        public static string GetSensorGlucoseTrendValue()
        {
            string strGlucoseTrendValue = string.Empty;
            try
            {
                ResponseStatus response;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorGlucoseTrendValue", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorGlucoseTrendValue", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // The raw 16-bit value becomes a signed 16-bit number and is divided by 10
                    // with integer division, so 157 becomes "15" and the fraction is dropped; a
                    // raw value above 32767 makes Convert.ToInt16 throw, and the method returns
                    // "N/A".
                    strGlucoseTrendValue = Convert.ToString(Convert.ToInt16(TwoByteFlashRegisterResponse.RegValue) / 10);
                }

                return strGlucoseTrendValue;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // Exceptions return "N/A" while a failed read returns the empty string, so callers
                // can tell the two apart.
                return "N/A";
            }
        }

        /// <summary>
        /// Read Sensor Glucose Trend Direction
        /// </summary>
        public static string GetSensorGlucoseTrendDirection()
        {
            string strGlucoseTrendDirection = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorGlucoseTrendDirection", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorGlucoseTrendDirection", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadSingleByteSerialFlashRegisterResponse SingleByteFlashRegisterResponse = new ReadSingleByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // CommonSensorGlucose turns the single raw byte into a direction label; as
                    // with the trend value, "N/A" means an exception and the empty string a failed
                    // read.
                    strGlucoseTrendDirection = CommonSensorGlucose.GetSensorTrendDirection(SingleByteFlashRegisterResponse.RegValue);
                }
                return strGlucoseTrendDirection;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return "N/A";
            }
        }

        /// <summary>
        /// Read Time Zone
        /// </summary>
        public static string GetTimeZone()
        {
            string strTimeZone = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffset", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffset", string.Empty);
                // Stays empty if the offset read fails, in which case nothing from the offset is
                // appended to the result.
                string strHour = string.Empty;

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // The offset register uses the sensor time encoding; its display text is cut
                    // to the first five characters, and text shorter than five throws, giving
                    // "N/A".
                    strHour = DateUtil.SensorTimeToDisplayTime(TwoByteFlashRegisterResponse.RegValue).Substring(0, 5);
                }

                // The offset sign lives in a separate register, looked up and read after the
                // offset itself.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffsetSign", string.Empty).Replace("0x", string.Empty);
                iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffsetSign", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadSingleByteSerialFlashRegisterResponse SingleByteFlashRegisterResponse = new ReadSingleByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                }
                return strTimeZone + strHour.Trim();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return "N/A";
            }
        }


        /// <summary>
        /// Read Battery Voltage
        /// </summary>
        public static string GetBatteryVoltage()
        {
            string strBatteryVoltage = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRBatteryVoltage", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRBatteryVoltage", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // The raw 16-bit reading is scaled by 0.006 into a double, so a raw 500 gives
                    // 3 and 700 about 4.2; Convert.ToString formats with the current culture,
                    // which decides the decimal separator.
                    strBatteryVoltage = Convert.ToString(Convert.ToUInt16(TwoByteFlashRegisterResponse.RegValue) * 0.006);
                }

                return strBatteryVoltage;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strBatteryVoltage;
            }
        }

        /// <summary>
        /// Read Battery Voltage Indicator
        /// </summary>
        public static byte GetBatteryIndicatorValue()
        {
            // 0 is returned for a failed read or an exception as well as for a real 0 reading, and
            // GetBatteryVoltageIndicator maps 0 to "0%".
            byte btBatteryVoltageIndicator = 0;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRBatteryVoltageIndicator", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRBatteryVoltageIndicator", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadSingleByteSerialFlashRegisterResponse SingleByteFlashRegisterResponse = new ReadSingleByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    btBatteryVoltageIndicator = SingleByteFlashRegisterResponse.RegValue;
                }
                return btBatteryVoltageIndicator;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return btBatteryVoltageIndicator;
            }
        }


        /// <summary>
        /// Read Battery Voltage Indicator
        /// </summary>
        public static string GetBatteryIndicator()
        {
            string strBatteryVoltageIndicator = string.Empty;
            try
            {
                // Reads the indicator byte from the device and maps it to a percentage label in
                // one step.
                strBatteryVoltageIndicator = GetBatteryVoltageIndicator(GetBatteryIndicatorValue());
                return strBatteryVoltageIndicator;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strBatteryVoltageIndicator;
            }
        }


        /// <summary>
        /// Read Battery Voltage Indicator
        /// </summary>
        public static string GetBatteryVoltageIndicator(byte btCode)
        {
            string strBatteryVoltageIndicator = string.Empty;
            // The steps are uneven: codes 0, 1 and 2 give 0%, 5% and 10%, codes 3 to 10 give 25%
            // to 95% in steps of 10, and 11 gives 100%; any code from 12 to 255 gives "N/A".
            switch (btCode)
            {
                case 0:
                    strBatteryVoltageIndicator = "0%";
                    break;
                case 1:
                    strBatteryVoltageIndicator = "5%";
                    break;
                case 2:
                    strBatteryVoltageIndicator = "10%";
                    break;
                case 3:
                    strBatteryVoltageIndicator = "25%";
                    break;
                case 4:
                    strBatteryVoltageIndicator = "35%";
                    break;
                case 5:
                    strBatteryVoltageIndicator = "45%";
                    break;
                case 6:
                    strBatteryVoltageIndicator = "55%";
                    break;
                case 7:
                    strBatteryVoltageIndicator = "65%";
                    break;
                case 8:
                    strBatteryVoltageIndicator = "75%";
                    break;
                case 9:
                    strBatteryVoltageIndicator = "85%";
                    break;
                case 10:
                    strBatteryVoltageIndicator = "95%";
                    break;
                case 11:
                    strBatteryVoltageIndicator = "100%";
                    break;
                default:
                    strBatteryVoltageIndicator = "N/A";
                    break;
            }
            return strBatteryVoltageIndicator;
        }

        /// <summary>
        /// Read Sensor Field Current
        /// </summary>
        public static string GetSignalStrength()
        {
            ResponseStatus response;
            string signalStrength = string.Empty;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorFieldCurrent", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRSensorFieldCurrent", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    // The field current is returned as the raw text from
                    // ProcessFlashRegisterResponse, with no scaling; empty means a failed read or
                    // an exception.
                    signalStrength = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);
                    
                }

                return signalStrength;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return signalStrength;
            }
        }

        /// <summary>
        /// Read Sensor ID
        /// </summary>
        public static string GetSensorID(bool withVersionNumber = true)
        {
            string strSensorId = string.Empty;
            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorID", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorID", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    strSensorId = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);

                    // The all-ones value 0xFFFFFFFF is shown as "N/A" instead of being split into
                    // version and ID.
                    if (Convert.ToUInt32(strSensorId) == 0xFFFFFFFF)
                    {
                        strSensorId = "N/A";
                    }
                    else
                    {
                        //Get Sensor Version Number (Upper 8-bits)
                        byte idNumber = Convert.ToByte((Convert.ToUInt32(strSensorId) & 0xFF000000) >> 24);
                        // Worked example: a register value of 0x0A003039 (167784505) gives version
                        // byte 0x0A, shown as "0A", and low 24 bits 0x003039, shown as 12345, so
                        // the result is "(0x0A) 12345", or "12345" when withVersionNumber is
                        // false.
                        string idNumberInHex = idNumber.ToString("X").PadLeft(2, '0');

                        //Get Sensor id (lower 24-bits)
                        if (withVersionNumber)
                            strSensorId = "(0x" + idNumberInHex + ") " + (Convert.ToUInt32(strSensorId) & 0x00FFFFFF).ToString();
                        else
                            strSensorId = ((Convert.ToUInt32(strSensorId) & 0x00FFFFFF)).ToString();
                    }
                }
                return strSensorId;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // If the text is not a number, Convert.ToUInt32 throws and the unconverted text
                // read from the device is what comes back.
                return strSensorId;
            }
        }

        /// <summary>
        /// Get Glucose Sampling Interval
        /// </summary>
        public static int GetGlucoseSamplingInterval()
        {
            ResponseStatus response;
            // -1 marks a failed read or exception; a 16-bit register widened to int can never hold
            // it, so it stays distinct from every real value.
            int intGlucoseSamplingInterval = -1;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRSensorGlucoseSamplingInterval", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRSensorGlucoseSamplingInterval", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    intGlucoseSamplingInterval = Convert.ToInt32(TwoByteFlashRegisterResponse.RegValue);
                }
                return intGlucoseSamplingInterval;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return intGlucoseSamplingInterval;
            }
        }


        /// <summary>
        /// Get BLE Disconnection Alarm Time
        /// </summary>
        public static int GetTimeForBLEDisconnectAlarm()
        {
            ResponseStatus response;
            // -1 again marks failure, distinct from any 16-bit register value.
            int intTimeForBLEDisconnectAlarm = -1;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeBLEDisconnectAlarm", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeBLEDisconnectAlarm", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    intTimeForBLEDisconnectAlarm = Convert.ToInt32(TwoByteFlashRegisterResponse.RegValue);
                }
                return intTimeForBLEDisconnectAlarm;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return intTimeForBLEDisconnectAlarm;
            }
        }

        /// <summary>
        /// Get Battery Low Alarm Alert Threshold
        /// </summary>
        public static int GetBatteryLowAlertThreshold()
        {
            ResponseStatus response;
            // -1 marks a failed read or exception, as in the other integer getters.
            int intBatteryLowAlertThreshold = -1;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRBatteryLowAlarm1Threshold", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRBatteryLowAlarm1Threshold", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    intBatteryLowAlertThreshold = Convert.ToInt32(TwoByteFlashRegisterResponse.RegValue);
                }
                return intBatteryLowAlertThreshold;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return intBatteryLowAlertThreshold;
            }
        }

        /// <summary>
        /// Read Glucose Units value
        /// </summary>
        public static string GetGlucoseUnits()
        {
            string stringGlucoseUnits;
            // There is no try/catch here: an exception rethrown by the register lookups, or thrown
            // while parsing the reply, reaches the caller. The lookup uses the pass-through
            // register group.
            string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PSRSensorGlucoseDisplayUnits", string.Empty).Replace("0x", string.Empty);
            int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PSRSensorGlucoseDisplayUnits", string.Empty);
            // "N/A" remains when the read does not return OK.
            stringGlucoseUnits = "N/A";
            ResponseStatus response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

            if (response == ResponseStatus.OK)
            {
                ReadSingleByteSerialFlashRegisterResponse SingleByteFlashRegisterResponse = new ReadSingleByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                // Helper.GetGlucoseUnits turns the raw byte into the unit label.
                stringGlucoseUnits = Helper.GetGlucoseUnits(SingleByteFlashRegisterResponse.RegValue);
            }

            return stringGlucoseUnits;
        }

        /// <summary>
        /// Read Most Recent Sensor Glucose Values
        /// </summary>
        public static int GetMostRecentSensorGlucoseValue()
        {
            ResponseStatus response;
            // 0 is also the failure value, both for a non-OK read and in the catch, so a real 0
            // reading cannot be told from a failure by the return value alone.
            int intMostRecentSensorGlucoseValue = 0;
            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRMostRecentSensorGlucoseValue", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRMostRecentSensorGlucoseValue", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse TwoByteFlashRegisterResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    intMostRecentSensorGlucoseValue = Convert.ToInt32(TwoByteFlashRegisterResponse.RegValue);
                }

                return intMostRecentSensorGlucoseValue;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return 0;
            }
        }


        /// <summary>
        /// Get Blided/Unblinded mode status
        /// </summary>
        public static string GetBlindedMode()
        {
            ResponseStatus response = ResponseStatus.NO_DATA;
            string strBlindedMode = string.Empty;
            string stringBlindedMode = string.Empty;
            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRBlindedMode", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRBlindedMode", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    strBlindedMode = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, iRegisterNoOfBytes);

                    // Only the exact text "0" counts as disabled; every other value, including
                    // non-numeric text, shows as "Enabled".
                    if (strBlindedMode == "0")
                    {
                        stringBlindedMode = "Disabled";
                    }
                    else
                    {
                        stringBlindedMode = "Enabled";
                    }

                }
                return stringBlindedMode;

            }
            catch (Exception)
            {
                // This catch does not log; the empty string is returned, as for a failed read.
                return stringBlindedMode;
            }
        }
        #endregion Read Elements of Reader FLASH

        #region LinkReaderToSensor
        /// <summary>
        /// Link Reader To Sensor
        /// </summary>
        public static ResponseStatus LinkReaderToSensor(string strSensorID)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // The sensor ID text is appended as a four-byte field; how the text becomes four
                // bytes is decided by the command's AddField for QuadByteField.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_LINK_READER_TO_SENSOR_USB);

                // Added senosr ID as command field
                readCountCommand.AddField(strSensorID, CommandFieldType.QuadByteField);

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());
                // Starts the shared timer whose TimedOut flag the wait loop below polls;
                // PingReader and GetReaderDateTime force the same flag to true before their own
                // exchanges.
                TransmitterTimer.StartTimer(CommandTimeout.CMD_ALL);

                // wait for the response or timeout.
                while (Transmitter.Port.BytesToRead <= 0 && !TransmitterTimer.TimedOut)
                {
                    // Application.DoEvents processes pending Windows Forms messages on each pass,
                    // so the window stays responsive during the wait and other UI handlers may run
                    // in the middle of this call.
                    System.Windows.Forms.Application.DoEvents();
                }

                // verify whether it has timed out.
                if (TransmitterTimer.TimedOut == true)
                {
                    // No byte arrived before the timer expired, so TIMEOUT is returned without
                    // calling ReadTCPMessage.
                    response = ResponseStatus.TIMEOUT;
                    return response;

                }

                // At least one byte is waiting, so the normal read collects the reply with its own
                // CMD_ALL timeout.
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion LinkReaderToSensor

        #region WriteCalibrationSettings
        /// <summary>
        /// Write Mathematical Parameters
        /// </summary>
        public static ResponseStatus SetCalibrationParameter(string strSensorID, byte[] MathParamsBytes)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // MPStart from the math parameter group is the start address for the whole block;
                // the byte array length decides the write command, so a block longer than four
                // bytes goes out as one N-byte write.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_MATH_PARAMETERS, "MPStart", string.Empty).Replace("0x", string.Empty);
                Debug.WriteLine("SetCalibrationParameter: address->" + strRegisterAddress);
                // The write result, including INVALID_RESPONSE from the echo check, is returned
                // unchanged.
                response = WriteFlashRegisterMemory(MathParamsBytes, strRegisterAddress, MathParamsBytes.Length);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        /// Write EEPROMO Parameter values to TX
        /// </summary>
        public static ResponseStatus SetEEPROMOParameters(UInt16[] EEPROMParams)
        {
            // This method does not check whether the port is open; WriteFlashRegisterMemory
            // detaches the DataReceived handler for its own exchange.
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;
            List<byte> listEEPROMBytes = new List<byte>();

            try
            {
                // Each 16-bit value becomes two bytes in machine byte order, so on little-endian
                // Windows 0x1234 is written as 34 12, and n values give 2n bytes.
                for (int i = 0; i < EEPROMParams.Length; i++)
                {
                    listEEPROMBytes.AddRange(BitConverter.GetBytes(EEPROMParams[i]));
                }
                // The block starts at PSREEPROMOBegin; one value gives 2 bytes and the two-byte
                // write with echo check, two values the four-byte write, and more the N-byte
                // write.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMOBegin", string.Empty).Replace("0x", string.Empty);
                response = WriteFlashRegisterMemory(listEEPROMBytes.ToArray(), strRegisterAddress, listEEPROMBytes.Count);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }

        /// <summary>
        /// Write EEPROM Parameter values to TX
        /// </summary>
        public static ResponseStatus SetEEPROMParameters(UInt16[] EEPROMParams)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;
            List<byte> listEEPROMBytes = new List<byte>();

            try
            {
                for (int i = 0; i < EEPROMParams.Length; i++)
                {
                    listEEPROMBytes.AddRange(BitConverter.GetBytes(EEPROMParams[i]));
                }
                // Same packing and command choice as SetEEPROMOParameters; only the start
                // register, PSREEPROMBegin, differs.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin", string.Empty).Replace("0x", string.Empty);
                response = WriteFlashRegisterMemory(listEEPROMBytes.ToArray(), strRegisterAddress, listEEPROMBytes.Count);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }
        #endregion

        #region SetReaderDateTime
        /// <summary>
        /// Sets the reader clock from a local DateTime: date and time are sent in UTC, followed by
        /// the local zone's UTC offset for that moment as a sensor-time value and a sign byte.
        /// </summary>
        public static ResponseStatus SetReaderDateTime(DateTime readerLocalDateTime)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // System.TimeZone.CurrentTimeZone gives the machine's offset at
                // readerLocalDateTime, so daylight saving for that date is included; for a zone at
                // UTC−5 the offset is −05:00.
                TimeSpan offset = System.TimeZone.CurrentTimeZone.GetUtcOffset(readerLocalDateTime);
                // Continuing the example, Math.Abs(−5) gives 5, so the offset is encoded as 5
                // hours, 0 minutes, 0 seconds, and the direction is sent separately.
                UInt16 SensorOffset = DateUtil.ToSensorTime(Math.Abs(offset.Hours), offset.Minutes, offset.Seconds);
                // 0xFF marks a negative hour offset and 0x00 any other, so −05:00 sends 0xFF while
                // +01:00 or 00:00 send 0x00.
                byte sign = Math.Sign(offset.Hours) == -1 ? (byte)0xFF : (byte)0x00;
                ICommand setDateTimeCommand = CommandFactory.GetCommand(CommandID.CMD_SET_CURRENT_READER_DATE_TIME_USB);

                // Date and time are both made from the UTC value; the date text goes through a
                // custom format in which '/' is the current culture's date separator.
                setDateTimeCommand.AddField(readerLocalDateTime.ToUniversalTime().ToString("MM/dd/yyyy"), CommandFieldType.DateField);
                setDateTimeCommand.AddField(DateUtil.GetFormattedTime(readerLocalDateTime.ToUniversalTime()), CommandFieldType.TimeField);

                setDateTimeCommand.AddField(SensorOffset, CommandFieldType.DoubleByteField);
                setDateTimeCommand.AddField(sign, CommandFieldType.SingleByteField);

                byte[] bCommand = setDateTimeCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region SetSensorInsertionDateTime
        /// <summary>
        /// Set SensorInsertion Date and Time  block in flash
        /// </summary>

        public static ResponseStatus SetSensorInsertionDateTime(DateTime localDateTime)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;

            try
            {
                // The offset and its sign are computed as in SetReaderDateTime, but they are
                // written to flash registers instead of being sent in a command.
                TimeSpan offset = System.TimeZone.CurrentTimeZone.GetUtcOffset(localDateTime);
                UInt16 SensorOffset = DateUtil.ToSensorTime(Math.Abs(offset.Hours), offset.Minutes, offset.Seconds);
                byte sensorOffsetSign = Math.Sign(offset.Hours) == -1 ? (byte)0xFF : (byte)0x00;

                // A 100 ms pause precedes each of the five register writes.
                System.Threading.Thread.Sleep(100);

                #region Write the Setsensor Insertion Flag
                // The writes run in a fixed order: insertion flag, date, time, zone offset, offset
                // sign. The first non-OK status is logged and returned, and the later registers
                // are left unwritten.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionFlag", string.Empty).Replace("0x", string.Empty);
                byte[] bFlag = new byte[1];
                // The flag is the single byte 0x55, so the write uses the one-byte command and its
                // echo must read back 0x55.
                bFlag[0] = (byte)0x55;
                response = WriteFlashRegisterMemory(bFlag, strRegisterAddress, 1);

                if (response != ResponseStatus.OK)
                {
                    CommLibraryLogger.ErrorDump("Error setting insertion flag: " + response);
                    return response;
                }
                #endregion Write the Setsensor Insertion Flag

                System.Threading.Thread.Sleep(100);
                #region Sensor Insertion Date time

                #region Sensor Insertion Date in flash

                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty).Replace("0x", string.Empty);
                // Date and time fields are built from the UTC value and serialised by DateField
                // and TimeField; each is written with a length of 2, which picks the two-byte
                // write and compares its echo with the bytes from GetBytes().
                DateField dateField = new DateField(localDateTime.ToUniversalTime().ToString("MM/dd/yyyy"), CommandFieldType.DateField);
                TimeField timeField = new TimeField(DateUtil.GetFormattedTime(localDateTime.ToUniversalTime()), CommandFieldType.TimeField);
                response = WriteFlashRegisterMemory(dateField.GetBytes(), strRegisterAddress, 2);

                if (response != ResponseStatus.OK)
                {
                    CommLibraryLogger.ErrorDump("Error setting insertion Date: " + response);
                    return response;
                }
                #endregion Sensor Insertion Date in flash

                System.Threading.Thread.Sleep(100);
                #region Write Sensor Insertion Time block in flash
                // The time is stored two bytes after the date, matching GetImplantDate's layout. A
                // date address of "0A10" gives 0x0A12, which X4 formats back as "0A12", padded to
                // at least four hex digits.
                UInt32 strSensorInsertionTime_Address = Convert.ToUInt32(strRegisterAddress, 16) + 0x02; //Inrementing address by two.
                strRegisterAddress = strSensorInsertionTime_Address.ToString("X4");
                response = WriteFlashRegisterMemory(timeField.GetBytes(), strRegisterAddress, 2);

                if (response != ResponseStatus.OK)
                {
                    CommLibraryLogger.ErrorDump("Error setting insertion Time: " + response);
                    return response;
                }
                #endregion write Sensor Insertion time block in flash

                #endregion

                System.Threading.Thread.Sleep(100);
                #region Write Sensor Insertion Time zone offset

                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffset", string.Empty).Replace("0x", string.Empty);
                // The encoded offset is written as two bytes in machine byte order and checked by
                // the two-byte echo comparison.
                response = WriteFlashRegisterMemory(BitConverter.GetBytes(SensorOffset), strRegisterAddress, 2);

                if (response != ResponseStatus.OK)
                {
                    CommLibraryLogger.ErrorDump("Error setting insertion TimeZoneOffset: " + response);
                    return response;
                }
                #endregion Writing Sensor Insertion Date time ends

                System.Threading.Thread.Sleep(100);
                #region Write Sensor Time Zone Offset Sign

                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTimeZoneOffsetSign", string.Empty).Replace("0x", string.Empty);
                byte[] bsensorOffsetSign = new byte[1];
                bsensorOffsetSign[0] = sensorOffsetSign;
                // The one-byte sign, 0xFF or 0x00, is the last write; its status is the method's
                // result when every step succeeds.
                response = WriteFlashRegisterMemory(bsensorOffsetSign, strRegisterAddress, 1);

                if (response != ResponseStatus.OK)
                {
                    CommLibraryLogger.ErrorDump("Error setting TimeZoneOffsetSign: " + response);
                    return response;
                }
                #endregion Write Sensor Time Zone Offset Sign

                return response;
            }
            catch (Exception e)
            {
                CommLibraryLogger.ErrorDump(e);
                CommLibraryLogger.ErrorDump("Exception in SetSensorInsertionDateTime: " + e);
                return ResponseStatus.ERROR;
            }
        }


        /// <summary>
        /// Check SensorInsertion Date and Time is set or not
        /// </summary>

        public static bool IsSensorInsertionDateTimeSet()
        {
            ResponseStatus response = ResponseStatus.ERROR;
            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty).Replace("0x", string.Empty);

                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRSensorInsertionDate", string.Empty);

                response = ReadNByteFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    // All four bytes, date and time together, are read as one 32-bit value; only
                    // all-zero counts as not set, so a zero date with a non-zero time still
                    // returns true.
                    UInt32 sensorInsertionDateTime = BitConverter.ToUInt32(nbyteFlashRegisterResponse.RegValue, 0);

                    Debug.WriteLine("IsSensorInsertionDateTimeSet: sensorInsertionDateTime:" + sensorInsertionDateTime);

                    if (sensorInsertionDateTime == 0)
                        return false;
                    else
                        return true;

                }

                // A non-OK read returns false, the same answer as an unset value.
                return false;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return false;

            }
        }


        #endregion


        #region SetReaderName
        /// <summary>
        /// Set Transmitter Name
        /// </summary>
        public static ResponseStatus SetReaderName(string rdrName)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTransmitterName", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRTransmitterName", string.Empty);

                // The name is padded with NULs up to the register size; PadRight only lengthens,
                // so a name already at or beyond that size is passed through unpadded.
                byte[] readerName = Helper.ASCIIToBytes(rdrName.PadRight(iRegisterNoOfBytes, '\0'));

                // First the whole padded name is written at the map address, with the command
                // chosen by the register size.
                response = WriteFlashRegisterMemory(readerName, strRegisterAddress, iRegisterNoOfBytes, CommandTimeout.CMD_ALL);

                byte[] readerName1 = new byte[4];
                byte[] readerName2 = new byte[4];
                // The padded bytes are then split into bytes 0–3 and bytes 4–7; Array.Copy throws
                // if there are fewer than eight, and the method returns ERROR.
                Array.Copy(readerName, 0, readerName1, 0, 4);
                Array.Copy(readerName, 4, readerName2, 0, 4);

                // The two halves are written separately, the first four bytes again at the map
                // address and the second four at the fixed address 08AB; each assignment replaces
                // the previous status, so the caller gets the 08AB write's status.
                response = WriteFlashRegisterMemory(readerName1, strRegisterAddress, 4, CommandTimeout.CMD_ALL);

                response = WriteFlashRegisterMemory(readerName2, "08AB", 4, CommandTimeout.CMD_ALL);
                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }

        #endregion SetReaderName

        #region Set Serial No.
        /// <summary>
        /// Set Serial Number of Reader.
        /// </summary>
        public static ResponseStatus SetSerialNumber(string SerialNumber)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterSerialNumber", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterSerialNumber", string.Empty);

                // The serial write is wrapped in production mode: it is enabled with 0x5555, the
                // serial is written, production mode is cleared, and the reader is reset, which
                // includes ResetReader's five-second wait.
                response = SetProductionModeEnabled(true);
                // Helper.ToByteArray converts the serial text into iRegisterNoOfBytes bytes for
                // the write.
                response = WriteFlashRegisterMemory(Helper.ToByteArray(SerialNumber, iRegisterNoOfBytes), strRegisterAddress, iRegisterNoOfBytes, CommandTimeout.CMD_ALL);
                response = SetProductionModeEnabled(false);
                // Each step's status replaces the previous one, so the caller sees only the status
                // of the reset.
                response = ResetReader();
                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }
        #endregion Set Serial No.

        #region Set Production Mode.
        /// <summary>
        /// Set Production Mode.
        /// </summary>
        public static ResponseStatus SetProductionModeEnabled(bool bEnabled)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;
            UInt16 modeSet = 0x0000;

            try
            {
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRProductionModeEnabled", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRProductionModeEnabled", string.Empty);

                if (bEnabled == true)
                {
                    // 0x5555 enables and 0x0000 disables; BitConverter yields two bytes, so the
                    // write uses the two-byte command when the map gives this register a size of
                    // 2, and its echo is compared with these bytes.
                    modeSet = 0x5555;
                }
                response = WriteFlashRegisterMemory(BitConverter.GetBytes(modeSet), strRegisterAddress, iRegisterNoOfBytes, CommandTimeout.CMD_ALL);
                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }
        #endregion Set Production Mode.

        #region SetAutoPairMode
        /// <summary>
        /// Set Auto Pair Mode
        /// </summary>
        public static ResponseStatus SetAutoPairMode(bool bEnabled)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            byte[] bValue = new byte[1];
            try
            {
                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRAutoLinkMode", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRAutoLinkMode", string.Empty);

                if (bEnabled == true)
                {
                    // One byte, 0x55 for on and 0x00 for off, written with the register's map
                    // size; a size of 1 selects the one-byte write and its echo check.
                    bValue[0] = 0x55;
                }
                else
                {
                    bValue[0] = 0x00;
                }

                response = WriteFlashRegisterMemory(bValue, strRegisterAddress, iRegisterNoOfBytes, CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }
        #endregion SetAutoPairMode

        #region Flash Memory operations
        /// <summary>
        /// Read Flash Memory depends on the Token
        /// </summary>
        public static ResponseStatus ReadFlashRegisterMemory(string regAddress, int noOfBytes, CommandTimeout timeout = CommandTimeout.CMD_ALL)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                CommandID commID;

                // Fixed-size reads exist only for 1, 2 and 4 bytes; any other size, such as 3, 8,
                // or 0 from an unmatched size lookup, uses the N-byte read, which also carries the
                // length.
                switch (noOfBytes)
                {
                    case 1:
                        commID = CommandID.CMD_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    case 2:
                        commID = CommandID.CMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    case 4:
                        commID = CommandID.CMD_READ_FOURBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    default:
                        commID = CommandID.CMD_READ_NBYTE_SERIAL_FLASH_REGISTER;
                        break;
                }
                
                ICommand readCountCommand = CommandFactory.GetCommand(commID);

                // Add 3-byte address as command field
                readCountCommand.AddField(regAddress, CommandFieldType.ThreeByteAddressField);

                // Only the N-byte read takes a length field; each fixed-size read implies its
                // length through the command itself.
                if (commID == CommandID.CMD_READ_NBYTE_SERIAL_FLASH_REGISTER)
                {
                    // Add data bytes to be read.
                    readCountCommand.AddField(noOfBytes, CommandFieldType.DoubleByteField);
                }

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());
                // On OK the reply stays in Transmitter.Port.tcpMessage, and the callers in this
                // class parse it from there right after this returns.
                response = Transmitter.ReadTCPMessage(timeout);
                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        /// Read N bytes Serial Flash Memory
        /// </summary>
        public static ResponseStatus ReadNByteFlashRegisterMemory(string regAddress, int noOfBytes)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                // To avoid recursion, Unsubscribe the event handler for
                // SerialDataReceived
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);                                

                // The N-byte command is used for every size, including 1, 2 and 4, and the timeout
                // is always CMD_ALL; GetImplantDate and IsSensorInsertionDateTimeSet parse the
                // reply as an N-byte response.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_READ_NBYTE_SERIAL_FLASH_REGISTER);

                // Add 3-byte address as command field
                readCountCommand.AddField(regAddress, CommandFieldType.ThreeByteAddressField);

                // Add length of data to be read as command field
                readCountCommand.AddField(noOfBytes, CommandFieldType.DoubleByteField);

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                // call the transmitter and read the message
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        /// Write Flash Memory based on the data type, no. of bytes, register value and the address
        /// </summary>
        public static ResponseStatus WriteFlashRegisterMemory(byte[] regValue, string regAddress, int noOfBytes, CommandTimeout timeout = CommandTimeout.CMD_ALL)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                // To avoid recursion, Unsubscribe the event handler for
                // SerialDataReceived
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                CommandID commID;

                // The write command is chosen by noOfBytes, not by regValue.Length, while the echo
                // check below compares the whole regValue array.
                switch (noOfBytes)
                {
                    case 1:
                        commID = CommandID.CMD_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    case 2:
                        commID = CommandID.CMD_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    case 4:
                        commID = CommandID.CMD_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER;
                        break;
                    default:
                        commID = CommandID.CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER;
                        break;
                }

                ICommand readCountCommand = CommandFactory.GetCommand(commID);

                // Add 3-byte address as command field
                readCountCommand.AddField(regAddress, CommandFieldType.ThreeByteAddressField);

                if (commID == CommandID.CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER)
                {
                    // Add length of data to be written as command field
                    readCountCommand.AddField(noOfBytes, CommandFieldType.DoubleByteField);
                }

                #region Add value to write
                // Add value of register to be written for register length specified
                readCountCommand.AddField(regValue);
                #endregion

                byte[] bCommand = readCountCommand.GetCommandBytes();
                // The full command is written to the debug output as colon-separated bytes before
                // it is sent.
                Debug.WriteLine("\t\t" + Helper.FormatBytesToString(bCommand, ':'));
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());
                response = Transmitter.ReadTCPMessage(timeout);
                byte[] byteResponse = null;
                // Fixed-size writes reply with the register's value; it is parsed with the
                // read-response classes and turned back into bytes so it can be compared with what
                // was sent.
                if (response == ResponseStatus.OK)
                {
                    //Compare the sent value with response value
                    //Again read depends on response
                    switch (noOfBytes)
                    {
                        case 1:
                            ReadSingleByteSerialFlashRegisterResponse oneByteResponse = new ReadSingleByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                            byteResponse = new byte[1];
                            byteResponse[0] = oneByteResponse.RegValue;
                            break;
                        case 2:
                            ReadTwoByteSerialFlashRegisterResponse twoByteResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                            // BitConverter gives two bytes in machine byte order; for example
                            // writing 55 55 for production mode reads back 0x5555, which becomes
                            // 55 55 again and matches.
                            byteResponse = BitConverter.GetBytes(twoByteResponse.RegValue);
                            break;
                        case 4:
                            ReadFourByteSerialFlashRegisterResponse fourByteResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                            byteResponse = BitConverter.GetBytes(fourByteResponse.RegValue);
                            break;
                        default:
                            // N-byte writes compare regValue with itself, so an OK status from the
                            // device is returned as it is.
                            byteResponse = regValue;
                            break;
                    }

                }

                // A mismatch between the sent and echoed bytes turns an OK status into
                // INVALID_RESPONSE.
                if (Helper.ByteArraysEqual(regValue, byteResponse))
                {
                    return response;
                }
                else
                {
                    return ResponseStatus.INVALID_RESPONSE;
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        /// Write N bytes Serial flash memory
        /// </summary>
        public static ResponseStatus WriteNByteFlashRegisterMemory(byte[] regValue, string regAddress, int noOfBytes)
        {
            try
            {
                // To avoid recursion, Unsubscribe the event handler for
                // SerialDataReceived
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                ResponseStatus rStatus;
                // Always sends the N-byte write with an explicit length and the CMD_ALL timeout;
                // no reply value is parsed, so an OK status is returned as it is.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER);

                // Add 3-byte address as command field
                readCountCommand.AddField(regAddress, CommandFieldType.ThreeByteAddressField);

                // Add length of data to be written as command field
                readCountCommand.AddField(noOfBytes, CommandFieldType.DoubleByteField);

                #region Add value to write
                // Add value of register to be written for register length specified
                readCountCommand.AddField(regValue);
                #endregion

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                rStatus = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);
                byte[] byteResponse = null;
                if (rStatus == ResponseStatus.OK)
                {
                    byteResponse = regValue;
                }
                if (Helper.ByteArraysEqual(regValue, byteResponse))
                {
                    return rStatus;
                }
                else
                {
                    return ResponseStatus.INVALID_RESPONSE;
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }

        }
        #endregion


        #region GetSensorIdFromCalibrationFile
        //Read sensor ID for the given calibration file
        public static string GetSensorIdFromCalibrationFile(string[] LinesInFile, out string aVersionNumber, out string aSerialNumber)
        {
            string[] strParams;
            Byte versionnumber = 0;
            byte[] serialbytes = null;
            UInt16 SnH = 0;
            UInt16 SnL = 0;
            UInt32 Snlow = 0;

            // The out values start as "N/A" and are overwritten only once the formatting below is
            // reached; an exception while parsing fields leaves both at "N/A" and returns "N/A".
            UInt32 SensorID = 0xFFFFFFFF;
            aVersionNumber = "N/A";
            aSerialNumber = "N/A";

            try
            {
                serialbytes = new byte[3];

                //Read the file content backward to get the last occurrence of EEPROMVALUES,
                //Because there maybe more than one occurrence of this keyword in the same file.
                for (int i = LinesInFile.Length - 1; i > 0; i--)
                {
                    // The backward loop stops at index 1, so an EEPROMVALUES line at index 0 is
                    // never examined; field 0 must equal the marker exactly.
                    strParams = LinesInFile[i].Split(new char[] { ',' });
                    if (strParams[0] == EEPROM_STRING)
                    {
                        //EEPROM Values starts from array index 3
                        //Sensor ID starts from EEPROM B[0] and ends with B[3]
                        //EEPROM B[3] = value[4] 8-15 bits
                        //EEPROM B[2] = value[4] 0-7 bits
                        //EEPROM B[1] = value[5] 8-15 bits
                        //EEPROM B[0] = value[5] 0-7 bits


                        SnL = Convert.ToUInt16(strParams[3]);
                        // Field 3 gives the low word, field 4 the high word, and field 6 the word
                        // whose high byte is the version; non-numeric text or a value above 65535
                        // makes Convert.ToUInt16 throw.
                        SnH = Convert.ToUInt16(strParams[4]);
                        Snlow = Convert.ToUInt16(strParams[6]);

                        versionnumber = Convert.ToByte((Snlow & 0xff00) >> 8);
                        // Worked example: fields 3, 4 and 6 holding 12345 (0x3039), 10 (0x000A)
                        // and 512 (0x0200) give version 2 and serial bytes 0A, 30 and 39.
                        serialbytes[0] = Convert.ToByte(SnH & 255); //LSB

                        serialbytes[1] = Convert.ToByte(SnL >> 8); //MSB                        
                        serialbytes[2] = Convert.ToByte(SnL & 255); //LSB
                        break;
                    }
                }

                //Get Sensor Version Number (Upper 8-bits)
                aVersionNumber = string.Format("{0:D2}", versionnumber);

                //Get Sensor Id
                aSerialNumber = Convert.ToString((serialbytes[0] << 16) + (serialbytes[1] << 8) + serialbytes[2]);

                // Continuing the example, the serial 0x0A3039 is 667705 and the ID 0x020A3039 is
                // 34222137; with no matching line all parts stay 0, giving "00", "0" and "0".
                SensorID = ((((uint)versionnumber) << 24) + (((uint)serialbytes[0]) << 16) + (((uint)serialbytes[1]) << 8) + serialbytes[2]);
                return Convert.ToString(SensorID);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return "N/A";
            }
        }
        #endregion

        //Convert the content of EEPROM into bytes
        public static byte[] GetFieldBytesBasedOnDataType(string datavalue, string datatype, int index)
        {
            // Converts one calibration-file value to bytes according to its type name, in machine
            // byte order. The names "float", "uint32_t", "uint16_t" and "uint8_t" must match
            // exactly, so any other spelling or case gives null.
            UInt16 uint16 = 0;
            UInt32 uint32 = 0;
            float float32 = 0;
            byte uint8 = 0;

            //float
            string[] FloatTypes = { "float" };

            //uint32
            string[] UInt32Types = { "uint32_t" };

            //uint16
            string[] UInt16Types = { "uint16_t" };

            //uint8
            string[] UInt8Types = { "uint8_t" };


            // Floats are first parsed as decimal text with en-US rules, so "1.5" works whatever
            // the machine's culture.
            if (FloatTypes.Contains(datatype))
            {
                if (float.TryParse(datavalue, NumberStyles.Float, CultureInfo.CreateSpecificCulture("en-US"), out float32))
                {
                    Debug.WriteLine("case 2:" + float32);
                    return BitConverter.GetBytes(float32);
                }

                // Hex text is the second form; TryParse with NumberStyles.Float rejects a 0x
                // prefix, so such values reach this branch.
                if (datavalue.ToUpper().StartsWith("0X"))
                {
                    byte[] floatBytes = Helper.StringToByteArray(datavalue);
                    if (BitConverter.IsLittleEndian)
                    {
                        // Hex digits are read most significant byte first, so on a little-endian
                        // machine the bytes are reversed before BitConverter reads them; if
                        // Helper.StringToByteArray yields 3F 80 00 00, the value is 1.0.
                        floatBytes = floatBytes.Reverse().ToArray();
                    }
                    float hexValue = BitConverter.ToSingle(floatBytes, 0);
                    Debug.WriteLine("case 3:" + datavalue + " -> " + hexValue);
                    // The float is converted back to bytes in machine byte order, the same layout
                    // as the decimal branch produces.
                    return BitConverter.GetBytes(hexValue);
                }

                Debug.WriteLine("*Failure -> " + datavalue);
                CommLibraryLogger.ErrorDump("Parameter read error at index " + index + ": " + datavalue);
                // A float that is neither decimal nor hex is logged with its field index and
                // throws, while the integer types below return null instead; the caller treats
                // both as a read error.
                throw new Exception("Parameter Read Error");
            }
            else
            if (UInt32Types.Contains(datatype))
            {
                // Integer types parse with the current culture and reject negative or out-of-range
                // text, which falls through to the null return.
                if (UInt32.TryParse(datavalue, out uint32))
                {

                    return BitConverter.GetBytes(uint32);
                }
            }
            else
                if (UInt16Types.Contains(datatype))
                {

                    if (UInt16.TryParse(datavalue, out uint16))
                    {
                        return BitConverter.GetBytes(uint16);
                    }
                }
                else
                    if (UInt8Types.Contains(datatype))
                    {

                        if (Byte.TryParse(datavalue, out uint8))
                        {
                            return new byte[] { uint8 };
                        }
                    }

            // Reached for an unknown type name or an integer that failed to parse.
            return null;
        }

        #region GetMathematicalParamsFromCalibrationFile
        /// <summary>
        /// Read mathematical parameters from the given lines
        /// </summary>
        public static bool GetMathematicalParamsFromCalibrationFile(string[] LinesInFile, bool CheckCRC, out byte[] MathParams, out string errorMessage)
        {
            string[] strParams = null;
            string[] strdatatypes = null;

            List<byte> tempList = new List<byte>();

            MathParams = null;
            errorMessage = string.Empty;

            try
            {
                int i = 0;
                // Lines are scanned from the top and only the first ATCCAL line is handled; the
                // method returns from inside the loop once it has done so.
                while (i < LinesInFile.Length)
                {
                    strParams = LinesInFile[i].Split(new char[] { ',' });
                    if (strParams.Length == 0)
                    {
                        i++;
                        continue;
                    }

                    if (strParams[0] == ATCCAL_STRING)
                    {
                        //Get data type line
                        strdatatypes = LinesInFile[i + 1].Split(new char[] { ',' });

                        // The data-type row is the line right after ATCCAL, and its fields line up
                        // by index with the value fields; an ATCCAL line at the end of the file
                        // makes LinesInFile[i + 1] throw, giving false with that exception's
                        // message.
                        if (strdatatypes.Length == 0)
                        {
                            Debug.WriteLine("Data Type Line Error");
                            throw new Exception("Data Type Line Error");
                        }

                        // Field 3 holds the file's parameter format version, parsed as a byte.
                        byte fileVersion = Convert.ToByte( strParams[3]);
                        // Both device reads happen during parsing, so this method needs a
                        // connected reader; the software version text goes to the debug output
                        // with the other two versions.
                        string fwVersionNoDots = GetReaderSoftwareVersion();
                        ushort algoFmtVersion = GetAlgorithmParameterFormatVersion(0);
                        Debug.WriteLine("File Version:" + fileVersion + "|TX FW version:" + fwVersionNoDots + "|Algo format version:" + algoFmtVersion);

                        // checking compatibility between new file and DUT
                        bool compatibe = true;
                        // A file version of 4 or more must equal the device's format version,
                        // which must itself be at least 4. Versions 2 and 3 need the device to
                        // report 0, and versions 0 and 1 always fail. For example file 5 with
                        // device 5 passes, file 3 with device 0 passes, and file 3 with device 4
                        // fails.
                        if (fileVersion >= 4)
                        {
                            if (algoFmtVersion >= 4)
                            {
                                if (fileVersion == algoFmtVersion)
                                    Debug.WriteLine("Compatibility check pass 0");
                                else
                                {
                                    Debug.WriteLine("Compatibility check failed 0");
                                    compatibe = false;
                                }
                            }
                            else
                            {
                                Debug.WriteLine("Compatibility check failed 1");
                                compatibe = false;
                            }

                        }
                        else if (fileVersion >= 2)
                        {
                            if (algoFmtVersion == 0)
                                Debug.WriteLine("Compatibility check pass 2");
                            else
                            {
                                Debug.WriteLine("Compatibility check failed 2");
                                compatibe = false;
                            }
                        }
                        else
                        {
                            Debug.WriteLine("Compatibility check failed 3");
                            compatibe = false;
                        }

                        if (compatibe == false)
                        {
                            // An incompatible file ends in the catch below, which copies this
                            // message into errorMessage and returns false.
                            throw new Exception("Incompatible Sensor File");
                        }

                        // Field 5 gives the number of parameters that follow the header fields.
                        ushort CalLength = Convert.ToUInt16(strParams[5]);
                        Debug.WriteLine("Length check: " + CalLength);
                        // The loop covers fields 3 through 5 + CalLength inclusive, so the three
                        // header fields are converted too; with CalLength 10, fields 3 to 15,
                        // thirteen values, are packed in order.
                        for (int index = 3; index <= (5 + CalLength); index++)
                        {
                            Debug.Write(index + " ");
                            string val = strParams[index];
                            string type = strdatatypes[index];
                            Debug.WriteLine(val + " : " + type);

                            // A null from the converter stops parsing; the reported position is
                            // index + 1, the 1-based field number.
                            byte[] temp = GetFieldBytesBasedOnDataType(val, type, index);
                            if (temp != null)
                            {
                                tempList.AddRange(temp);
                            }
                            else
                            {
                                throw new Exception("Parameter Read Error at " + (index + 1));
                            }
                        }

                        //CRC CAlCULATION & VALIDATION
                        if (CheckCRC == true)
                        {
                            Debug.WriteLine("Checking CRC...");
                            // The CRC covers every byte packed so far, header fields included, and
                            // is compared with the field right after the last parameter.
                            ushort calCRC = TransmitterHelper.GetCRC(tempList.ToArray(), tempList.ToArray().Length);

                            Debug.WriteLine("Cal CRC: " + calCRC);
                            // With CalLength 10 this is field 16.
                            ushort fileCRC = Convert.ToUInt16(strParams[6 + CalLength]);
                            Debug.WriteLine("CRC in file: " + fileCRC);

                            //CRC Check
                            if (calCRC == Convert.ToUInt16(fileCRC))
                            {
                                Debug.WriteLine("CRC -> correct");
                            }
                            else
                            {
                                Debug.WriteLine("CRC -> incorrect");
                                CommLibraryLogger.ErrorDump("Sensor File Parameter CRC error: calculated CRC->" + calCRC + " actual CRC->" + fileCRC);
                                throw new Exception("ATCCAL CRC Error");
                            }                           
                        }

                        // The CRC field is appended after the parameters whether or not CheckCRC
                        // was set, converted with the type named in the data-type row, so
                        // MathParams always ends with it.
                        int CRCindex = 6 + CalLength;
                        string val2 = strParams[CRCindex];
                        string type2 = strdatatypes[CRCindex];
                        byte[] temp2 = GetFieldBytesBasedOnDataType(val2, type2, CRCindex);
                        if (temp2 != null)
                        {
                            tempList.AddRange(temp2);
                        }
                        else
                        {
                            throw new Exception("Parameter Read Error at " + (CRCindex + 1));
                        }

                        // Final layout: header fields, parameters, then the CRC, each in the byte
                        // size of its declared type.
                        MathParams = tempList.ToArray();

                        Debug.WriteLine("Length:" + MathParams.Length);
                        for (int p = 0; p < MathParams.Length; p++)
                        {
                            Debug.Write(MathParams[p] + " ");
                        }

                        return true;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex.Message);
                errorMessage = ex.Message;
                return false;
            }

            // false when the file has no ATCCAL line; MathParams stays null and errorMessage
            // empty.
            return false;
        }


        /// <summary>
        /// Read EEPROM parameters from the given lines
        /// </summary>
        public static bool GetEEPROMOParamsFromCalibrationFile(string[] LinesInFile, out UInt16[] EEPROMParams, out string errorMessage)
        {
            string[] strParams = null;
            List<UInt16> StrList = new List<UInt16>();
            EEPROMParams = null;
            UInt16 temp = 0;
            UInt32 crcValue = 0;
            UInt32 calccrc = 0;

            List<Byte> tempList = new List<Byte>();

            errorMessage = string.Empty;

            try
            {
                int i = 0;
                while (i < LinesInFile.Length)
                {
                    

                    string lineStr = LinesInFile[i];

                    strParams = lineStr.Split(new char[] { ',' });
                    if (strParams.Length == 0)
                    {
                        i++;
                        continue;
                    }


                    // Only the first EEPROMVALUES (O) line is used; SensorHelper.CheckEEPROM_O_CRC
                    // checks its CRC before any value is taken, with i + 1 passed as the 1-based
                    // line number.
                    if (strParams[0] == EEPROM_ORIGINAL_STRING)
                    {
                        bool b = SensorHelper.CheckEEPROM_O_CRC(strParams, ref crcValue, ref calccrc, tempList, i + 1, out errorMessage);
                        if (b == false)
                        {
                            // On a CRC failure the exception's message replaces whatever
                            // errorMessage the check set, and false is returned from the catch.
                            throw new Exception("EEPROMVALUES (O) CRC Error");
                        }

                        for (int index = 3; index < strParams.Length; index++)
                        {
                            // Empty fields, such as those from a trailing comma, are skipped
                            // rather than stored as 0, unlike the Server5 float reader.
                            if (strParams[index] == string.Empty)
                            {
                                continue;
                            }

                            if (UInt16.TryParse(strParams[index], out temp))
                            {
                                StrList.Add(temp);
                            }
                            else
                            {
                                // A non-numeric or out-of-range field returns false at once.
                                return false;
                            }
                        }

                        EEPROMParams = StrList.ToArray();
                        return true;
                    }
                    i++;
                }

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex.Message);
                errorMessage = ex.Message;
                return false;
            }
            // false when no EEPROMVALUES (O) line exists; EEPROMParams stays null.
            return false;
        }
        #endregion


        #region SetReaderToGmtDateTime

        /// <summary>
        /// Sets the reader date and time by passing the current date and time as parameters in GMT.
        /// </summary>
        public static ResponseStatus SetReaderToGmtDateTime(string DateToUse, string TimeToUse, bool SuppressCalReset = true, IFormatProvider culture = null)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            DateTime currentDateTime = DateTime.Now;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // With no culture given, the text is parsed with en-US rules, so the date part is
                // read month first.
                if(culture == null)
                    culture = CultureInfo.CreateSpecificCulture("en-US"); // default to this

                // The parsed value is used as GMT as it stands, with no time zone conversion; a
                // parse failure throws, and the catch returns ERROR without logging.
                currentDateTime = DateTime.Parse(DateToUse + " " + TimeToUse, culture, DateTimeStyles.None);


                // Date and time are sent as the raw bytes of DateUtil's 16-bit sensor encodings,
                // in machine byte order.
                UInt16 sensorDateFormat = DateUtil.ToSensorDate(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);
                UInt16 sensorTimeFormat = DateUtil.ToSensorTime(currentDateTime.Hour, currentDateTime.Minute, currentDateTime.Second);
                // A zero two-byte field takes the position where SetReaderDateTime sends the zone
                // offset.
                UInt16 unNeeded = 0;

                byte calibrationResetSuppression = 0;

                // Starting from 0, the XOR sets bit 3, so the flags byte is 0x08 when
                // SuppressCalReset is true and 0x00 otherwise; SetReaderDateTime sends its offset
                // sign byte in this position.
                if (SuppressCalReset)
                    calibrationResetSuppression ^= 0x08;     // same as |= 1<<3 ; which is binary 1000

                ICommand setDateTimeCommand = CommandFactory.GetCommand(CommandID.CMD_SET_CURRENT_READER_DATE_TIME_USB);

                setDateTimeCommand.AddField(BitConverter.GetBytes(sensorDateFormat));
                setDateTimeCommand.AddField(BitConverter.GetBytes(sensorTimeFormat));

                setDateTimeCommand.AddField(unNeeded, CommandFieldType.DoubleByteField);
                setDateTimeCommand.AddField(calibrationResetSuppression, CommandFieldType.SingleByteField);

                byte[] bCommand = setDateTimeCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                // This reply is read with the long-response timeout rather than CMD_ALL.
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_LONG_RESPONSE);

                return response;
            }
            catch
            {
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }

        }


        #endregion

        #region BeginGlucoseAlgorithm
        /// <summary>
        /// Sends the begin-glucose-algorithm system test command, which has no fields, and waits
        /// with the long-response timeout; the result is the read status only.
        /// </summary>
        public static ResponseStatus BeginGlucoseAlgorithm()
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                ResponseStatus response = ResponseStatus.ERROR;

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                ICommand beginGlucoseAlgoCommand = CommandFactory.GetCommand(CommandID.CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO_IDX);
                byte[] bCommand = beginGlucoseAlgoCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_LONG_RESPONSE);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region RestoreRegisterDefaults
        /// <summary>
        /// Sends the restore-factory-defaults command and waits with the CMD_DOWNLOAD timeout,
        /// which no other method in this class uses.
        /// </summary>
        public static ResponseStatus RestoreRegisterDefaults()
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                ResponseStatus response = ResponseStatus.ERROR;

                if (Transmitter.Port.IsOpen == false)
                    return ResponseStatus.PORT_NOT_OPEN;

                ICommand restoreCommand = CommandFactory.GetCommand(CommandID.CMD_RESTORE_FACTORY_DEFAULTS);
                byte[] bCommand = restoreCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion


        #region AdvertiseToBond
        /// <summary>
        /// Sends the BLE bond system test command without fields and returns the status of reading
        /// its reply with the normal CMD_ALL timeout.
        /// </summary>
        public static ResponseStatus AdvertiseToBond()
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
                ResponseStatus response = ResponseStatus.ERROR;

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_SYSTEM_TEST_BLE_BOND_IDX);

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region SimulateUSBConnect/Disconnect
        /// <summary>
        /// Sends a simulated dock when bConnect is true, the default, and a simulated undock
        /// otherwise; both then follow the same read-and-return path.
        /// </summary>
        public static ResponseStatus SimulateUSBConnect(bool bConnect = true)
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
                ResponseStatus response = ResponseStatus.ERROR;

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }
                ICommand readCountCommand = null;
                if (bConnect)
                {
                    readCountCommand = CommandFactory.GetCommand(CommandID.CMD_SYSTEM_TEST_SIMU_DOCK_IDX);
                }
                else
                {
                    readCountCommand = CommandFactory.GetCommand(CommandID.CMD_SYSTEM_TEST_SIMU_UNDOCK_IDX); 
                }

                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region ShutDownTransmitter
        /// <summary>
        /// Sends the shutdown command and returns the status of reading the reply; the reply
        /// content is not parsed.
        /// </summary>
        public static ResponseStatus ShutDownTransmitter()
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                ResponseStatus response;
                
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_SHUTDOWN);
                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region EraseLog
        /// <summary>
        /// Maps an erase command to the log type byte that EraseLog sends; 0 means no mapping and
        /// 0xFF means all logs. A fwFullVersion of 0 means unknown and is treated like firmware
        /// before 60210.
        /// </summary>
        public static byte GetLogTypeFromCommandIdWhenErasing(CommandID commId, int fwFullVersion = 0)
        {
            byte logType = 0;
            if (commId == CommandID.CMD_ERASE_BLOOD_GLUCOSE_DATA_LOG)
            { logType = 1; }
            else if (commId == CommandID.CMD_ERASE_ALERT_LOG)
            { logType = 2; }
            else if (commId == CommandID.CMD_ERASE_ERROR_LOG)
            { logType = 3; }
            else if (commId == CommandID.CMD_ERASE_PATIENT_EVENT_LOG)
            { logType = 4; }
            else if (commId == CommandID.CMD_ERASE_BATTERY_LOG)
            { logType = 5; }
            else if (commId == CommandID.CMD_ERASE_MISCELLANEOUS_EVENT_LOG)
            { logType = 6; }
            else if (commId == CommandID.CMD_ERASE_SENSOR_GLUCOSE_DATA_LOG)
            {
                // For the sensor glucose log, firmware 60210 and later uses type 10 and older or
                // unknown firmware type 7; for example 60300 gives 10 and 60205 gives 7.
                if (fwFullVersion == 0) { logType = 7; }
                else if (fwFullVersion < 60210) { logType = 7; }
                else { logType = 10; }
            }
            else if (commId == CommandID.CMD_ERASE_MATHEMATICAL_PARAMETER_LOG)
            { logType = 8; }
            else if (commId == CommandID.CMD_ERASE_GLUCOSE_ALGO_LOG)
            {
                // The glucose algorithm log takes type 7 from 60210 on, the number the sensor
                // glucose log uses before that, and 0 before 60210 or when the version is unknown.
                if (fwFullVersion == 0) { logType = 0; }
                else if (fwFullVersion < 60210) { logType = 0; }
                else { logType = 7; }
            }
            else if (commId == CommandID.CMD_ERASE_ALL)
            { logType = 0xFF;}
            
            // Any command not listed also returns 0.
            return logType;
        }
        /// <summary>
        /// Erase the Log.
        /// </summary>
        /// <returns></returns>
        public static ResponseStatus EraseLog(CommandID commId, bool eraseAllLogs = false)
        {
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                ResponseStatus response;
                ICommand eraseCommand = CommandFactory.GetCommand(CommandID.CMD_ERASE_LOGS);

                byte logType = 0;

                // eraseAllLogs overrides commId and sends 0xFF.
                if (eraseAllLogs == true)
                {
                    logType = 0xFF;
                }
                else
                {
                    // No firmware number is passed, so the lookup acts as for firmware before
                    // 60210: the sensor glucose log maps to 7, and CMD_ERASE_GLUCOSE_ALGO_LOG maps
                    // to 0, which returns ERROR below without sending.
                    logType = GetLogTypeFromCommandIdWhenErasing(commId);
                    if (logType == 0)
                    {
                        // Type 0 means no mapping; the port check has already passed, but no
                        // command goes out.
                        return ResponseStatus.ERROR;
                    }
                }

                // Add Log Type ( 0xFF - Erase All Log Type)
                eraseCommand.AddField(logType, CommandFieldType.SingleByteField);

                byte[] bCommand = eraseCommand.GetCommandBytes();
                Debug.WriteLine("Erase Log: command -> " + Helper.FormatBytesToString(bCommand, ' '));
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());

                // Erasing waits with the CMD_ERASE timeout.
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ERASE);

                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region UnlockTransmitter
        /*
         *  1. Read the Serial Number from the memory (if not specify otherwise)
         *  2. Read the Model Number  from the memory (if not specify otherwise)
         *  3. Calculate the key
         *  4. Check against the key requirement
         *  5. Send and receive response of key. 
         */
        public static ResponseStatus UnlockTransmitter(UInt32 serialNo = 0, UInt32 modelNo = 0, UInt32 versionNo = 0)
        {
            UInt32 key = 0;
            // Each parameter left at 0 is read from the device; 0 is the sentinel, so a real
            // serial, model or version of 0 is read again.
            ResponseStatus response = ResponseStatus.OK;
            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (serialNo == 0)
                {
                    // The serial number address comes from the int lookup with 0, which fetches
                    // the firmware number itself, while the model number below uses the string
                    // lookup; both reads use the four-byte command whatever the map size.
                    string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterSerialNumber", 0).Replace("0x", string.Empty);
                    response = ReadFlashRegisterMemory(strRegisterAddress, 4);

                    if (response == ResponseStatus.OK)
                    {
                        ReadFourByteSerialFlashRegisterResponse FourByteFlashRegisterResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        serialNo = FourByteFlashRegisterResponse.RegValue;
                        // A 50 ms pause and a pass over the Windows Forms message queue follow
                        // each successful read of serial and model.
                        Thread.Sleep(50);
                        Application.DoEvents();
                    }
                    else
                    {
                        Debug.WriteLine("UnlockTransmitter: Read Serial No Error");
                        return ResponseStatus.ERROR;
                    }
                }

                if (modelNo == 0)
                {
                    string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS, "PMRTransmitterModelNumber", string.Empty).Replace("0x", string.Empty);
                    response = ReadFlashRegisterMemory(strRegisterAddress, 4);

                    if (response == ResponseStatus.OK)
                    {
                        ReadFourByteSerialFlashRegisterResponse FourByteFlashRegisterResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        modelNo = FourByteFlashRegisterResponse.RegValue;
                        Thread.Sleep(50);
                        Application.DoEvents();
                    }
                    else
                    {
                        Debug.WriteLine("UnlockTransmitter: Read Model No Error");
                        return ResponseStatus.ERROR;
                    }
                }

                if (versionNo == 0)
                {
                    string strRegisterAddress = "000A"; // 0x000A: Software Version 
                    response = ReadFlashRegisterMemory(strRegisterAddress, 4);

                    if (response == ResponseStatus.OK)
                    {
                        ReadFourByteSerialFlashRegisterResponse FourByteFlashRegisterResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        versionNo = FourByteFlashRegisterResponse.RegValue;
                    }
                    else
                    {
                        Debug.WriteLine("UnlockTransmitter: Read Firmware Version Error");
                        return ResponseStatus.ERROR;
                    }
                }

                // The key is the XOR of the three values, so their order does not matter; for
                // example serial 1000, model 5 and version 3 give 1000 ^ 5 = 1005, then 1005 ^ 3 =
                // 1006.
                key = (serialNo ^ modelNo ^ versionNo);

                // The exchange runs while this method's handler detach is still in effect;
                // SendAndReceiveUnlockCommand does not touch the handler itself.
                response = SendAndReceiveUnlockCommand(key);

                return response;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("UnlockTransmitter Exception:" + ex.Message);
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        ///  Send the Key as a command and Verify the command Response
        /// </summary>        
        private static ResponseStatus SendAndReceiveUnlockCommand(UInt32 key)
        {
            try
            {
                byte[] bCommand;
                // The command body is a reserved zero byte followed by the 32-bit key; the status
                // of reading the reply is returned without parsing it.
                ICommand unlockTXCommand = CommandFactory.GetCommand(CommandID.CMD_UNLOCK_TX);

                // Reserved Byte
                unlockTXCommand.AddField(0, CommandFieldType.SingleByteField);

                // The unlock key
                unlockTXCommand.AddField(key, CommandFieldType.QuadByteField);

                bCommand = unlockTXCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Length);
                Debug.WriteLine("Send Unlock > " + Helper.FormatBytesToString(bCommand, ' '));

                // Read the Response
                ResponseStatus response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);
                Debug.WriteLine("Unlock Response Status < " + response);
                return response;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {

            }
        }
        #endregion

        #region GetMathematicalParamsFromCalibrationFile_Server5
        /// <summary>
        /// Float-based reader: every field of the first ATCCAL line from index 3 on is parsed as a
        /// float, with no data-type row, header interpretation or CRC check.
        /// </summary>
        public static bool GetMathematicalParamsFromCalibrationFile_Server5(string[] LinesInFile, out float[] MathParams)
        {
            string[] strParams = null;
            List<float> StrList = new List<float>();
            MathParams = null;
            float temp = 0;

            foreach (string str in LinesInFile)
            {
                strParams = str.Split(new char[] { ',' });
                if (strParams.Length == 0)
                    continue;

                if (strParams[0] == ATCCAL_STRING)
                {
                    // Empty fields become 0 so positions are kept, and any unparsable field
                    // returns false at once; parsing uses the current culture, so the decimal
                    // separator follows the machine's settings.
                    for (int index = 3; index < strParams.Length; index++)
                    {
                        if (strParams[index] == "")
                        {
                            StrList.Add(0);
                        }
                        else if (float.TryParse(strParams[index], out temp))
                        {
                            StrList.Add(temp);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    MathParams = StrList.ToArray();

                    return true;
                }
            }
            // false when no ATCCAL line exists; MathParams stays null.
            return false;
        }

        /// <summary>
        /// Forwards every argument to GetMathematicalParamsFromCalibrationFile; the result and out
        /// values are that method's.
        /// </summary>
        public static bool GetMathematicalParamsFromCalibrationFile_Server6(string[] LinesInFile, bool CheckCRC, out byte[] MathParams, out string errorMessage)
        {
            return GetMathematicalParamsFromCalibrationFile(LinesInFile, CheckCRC, out MathParams, out errorMessage);
        }
        #endregion

        #region SetCalibrationParameter_Server5
        /// <summary>
        /// Write Mathematical Parameters
        /// </summary>
        public static ResponseStatus SetCalibrationParameter_Server5(string strSensorID, float[] MathParams)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            
            List<byte> listMathBytes = new List<byte>();

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // Each float becomes four bytes in machine byte order, so n parameters give 4n
                // bytes: one parameter uses the four-byte write with echo check, more use the
                // N-byte write.
                for (int iIndex = 0; iIndex < MathParams.Length; iIndex++)
                {
                    byte[] b = BitConverter.GetBytes(MathParams[iIndex]);

                    listMathBytes.AddRange(b);
                }

                // Float parameters go to the fixed address 0920, not to the MPStart address from
                // the memory map that SetCalibrationParameter uses.
                response = WriteFlashRegisterMemory(listMathBytes.ToArray(), "0920", listMathBytes.Count, CommandTimeout.CMD_ALL);

                return response;
            }
            
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        #region SetCalibrationParameter_Server6
        /// <summary>
        /// Write Mathematical Parameters
        /// </summary>
        public static ResponseStatus SetCalibrationParameter_Server6(string strSensorID, byte[] MathParamsBytes)
        {
            // Forwards to SetCalibrationParameter, so the block goes to MPStart from the memory
            // map.
            return SetCalibrationParameter(strSensorID, MathParamsBytes);
        }
        #endregion

        #region ReadEEPROMValues
        /// <summary>
        /// Get Sensor ID,EEPROM
        /// </summary>
        public static ResponseStatus ReadEEPROMValues(out UInt32 SensorID, out byte[] EEPROMValues)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            SensorID = 0;
            EEPROMValues = null;
            byte[] SensorIDBytes = null;
            byte sensorVersionNumber = 0;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // Reads every EEPROM block with one command; the sensor ID is taken from the reply
                // only when the read status is OK.
                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_READ_ALL_EEPROM_BLOCKS);
                byte[] bCommand = readCountCommand.GetCommandBytes();
                Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                if (response == ResponseStatus.OK)
                {
                    ReadEEPROMBlocksResponse eepromresponse = new ReadEEPROMBlocksResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    EEPROMValues = eepromresponse.EEPROM;

                    SensorIDBytes = new byte[3];
                    // Byte 7 is the version and bytes 0 to 2 the ID, with byte 2 most significant;
                    // the EEPROM array must hold at least eight bytes, or indexing throws and
                    // ERROR is returned.
                    sensorVersionNumber = (EEPROMValues[7]);

                    SensorIDBytes[0] = (EEPROMValues[0]);
                    SensorIDBytes[1] = (EEPROMValues[1]);
                    SensorIDBytes[2] = (EEPROMValues[2]);

                    // Example: bytes 0, 1 and 2 holding 39, 30 and 0A with byte 7 holding 02 give
                    // 0x020A3039, that is 34222137, the same layout GetSensorIdFromCalibrationFile
                    // builds from a file.
                    SensorID = ((((uint)sensorVersionNumber) << 24) + (((uint)SensorIDBytes[2]) << 16) + (((uint)SensorIDBytes[1]) << 8) + SensorIDBytes[0]);
                }

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion ReadEEPROMValues
        #region WriteSingleEEPROMBlock
        //Write a new value on the ONE EEPROM registers (referenced by BlockNo) This a single value (2 bytes), no extra overhead,so no bytes are used.
        public static ResponseStatus WriteSingleEEPROMBlock(byte BlockNo, UInt16 valueToWrite)
        {

            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                ICommand readCountCommand = CommandFactory.GetCommand(CommandID.CMD_WRITE_SINGLE_EEPROM_BLOCK);

                // The command carries the block number and the new 16-bit value; the reply is
                // parsed for the block's value so it can be compared.
                readCountCommand.AddField(BlockNo, CommandFieldType.SingleByteField);
                readCountCommand.AddField(valueToWrite, CommandFieldType.DoubleByteField);

                byte[] bCommand = readCountCommand.GetCommandBytes();
                // Up to three attempts are made, each sending the same command bytes.
                int retryCount = 0;

                do
                {
                    Transmitter.SendTCPMessage(bCommand, 0, bCommand.Count());
                    response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL);

                    if (response == ResponseStatus.OK)
                    {
                        ReadWriteSingleEEPROMBlockResponse eepromresponse = new ReadWriteSingleEEPROMBlockResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                        // A matching echo sets retryCount to 3, which after the increment below
                        // ends the loop with OK; for example a mismatch on attempt one and a match
                        // on attempt two return OK after two sends.
                        if (eepromresponse.EEPROMValue == valueToWrite)
                            retryCount = 3;
                        else
                        {
                            // A mismatch on the third attempt returns INVALID_RESPONSE; a non-OK
                            // read does not count as a mismatch, so three failed reads return the
                            // last read's status.
                            if (retryCount == 2)
                                return ResponseStatus.INVALID_RESPONSE;
                        }
                    }

                    retryCount++;

                } while (retryCount < 3);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        #endregion

        // Get Glucose Parameters From Calibration File
        public static bool GetGlucoseParamsFromFile(string[] LinesInFile, out byte[] glucoseParams)
        {
            string[] strParams;
            List<byte> glucocseParamList = new List<byte>();
            glucoseParams = null;

            ushort tempUint16;
            UInt32 tempUint32;
            float tempfloat;
            byte tempb;

            //float32
            string[] All_Float32 = { "FLOAT", "FLOAT32" };

            //uint32
            string[] All_Uint32 = { "UINT32", "UINIT32" };

            //uint16
            string[] All_Uint16 = { "UINT16", "UINIT16" };

            //uint8.lite also accounting for the odd spelling of uint8/uint16
            string[] All_Uint8 = { "UINT8", "UINIT8", "BOOL" };

            foreach (string str in LinesInFile)
            {
                // Each line is split on commas, with the value in field 1 and its type name in
                // field 2; lines with fewer than three fields are skipped.
                strParams = str.Split(new char[] { ',' });
                if (strParams.Length < 3)
                    continue;

                // Type names are matched exactly in upper case, including the UINIT spellings and
                // BOOL as one byte; "float" in lower case is not recognised and the line is
                // skipped.
                if (All_Float32.Contains(strParams[2]))
                {
                    // A value that fails to parse is skipped without notice, so the output can be
                    // shorter than the number of typed lines.
                    if (float.TryParse(strParams[1], out tempfloat))
                        glucocseParamList.AddRange(BitConverter.GetBytes(tempfloat));
                }
                else
                if (All_Uint32.Contains(strParams[2]))
                {
                    if (UInt32.TryParse(strParams[1], out tempUint32))
                        glucocseParamList.AddRange(BitConverter.GetBytes(tempUint32));
                }
                else
                if (All_Uint16.Contains(strParams[2]))
                {
                    if (UInt16.TryParse(strParams[1], out tempUint16))
                        glucocseParamList.AddRange(BitConverter.GetBytes(tempUint16));
                }
                else
                if (All_Uint8.Contains(strParams[2]))
                {
                    if (byte.TryParse(strParams[1], out tempb))
                        glucocseParamList.Add(tempb);
                }
                else continue;
            }

            glucoseParams = glucocseParamList.ToArray();
            // Returns true in every case, even with no matching lines; glucoseParams is then an
            // empty array.
            return true;
        }


        // Set Glucose Paramters Method
        public static ResponseStatus SetGlucoseParameter(byte[] glucoseParams)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            string strRegisterAddress = string.Empty;

            try
            {
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

                if (Transmitter.Port.IsOpen == false)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }

                // The block starts at GPStart in the glucose parameter group, and its length picks
                // the write command as in SetCalibrationParameter.
                strRegisterAddress = GetRegisterAddress(CommandID.CMD_GLUCOSE_PARAMETERS, "GPStart", string.Empty).Replace("0x", string.Empty);
                response = WriteFlashRegisterMemory(glucoseParams, strRegisterAddress, glucoseParams.Length, CommandTimeout.CMD_ALL);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        // Write Glucose Algorithm Version to 0B45h
        public static ResponseStatus WriteGlucoseAlgorithmVersion(string version_to_set)
        {
            ResponseStatus response = ResponseStatus.ERROR;

            try
            {
                // The version text is padded with NULs to four characters and written to the fixed
                // address 0B45 with the four-byte command, whose echo must match the sent bytes.
                response = WriteFlashRegisterMemory(Helper.ASCIIToBytes(version_to_set.PadRight(4, '\0')), "0B45", 4, CommandTimeout.CMD_ALL);

                return response;
            }

            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return ResponseStatus.ERROR;
            }
        }

        #region GetEEPROMParamsFromCalibrationFile
        /// <summary>
        /// Read EEPROM parameters from the given lines
        /// </summary>
        public static bool GetEEPROMParamsFromCalibrationFile(string[] LinesInFile, out UInt16[] EEPROMParams)
        {
            string[] strParams = null;
            List<UInt16> StrList = new List<UInt16>();
            EEPROMParams = null;
            UInt16 temp = 0;

            foreach (string str in LinesInFile)
            {
                strParams = str.Split(new char[] { ',' });
                if (strParams.Length == 0)
                    continue;

                // Same parsing as GetEEPROMOParamsFromCalibrationFile but without the CRC check or
                // an error message; the first EEPROMVALUES (O) line decides the result.
                if (strParams[0] == EEPROM_ORIGINAL_STRING)
                {
                    for (int index = 3; index < strParams.Length; index++)
                    {
                        if (strParams[index] == "")
                        {
                            continue;
                        }
                        else if (UInt16.TryParse(strParams[index], out temp))
                        {
                            StrList.Add(temp);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    EEPROMParams = StrList.ToArray();
                    return true;
                }

                continue;
            }
            return false;
        }
        #endregion
        #region GetASICID1
        /// <summary>
        /// Read ASIC ID 1
        /// </summary>
        public static string GetASICID1()
        {
            string strASICID1 = string.Empty;

            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRASICUID1", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRASICUID1", string.Empty);

                // The read command follows the map size, while the reply is parsed below as an
                // N-byte response.
                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // Leading '0' characters are removed from the text Helper.BytesToString
                    // produces; the empty string stands for a failed read or an exception.
                    strASICID1 = Helper.BytesToString(nbyteFlashRegisterResponse.RegValue).TrimStart(new char[] { '0' });
                }
                return strASICID1;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strASICID1;
            }
        }

        /// <summary>
        /// Read ASIC ID 2
        /// </summary>
        public static string GetASICID2()
        {
            string strASICID2 = string.Empty;

            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRASICUID2", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRASICUID2", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // Same handling as the first ASIC ID, applied to the second ID register.
                    strASICID2 = Helper.BytesToString(nbyteFlashRegisterResponse.RegValue).TrimStart(new char[] { '0' });
                }
                return strASICID2;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return strASICID2;
            }
        }

        /// <summary>
        /// Reads the register named PTRROMEID from the pass-through group and returns it in the
        /// same text form as the ASIC IDs, or an empty string on failure.
        /// </summary>
        public static string GetRomeSensorId()
        {
            string result = "";

            try
            {
                ResponseStatus response = ResponseStatus.NO_DATA;

                string strRegisterAddress = GetRegisterAddress(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRROMEID", string.Empty).Replace("0x", string.Empty);
                int iRegisterNoOfBytes = GetRegisterNoOfBytes(CommandID.CMD_CSR_PASS_THROUGH_REGISTERS, "PTRROMEID", string.Empty);

                response = ReadFlashRegisterMemory(strRegisterAddress, iRegisterNoOfBytes);

                if (response == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nbyteFlashRegisterResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    result = Helper.BytesToString(nbyteFlashRegisterResponse.RegValue).TrimStart(new char[] { '0' });
                }
                return result;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                return result;
            }
        }

        #endregion

        #endregion Public Functions
    }
}
