/*
 * Finds the transmitter's serial port, connects to it, and downloads its logs and registers into a
 * CSV file under a fixed log folder. DownloadLog drives the download. On the first call for an
 * instance it writes the header rows and a dump of every visible register from the memory map. It
 * then asks for the first and last record numbers and fetches the records, either in blocks or,
 * for the sensor glucose log, by reading memory pages one at a time. Every writer appends to the
 * file named in _readerhistoryFileName, which DownloadLog sets, so the register and raw-sensor
 * helpers rely on it running first. Progress goes to the shared progress bar form, and blood
 * glucose lines are also parsed into bloodGlucoseList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;
using Renvozo.Turin.USB;
using System.Timers;
using System.Threading;
using System.Xml;
using System.Security;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using Renvozo.Turin.Agent.Utility;
using Renvozo.Turin.Agent;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Registers;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace Renvozo.Turin.Agent
{
    class CommonConnection
    {
		/// <summary>
		/// Holds the concatenated header rows built by AddCSVHeader. It is written to the file
		/// once, before the register dump.
		/// </summary>
		private string csvHeader = "";
        private string _logFolderPath = @"C:\DMSTransmitterLogs";
        /// <summary>
        /// Both counters are only ever decremented here: once per downloaded block, and once per
        /// register (the block counter by 0.1).
        /// </summary>
        private double totalBlocksToDownload;
        private int totalRegistersToDownload;
        private bool csvHeaderAdded;
        string firmwareversion_str = string.Empty;
        string _study = "0DMS";
        string _siteNo = "00";
        /// <summary>
        /// Set by DownloadLog on every call. All later writes in that call, including the register
        /// dump and the raw sensor pages, append to this file.
        /// </summary>
        private string _readerhistoryFileName;
        /// <summary>
        /// Filled by AddToBloodGlucoseList from "BGM," lines of each downloaded chunk.
        /// </summary>
        List<BaseRecord> bloodGlucoseList;
        List<BaseRecord> sensorGlucoseList;
        /// <summary>
        /// Set by specialDownloadforSensorLog, which marks ERROR on an exception. DownloadLog reads
        /// it right after that call to choose its status.
        /// </summary>
        ProgressStatus bProgressStatus;

        /// <summary>
        /// getting phoenix ports
        /// </summary>
        /// <returns>array of ports</returns>
        string[] GetPhoenixPortNames()
        {
            // Collects the port names in the order the scanner reports them. The result is an
            // empty array when none are found.
            List<string> portList = new List<string>();

            ST32PortScanner portScanner = new ST32PortScanner();
            portScanner.GetAllSerialPorts(false);
            List<COMPortInfo> comp = portScanner.Ports;
            for (int i = 0; i < comp.Count; i++)
            {
                portList.Add(comp[i].Name);
            }

            return portList.ToArray();

        }

        /// <summary>
        /// Connects to reader
        /// </summary>
        /// <param name="port">port</param>
        /// <returns>success status</returns>
        
        
        public bool ConnectReader(string port)
        {
            // Any status other than PORT_OPEN_FAILED counts as connected. An exception from
            // ConnectTransmitter is treated as a failure.
            try
            {
                PortStatus status = PortStatus.PORT_OPEN_FAILED;
                status = Transmitter.ConnectTransmitter(port);
                
                if (PortStatus.PORT_OPEN_FAILED == status)
                {
                    return false;
                }
                else if (PortStatus.PORT_OPEN_FAILED == status)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        /// <summary>
		/// Connects the application to transmitter device
		/// </summary>
		/// <returns>True if connected to the transmitter else returns false</returns>
		public bool ConnectToTransmitter()
        {
            // Tries each scanned port in order and returns on the first one that connects, so
            // later ports are never opened.
            string[] ports = GetPhoenixPortNames();

            bool connected = false;

            for (int i = 0; i < ports.Length; i++)
            {
                string port = ports[i];
                connected = ConnectReader(port);
                if (connected)
                {
                    return connected;
                }
            }

            
            // An empty port list is the only case that shows the user a warning. When ports exist
            // but all fail, the method returns false silently.
            if (ports.Length == 0)
            {
                MessageBox.Show("Transmitter is not connected, please try again.", "Transmitter Not Connected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }


            // When every port failed on the first pass, each is tried once more in the same order.
            for (int i = 0; i < ports.Length; i++)
            {
                string port = ports[i];
                connected = ConnectReader(port);
                if (connected)
                    break;
            }

            return connected;
        }

        /// <summary>
        /// getting the comport on which transmitter is connected
        /// </summary>
        public string ConnectToTransmitterPort()
        {
            // Returns a port name without opening it. The text "Not Connected" is returned as a
            // value instead of null, so callers must compare against that text.
            string[] ports = GetPhoenixPortNames();

            if (ports.Length == 0)
            {
                return "Not Connected";
            }
            else
            {
                for (int i = 0; i < ports.Length; i++)
                {
                    string port = ports[i];
                    // Skips empty names and returns the first non-empty one.
                    if (port.Length != 0)
                    {
                        return port;
                    }
                }
            }
            return "Not Connected";
        }
        /// <summary>
        /// Downloads one log type into the reader history file and reports the outcome as a
        /// ResponseStatus. Any exception is turned into INVALID_RESPONSE.
        /// </summary>
        public ResponseStatus DownloadLog(CommandID cmdID, string message)
        {

            try
            {
                           

                ResponseStatus rStatus = ResponseStatus.INVALID_RESPONSE;

                byte[] bytesResponse = null;

                uint beginRecord;
                uint endRecord;
                StringBuilder readerhistory = new StringBuilder("");
                // The name is built from the study code, the device serial number, the site number
                // and the current local time, so each call writes to a file named for its own
                // start time.
                _readerhistoryFileName = _study + "_0000_" + QuickCommands.GetSerialNumber() + "_" + _siteNo + "_0000_000" + DateTime.Now.ToString("yyyy.MM.ddThh.mm.ss") + ".csv";

                // The header rows and the full register dump run only on the first call for this
                // instance. Later calls append only log records to their own files.
                if (!csvHeaderAdded)
                {
                    AddCSVHeader();
                    readerhistory.AppendLine(csvHeader);
                    if (readerhistory.Length != 0)
                        LogEventFactory.SaveReaderHistory(readerhistory.ToString(), _logFolderPath, _readerhistoryFileName);
                    Download_All_Registers_Phoenix();
                    csvHeaderAdded = true;
                    readerhistory.Clear();
                }

                ushort downloadBlockSize;


                downloadBlockSize = Helper.GetDownloadBlockSize(cmdID, 0);



                // The record range comes from the device. A reply of 0 for either bound means
                // there is nothing to fetch in the sensor glucose case.
                DownloadCommands.GetFirstLastRecordNumber(cmdID, firmwareversion_str, out beginRecord, out endRecord);

                Console.WriteLine(" ---- first: " + beginRecord.ToString() + " last:" + endRecord.ToString());

                // For example, first record 1 and last record 25 give 25, which becomes the
                // progress bar maximum.
                uint recordsToDownload = (uint)Math.Abs(endRecord - beginRecord + 1);
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(message, false, false);
                AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax((int)(recordsToDownload));

                if (cmdID == CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG)
                {
                    rStatus = ResponseStatus.OK;

                    // The sensor glucose log is not fetched by record range. It is read from raw
                    // memory pages instead, and the record count only tells that loop when to
                    // stop.
                    if (beginRecord != 0 && endRecord != 0)
                    {
                        ///////////////////////////////////////////////
                        /// special case for Raw Sensor Download start
                        ///////////////////////////////////////////////
                        specialDownloadforSensorLog(recordsToDownload);
                        // The page reader does not return a status, so an exception inside it is
                        // reported through the shared progress field.
                        if (bProgressStatus == ProgressStatus.ERROR)
                            rStatus = ResponseStatus.INVALID_RESPONSE;
                        ///////////////////////////////////////////////
                        /// special case for Raw Sensor Download end
                        ///////////////////////////////////////////////


                    }
                    else // 00000 is return represents no Raw sensor logs available
                    {
                        rStatus = ResponseStatus.NO_DATA;

                        return rStatus;
                    }
                }
                else
                {
                    uint recordEnd;
                    // Each request spans from i to recordEnd inclusive, so it covers up to
                    // downloadBlockSize + 1 records. For example, with block size 10 and records
                    // 1..25, the requests are 1–11, 12–22 and 23–25, and then i becomes 26 and the
                    // loop ends.
                    for (uint i = beginRecord; i <= endRecord; i = recordEnd + 1)
                    {

                        if (i + downloadBlockSize >= endRecord)
                        {
                            recordEnd = endRecord;
                        }
                        else
                        {
                            recordEnd = i + downloadBlockSize;
                        }

                        // Any status other than OK stops the whole download at once. Chunks
                        // already written stay in the file.
                        rStatus = DownloadCommands.SendDownloadCommand(cmdID, i, recordEnd, out bytesResponse);

                        if (ResponseStatus.NO_DATA == rStatus)
                        {
                            return rStatus;
                        }
                        else if (ResponseStatus.OK != rStatus)
                        {

                            return rStatus;
                        }

                        // Only the first chunk asks the parser to check for an existing event
                        // header. Later chunks pass false, so every event line in them gets its
                        // header flag set.
                        if (i == beginRecord)
                        {
                            rStatus = ReadResponseBytesInBlocksPhoenix(cmdID, i, endRecord, readerhistory);
                        }
                        else
                        {
                            rStatus = ReadResponseBytesInBlocksPhoenix(cmdID, i, endRecord, readerhistory, false);
                        }

                        totalBlocksToDownload--;

                        // Each chunk is flushed to the file and to the blood glucose list and then
                        // cleared. This keeps the buffer from holding the whole log, and it means
                        // lines are not parsed twice.
                        if (readerhistory.Length != 0)
                        {
                            AddToBloodGlucoseList(readerhistory.ToString());
                            LogEventFactory.SaveReaderHistory(readerhistory.ToString(), _logFolderPath, _readerhistoryFileName);
                            readerhistory.Clear();
                        }
                    }

                    if (readerhistory.Length != 0)
                    {
                        AddToBloodGlucoseList(readerhistory.ToString());
                        LogEventFactory.SaveReaderHistory(readerhistory.ToString(), _logFolderPath, _readerhistoryFileName);

                        readerhistory.Clear();
                    }

                }

                // Here rStatus holds the status of the last parse or of the sensor page read, so a
                // failed final parse is still reported.
                if (ResponseStatus.OK != rStatus)
                {
                    return rStatus;
                }

                return ResponseStatus.OK;
            }
            catch (Exception)
            {
                return ResponseStatus.INVALID_RESPONSE;
            }
        }
        /// <summary>
        /// Converts the DMY-GMT date time string to local date time instance
        /// </summary>
        /// <param name="dateString">date string</param>
        /// <param name="timeString">time string</param>
        /// <returns>local date time instance</returns>
        private DateTime ConvertGMTDateTimeStringToLocalDateTime(string dateString, string timeString)
        {
            return DateUtil.GMTToDisplayDateTime(dateString, timeString, true);
        }
        /// <summary>
        /// Generates the BG table data
        /// </summary>
        /// <param name="CSV">record be parsed</param>
        private void AddToBloodGlucoseList(string CSV)
        {
            try
            {
                string[] lines = CSV.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
                foreach (string line in lines)
                {
                    // Takes data lines that begin with "BGM," and skips the "BGM,MM/DD/YYYY"
                    // header row and blank lines.
                    if (line != String.Empty && !line.StartsWith("BGM,MM/DD/YYYY") && line.StartsWith("BGM,"))
                    {
                        string[] currentRow = line.Split(',');
                        int length = currentRow.Length;
                        // Columns are indexed from the end of the row, so leading fields may vary.
                        // For example, a 10-field row reads date from index 2, time from 3,
                        // reading from 4 and flag from 7. A row with fewer than 8 fields throws,
                        // and the catch then drops the remaining lines of this chunk.
                        string dateString = currentRow[length - 8];
                        string timeString = currentRow[length - 7];
                        //CCS glucose reading
                        string bgReading = currentRow[length - 6];
                        string calFlag = currentRow[length - 3];
                        DateTime localTime = ConvertGMTDateTimeStringToLocalDateTime(dateString, timeString);
                        CalibrationUseFlagMapper mapper = new CalibrationUseFlagMapper(calFlag);
                        bloodGlucoseList.Add(new BloodGlucoseRecord(DateTimeFormatter.getDateStringGivenDate(localTime), DateTimeFormatter.getTimeStringGivenTime(localTime), bgReading, mapper.getUserFlagString()));

                    }
                }
            }
            catch (Exception logException)
            {


            }
        }
		/// <summary>
		/// Sends a large-segment memory read for one page, with the address given as six hex digits
		/// such as "0B0000". Send errors are swallowed, so a failed send only shows up as a short
		/// or empty reply that the caller retries.
		/// </summary>
		private void SendCommandBytes(string startingAddress)
        {
            try
            {
                ICommand cmd = CommandFactory.GetCommand(CommandID.CMD_GET_LARGE_SEGMENT_DATA_MEMORY);
                cmd.AddField(startingAddress, CommandFieldType.ThreeByteAddressField);

                byte[] commandBytes = cmd.GetCommandBytes();
                Transmitter.SendTCPMessage(commandBytes, 0, commandBytes.Count());


            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
		/// Reads bytes from transmitter and updates the GUIs
		/// </summary>
		/// <returns>returns the formatted response bytes, or an empty string if no response was received</returns>
		private string ReadResponseBytes_RawSensorBytes()
        {

            try
            {
                // Returns an empty string on any non-OK read. Callers split this text on spaces
                // and count the bytes.
                ResponseStatus status = Transmitter.ReadTCPMessage(CommandTimeout.CMD_LONG_RESPONSE);

                if (status == ResponseStatus.OK)
                {
                    string fullMessage = string.Empty;

                    // Drops the first 12 characters of the spaced hex text and keeps 12287
                    // characters, which is 4096 two-digit bytes with 4095 separators. A shorter
                    // reply yields whatever follows the first 12 characters.
                    string formatted = Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' ');
                    fullMessage = formatted.Length > 12 ? formatted.Substring(12, Math.Min(formatted.Length - 12, 12287)) : string.Empty;

                    return fullMessage;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception unknownException)
            {
                throw unknownException;


            }
            finally
            {
                // Whether the read returns or throws, ReaderSerialPort_DataReceived is attached to
                // the port's DataReceived event again.
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
        /// <summary>
        /// Writes the raw sensor column header, then reads memory page by page and converts each
        /// 28-byte record to a CSV line. It stops once at least noOfRecords non-blank records have
        /// been written.
        /// </summary>
        private void specialDownloadforSensorLog(uint noOfRecords)
        {
            try
            {
                bProgressStatus = ProgressStatus.IN_PROGRESS;
                
                string fullMessage = string.Empty;
                uint cal_id_num = 0;

                // The header row is written to the file before any page is read, even when no
                // records follow.
                string rsbRecord = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,ADC Meas1,ADC Meas2,ADC Meas3,ADC Meas4,ADC Meas5,ADC Meas6,ADC Meas7,ADC Meas8,NumBlinks,0-255,Trend,Drift,AccelX,AccelY,AccelZ,AccelTemp,Calculated Sensor Glucose,Sensor Glucose Units,Alert Flags,Sensor ID,Record#\r\n";
                LogEventFactory.SaveReaderHistory(rsbRecord, _logFolderPath, _readerhistoryFileName);

                // Walks 4 KB pages from 0x0B0000 up to and including 0x3FF000, which is 848 pages
                // at most.
                for(uint addr = 0x0b0000; addr <= 0x3FF000; addr += 0x1000)
                {
                    fullMessage = string.Empty;

                    string strAddr = string.Empty;

                    strAddr = addr.ToString("X6");

                    SendCommandBytes(strAddr);

                    List<string> listString = ReadResponseBytes_RawSensorBytes().Split(' ').OfType<string>().ToList();

                    // A page is accepted only when its reply has exactly 4096 bytes. An empty
                    // reply splits into one empty item and so also triggers a retry.
                    int failCount = 0;
                    bool brek = false;
                    // Allows 20 attempts in all, the first plus 19 resends, with a 200 ms pause
                    // before each check. After that the page is skipped and the loop moves to the
                    // next address.
                    while (listString.Count != 4096)
                    {
                        Thread.Sleep(200);

                        failCount++;
                        if (failCount >= 20)
                        {
                            brek = true;
                            break;
                        }
                        SendCommandBytes(strAddr);
                        string s = ReadResponseBytes_RawSensorBytes();
                        char[] seperator = { ' ' };
                        listString = s.Split(seperator).OfType<string>().ToList();

                    }
                    if (brek)
                    {
                        string msg = "Raw sensor log downloading failed at section Address: " + strAddr;
                        continue;
                    }


                    // Reads 146 records of 28 bytes per page, at offsets 0 through 4060, which
                    // uses 4088 bytes and leaves the last 8 bytes of the page unread.
                    for (int i = 0; i < (4096 - 8); i += 28)
                    {
                        List<string> strTemp = listString.GetRange(i, 28);
                        List<byte> byteTemp = new List<byte>();

                        bool blankRecord = true;

                        foreach (string s in strTemp)
                        {
                            // Each item is a two-digit hex text that becomes a single byte.
                            byte b = Helper.StringToByteArray(s)[0];

                            // A record whose 28 bytes are all 0xFF is treated as blank and is not
                            // written or counted.
                            if (b != 0xFF)
                                blankRecord = false;

                            byteTemp.Add(b);
                        }

                        if (!blankRecord)
                        {
                            // The record bytes are parsed by SensorGlucoseLongEvent and written as
                            // one CSV line ending in "\n".
                            string rsrecord = new SensorGlucoseLongEvent(byteTemp, true).GetCSVLine(true);

                            fullMessage += rsrecord + '\n';

                            cal_id_num++;
                            


                            AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();

                        }

                    }
                    LogEventFactory.SaveReaderHistory(fullMessage, _logFolderPath, _readerhistoryFileName);
                    // The count is checked only after a whole page, so the last page can write
                    // more records than noOfRecords asked for.
                    if(cal_id_num >= noOfRecords)
                    { 
                    break;
}
                }


            }
            catch (Exception ex)
            {
                 // Any failure ends the page loop and sets ERROR. DownloadLog then reports
                 // INVALID_RESPONSE, and pages already written stay in the file.
                 bProgressStatus = ProgressStatus.ERROR;
            }
        }
        /// <summary>
		/// Reads bytes from transmitter and updates the GUIs
		/// </summary>
		/// <returns>returns the response status</returns>
		private ResponseStatus ReadResponseBytesInBlocksPhoenix(CommandID cmdID, uint startingRecord, uint lastRecord, StringBuilder CSV, bool checkHeaderStatus = true)
        {
            ResponseStatus status = ResponseStatus.INVALID_RESPONSE;
            ResponseStatus returnStatus = ResponseStatus.OK;

            List<ILogEvent> events = null;
            try
            {
                // Reads the reply to the download command sent just before, then asks
                // DownloadCommands to parse it into events using the global algorithm format
                // version.
                status = Transmitter.ReadTCPMessage(CommandTimeout.CMD_LONG_RESPONSE);

                if (status == ResponseStatus.OK)
                {
                    status = DownloadCommands.GetEventCollection(cmdID, AppGlobals.AlgorithmFormatVersion, out events, 0);


                    if (events != null && events.Count > 0)
                    {
                        bool printHeader = false;

                        for (int i = 0; i < events.Count; i++)
                        {
                            Application.DoEvents();
                            ILogEvent evnt = events[i];
                            // When checking, the event header flag is true only if the header text
                            // is not yet in the buffer. Because the caller clears the buffer after
                            // each chunk, this check only looks within the current chunk.
                            if (checkHeaderStatus)
                            {
                                printHeader = !CSV.ToString().Contains(evnt.GetEventTypeHeader());
                            }
                            else
                            {
                                printHeader = true;
                            }
                            CSV.AppendLine(evnt.GetCSVLine(printHeader));
                        }
                    }
                }
                else
                {
                    // A failed read writes an error line with the raw reply bytes into the CSV,
                    // and the failing status is returned to the caller.
                    CSV.AppendLine("ERROR IN DOWNLOADING-" + Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' '));
                    returnStatus = status;
                }

                return returnStatus;
            }
            catch (Exception unknownException)
            {
                throw unknownException;


            }
            finally
            {
                // As in the raw sensor reader, the DataReceived handler is attached again each
                // time this method exits.
                Transmitter.Port.DataReceived += new SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }
		/// <summary>
		/// Dumps every visible register section of the memory map into the reader history file. It
		/// returns false if the device is not connected at the start, if a section reports a failed
		/// register, or if an exception occurs.
		/// </summary>
		private bool Download_All_Registers_Phoenix()
        {
            XmlDocument xmldoc = new XmlDocument();
            StringBuilder CSV = new StringBuilder("");



            bool success = true;
            // Checked before any XML work, so a missing device gives only a warning and writes
            // nothing.
            if (!Transmitter.Port.IsTransmitterConnected())
            {
                MessageBox.Show(Properties.TurinAgentRes.Message_Transmitter_Not_Connected, "Transmitter Not Connected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try
            {
                // The memory map is an XML resource. Its five sections are read in a fixed order,
                // and their rows go under a single column header line.
                xmldoc.LoadXml(CommunicationCommonLibrary.Properties.Resources.RegisterMemoryMap);

                XmlNode ProductionMode = xmldoc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                XmlNode PassThrough = xmldoc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                XmlNode PatientSettingRegisters = xmldoc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                XmlNode GlucoseAlarmAlert = xmldoc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                XmlNode LogReg = xmldoc.SelectSingleNode("MemoryMap/LogRegisters");

                CSV.AppendLine("Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value");
                // A failing section clears success but does not stop the later sections from being
                // read.
                if (!DownloadRegisters_Phoenix(ProductionMode, CSV, "Downloading Production Mode Registers"))
                    success = false;
                if (!DownloadRegisters_Phoenix(PassThrough, CSV, "Downloading Pass Through Registers"))
                    success = false;
                if (!DownloadRegisters_Phoenix(PatientSettingRegisters, CSV, "Downloading Patient Setting Registers"))
                    success = false;
                if (!DownloadRegisters_Phoenix(GlucoseAlarmAlert, CSV, "Downloading Glucose Alarm Alert Registers"))
                    success = false;
                if (!DownloadRegisters_Phoenix(LogReg, CSV, "Downloading Log Registers"))
                    success = false;




            }
            catch (HIDDeviceNotFoundException dnfe)
            {
                MessageBox.Show("Transmitter Error");


                return false;

            }
            catch (Exception exc)
            {
                string s = "Download all EXCEPTION: " + exc.ToString();
                
                return false;

            }
            finally
            {
                // Whatever rows were collected are written even when an exception ended the dump
                // early.
                if (CSV.Length != 0)
                    LogEventFactory.SaveReaderHistory(CSV.ToString(), _logFolderPath, _readerhistoryFileName);
            }
            return success;
        }
        /// <summary>
        /// Reads each child register of one memory map section and appends one CSV row per visible
        /// register. It advances the progress bar for hidden rows too, so the bar maximum equals
        /// the child count.
        /// </summary>
        private bool DownloadRegisters_Phoenix(XmlNode xmlnode, StringBuilder CSV, string message)
        {
            string registerCommand = "";

            bool result = true;
            int nodesSuccessful = 0;
            int nodesVisible = 0;
            int nodesFailed = 0;

            try
            {
                if (xmlnode.HasChildNodes)
                {
                    XmlNodeList nodes = xmlnode.ChildNodes;
                    int countn = nodes.Count;
                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(message, false, false);
                    AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(countn);
                    // Populate each node
                    for (int n = 0; n <= nodes.Count - 1; n++)
                    {
                        Application.DoEvents();

                        XmlNode currNode = xmlnode.ChildNodes[n];

                        // Registers whose "Visible" attribute is false are left out of the downloaded log

                        bool bShow = true;
                        XmlNode visibleAttr = currNode.Attributes["Visible"];

                        // Only the exact text "false" hides a register. Any other value, or no
                        // attribute at all, keeps it.
                        if (visibleAttr != null && visibleAttr.Value == "false")
                        {
                            bShow = false;
                            nodesVisible += 1;
                        }

                        if (bShow)
                        {
                            bool boolReadonly = false;

                            // A Readonly value that Convert.ToBoolean cannot parse throws. The
                            // generic catch then ends this section with the rows added so far.
                            if (currNode.Attributes["Readonly"] != null)
                            {
                                boolReadonly = System.Convert.ToBoolean(currNode.Attributes["Readonly"].Value);
                            }

                            string readString = "";

                            IRegisterControl regPanel = this.GetRegisterControl_Phoenix(currNode);
                            // Address, NodeText and NoOfBytes must exist on every visible node.
                            // The "0x" prefix is stripped before the address is passed to the
                            // control.
                            string strAdrr = currNode.Attributes["Address"].Value;
                            string strNodeText = currNode.Attributes["NodeText"].Value;
                            string strNoOfBytes = currNode.Attributes["NoOfBytes"].Value;

                            // For example, address "0x0010", name "X" and 2 bytes give
                            // "0x0010,X,2,". The read value is appended only on success, so a
                            // failed register leaves the row ending in that comma.
                            string csvline = strAdrr + "," + strNodeText + "," + strNoOfBytes + ",";
                            if (!regPanel.GetCSVLine(strAdrr.Replace("0x", ""), System.Convert.ToInt32(strNoOfBytes), out  readString,out registerCommand))
                            {
                                result = false;
                                nodesFailed += 1;
                            }
                            else
                            {
                                nodesSuccessful += 1;
                                csvline += readString;
                            }
                            // These shared counters go down for visible registers only, whether
                            // the read succeeded or failed.
                            totalRegistersToDownload--;
                            totalBlocksToDownload -= 0.1;



                            CSV.AppendLine(csvline);

                            
                        }
                        AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();

                        // The connection is checked after every node, so unplugging the device
                        // stops the section within one register.
                        if (!Transmitter.Port.IsTransmitterConnected())
                        {
                            throw new HIDDeviceNotFoundException("Could not autodetect comport for device");

                        }


                    }

                }
            }
            catch (HIDDeviceNotFoundException dnfe)
            {

                // A lost connection shows a message and calls Application.Exit, and the method
                // then returns the result it has so far.
                MessageBox.Show("Error occurred during the diagnostic log upload. Please ensure the transmitter is securely connected.");

                Application.Exit();

            }
            catch (Exception exc)
            {

            }

            return result;
        }

        /// <summary>
        /// returns the register control element for the give register type
        /// </summary>
        
        public IRegisterControl GetRegisterControl_Phoenix(XmlNode xNode)
        {
            IRegisterControl icontrol = null;
            try
            {
                // Uses the node's RegisterType attribute, or "RegisterTextBox" when it is absent.
                // If the factory throws, null is returned.
                icontrol = RegisterControlFactory.GetRegisterControl(xNode.Attributes["RegisterType"] != null ? xNode.Attributes["RegisterType"].Value : "RegisterTextBox", RegisterUtil.GetRegisterControlData(xNode));
            }
            catch (Exception e)
            {

            }
            return icontrol;
        }

        /// <summary>
		/// Adds all the header rows
		/// </summary>
		private void AddCSVHeader()
        {

            // The header is reset first, so calling this again rebuilds it rather than appending a
            // second copy.
            csvHeader = "";
            string transmitterPCVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion.ToString();
            // Loops over every LogHeaderType value from VERSION through ATCCALVALUES in numeric
            // order. Only VERSION is given the "TM" tag and this assembly's file version.
            for (var headerType = LogHeaderType.VERSION; headerType <= LogHeaderType.ATCCALVALUES; headerType += 1)
            {
                if (headerType == LogHeaderType.VERSION)
                {
                    csvHeader += DownloadCommands.PrepareHeaderCSV(headerType, @"TM", transmitterPCVersion, false, 0, "");
                }
                else
                {
                    csvHeader += DownloadCommands.PrepareHeaderCSV(headerType);
                }


            }
        }



    }
}
