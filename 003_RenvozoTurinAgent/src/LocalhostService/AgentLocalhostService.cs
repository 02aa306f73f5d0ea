/*
 * Serves the local agent's operations: reading a glucose device or transmitter and uploading its
 * data to a REST server, plus serial-port discovery, transmitter connection, firmware-version
 * queries and register reads for diagnostic logs. ReadAndUploadDeviceData carries the main path.
 * It gets a bearer token by password grant, turns the device-type string into an adaptor through
 * GetDeviceAdaptor and reads the record arrays, optionally saving the session and collecting
 * sensor IDs. It then looks up the user's numeric ID by email and posts the arrays base64-encoded
 * as JSON. The port methods work on Transmitter.Port, either directly or through the
 * ReaderSerialPort field, and the bootloader handler fills a shared buffer and signals through the
 * gotMessage and error fields. Most methods report through the progress form reached from
 * AppGlobals.agentFormPtr, so that form must exist before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml;

using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.Serialization;

using System.Diagnostics;
using System.Xml.XPath;
using System.Reflection;
using System.Threading;
using System.Collections.Concurrent;

using System.Globalization;
using Renvozo.Turin.USB;
using Renvozo.Turin.USB.OBRIDEX.Responses;
using System.Security.Cryptography.X509Certificates;

using RestSharp;
using Renvozo.Turin.Agent.Utility;
using System.Configuration;
using RestSharp.Serializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Renvozo.Turin.Agent.LocalhostService;
using Renvozo.Turin.Agent.LocalhostService.Responses;
using Renvozo.Turin.Agent.Properties;
using Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors;
using Renvozo.Turin.Model.Enumerations;
using Renvozo.Turin.USB.OBRIDEX;

using ResponseStatus = CommunicationCommonLibrary.Util.ResponseStatus;


namespace Renvozo.Turin.Agent.LocalhostService
{
    /// <summary>
    /// Holds the per-instance state that the service methods share: the bearer token and last REST
    /// request and response, the bootloader frame buffer with its flags, and counters used to
    /// estimate download progress. Each call overwrites these fields, so overlapping calls on one
    /// instance see each other's values.
    /// </summary>
    public class AgentLocalhostService : IAgentLocalhostService
    {
        #region Globals

        private string _study = "0DMS";
        private string _siteNo = "00";


        /// <summary>
        /// Captures the value of Transmitter.Port when the instance is created; the configure, open
        /// and bootloader methods here act through this field, while the connection methods go
        /// through Transmitter directly.
        /// </summary>
        public TransmitterPort ReaderSerialPort = Transmitter.Port;

        // These are local to DMSTransmitter
        private String port = "";

        private string _logFolderPath = "C:\\DMSTransmitterLogs";

        //Parameter
        public byte[] configBytes = new byte[12];
        private string csvHeader = "";

        /// <summary>
        /// Initial rate taken from the first entry of TransmitterHelper.Baudrates.
        /// </summary>
        private int baud = TransmitterHelper.Baudrates[0];   // Default when new transmitter.. for download


        /// <summary>
        /// Receives one bootloader frame at a time; its 1024-byte length matches the ReadBufferSize
        /// set on the port and is the overflow limit checked in
        /// ReaderSerialPort_BootloaderDataReceived.
        /// </summary>
        private byte[] bufferReceivedBoot = new byte[1024];

        /// <summary>
        /// Drives the timed progress animation shown while the upload request runs; see
        /// InitializeMyTimer and IncreaseProgressBar.
        /// </summary>
        private System.Windows.Forms.Timer time = new System.Windows.Forms.Timer();

        private string firmwareversion_str = String.Empty;


        /// <summary>
        /// Set to true when the bootloader handler returns, whether it ended on a complete frame or
        /// on an error, so a waiting caller must also check error.
        /// </summary>
        public bool gotMessage;

        /// <summary>
        /// Set by the bootloader handler on a read exception or a full buffer; while it stays true,
        /// later DataReceived events return at once with gotMessage set and read nothing.
        /// </summary>
        public bool error;

        public static bool timedOut;

        /// <summary>
        /// Both clients are built from app settings when the instance is created; client carries
        /// the user-ID lookup and the event upload, token_client the token request.
        /// </summary>
        public RestClient client = new RestClient(ConfigurationManager.AppSettings["RestApiUploadURL"]);
        public RestClient token_client = new RestClient(ConfigurationManager.AppSettings["USIAMToken"]);

        private bool parsed = false;

        public byte[][] pagesReadyTobeSent;

        public byte[] bytes;

        /// <summary>
        /// Bearer token from the last successful token request in ReadAndUploadDeviceData, sent as
        /// "Bearer " + token on the later requests of the same call.
        /// </summary>
        public string token = "";

        /// <summary>
        /// Write position in bufferReceivedBoot, reset to 0 at the start of every handler call.
        /// </summary>
        private int bufferIndex;

        /// <summary>
        /// Progress estimates: totalRegistersToDownload feeds the register term of
        /// GetTotalBlocksToDownload, and DownloadRegisters lowers it by one and
        /// totalBlocksToDownload by 0.1 per register read, matching ten registers per block.
        /// </summary>
        private double totalBlocksToDownload = 0;
        private int totalRegistersToDownload = 0;

        private ProgressStatus bProgressStatus;

        private BackgroundWorker bgWorkerRegister;

        public string strOffset;
        public string strGlucose;
        public string strSensor;


        public string strRestString;
        public string strJsonString;

        /// <summary>
        /// Request and response objects are stored in fields and replaced on every call of
        /// ReadAndUploadDeviceData; content holds the body of the most recent response.
        /// </summary>
        public RestRequest request;
        public RestRequest request_token;
        public RestRequest request_userid;

        public IRestResponse response;

        public IRestResponse response_token;
        public string content;

        #endregion

        #region DeviceManager/Transmitter methods

        /// <summary>
        /// Maps a device type to a new adaptor that ReadAndUploadDeviceData then owns and disposes.
        /// RocheMeter needs no settings; OBRIDEXMeter uses the Comport setting or, when
        /// AutodetectComport is true, the first port found by GetSerialPortNames; OBRIDEXFile asks
        /// the user for a session file in a modal dialog. Any other type is logged and raises an
        /// Exception.
        /// </summary>
        protected static IDeviceAdaptor GetDeviceAdaptor(DeviceType deviceType, params string[] args)
        {
            if (Log.Logger.IsDebugEnabled)
            {
                Log.Logger.Debug(string.Format(@"GetDeviceAdaptor: deviceType = {0}", deviceType.ToString()));
            }

            switch (deviceType)
            {
                case DeviceType.RocheMeter:
                    Log.Logger.Debug(@"GetDeviceAdaptor: Roche Meter selected");
                    return new RocheACUCDeviceAdaptor();

                case DeviceType.OBRIDEXMeter:
                    Log.Logger.Debug(@"GetDeviceAdaptor: OBRIDEX Meter selected");
                    // Read before the autodetect check, so it is replaced only when autodetect is
                    // on.
                    string comport = ConfigurationManager.AppSettings[@"Comport"];

                    bool autodetectComport;
                    // bool.TryParse ignores case and surrounding spaces, so "True" or " false "
                    // parse, while a missing value or another word such as "yes" falls back to
                    // false.
                    if (!bool.TryParse(ConfigurationManager.AppSettings[@"AutodetectComport"], out autodetectComport))
                        autodetectComport = false;
                    if (autodetectComport)
                    {
                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(@"GetDeviceAdaptor: OBRIDEX Autodetect COM port = true");
                        }
                        // Takes the first port in the scanner's order without checking what device
                        // is on it; an empty list raises HIDDeviceNotFoundException.
                        var comports = GetSerialPortNames();
                        if (comports.Length == 0)
                        {
                            throw new HIDDeviceNotFoundException(@"Could not autodetect comport for device");
                        }
                        comport = comports[0];
                    }
                    else
                    {
                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(@"GetDeviceAdaptor: OBRIDEX Autodetect COM port = false");
                        }
                    }

                    // Reached with null when autodetect is off and no Comport setting exists, or
                    // with a blank value from either source; both end in a generic Exception
                    // carrying the invalid-port message.
                    if (string.IsNullOrWhiteSpace(comport))
                    {
                        Log.Logger.Error(@"GetDeviceAdaptor: " + TurinAgentRes.Message_InvalidCOMPort);
                        throw new Exception(TurinAgentRes.Message_InvalidCOMPort);
                    }
                    else
                    {
                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(@"GetDeviceAdaptor: Setting up OBRIDEXReaderDeviceAdaptor on comport " + comport);
                        }
                    }

                    return new OBRIDEXReaderDeviceAdaptor(comport);

                case DeviceType.OBRIDEXFile:
                    Log.Logger.Debug(@"GetDeviceAdaptor: OBRIDEX File selected");
                    // The dialog blocks until closed; only OK yields an adaptor for the chosen
                    // path, while Cancel or closing the dialog falls through to the exception
                    // below.
                    OpenFileDialog selectFileDialog = new OpenFileDialog
                    {
                        Title = "Please Select a Quarorel Transmitter Session File",
                        InitialDirectory = @"c:\",
                        Filter = @"txt files (*.txt)|*.txt|All files (*.*)|*.*",
                        RestoreDirectory = true
                    };

                    if (selectFileDialog.ShowDialog() == DialogResult.OK)
                        return new OBRIDEXFileDeviceAdaptor(selectFileDialog.FileName);

                    throw new Exception(@"You must select a file to complete the operation");

            }

            // Reached only for DeviceType values without a case above, since every handled case
            // returns or throws.
            Log.Logger.Error(@"GetDeviceAdaptor: " + TurinAgentRes.Message_InvalidDeviceID);
            throw new Exception(TurinAgentRes.Message_InvalidDeviceID);
        }

        #endregion


        #region methods

        public GetAgentInfoResponse GetAgentInfo()
        {
            if (Log.Logger.IsDebugEnabled)
            {
                Log.Logger.Debug(@"GetAgentInfo()");
            }

            GetAgentInfoResponse agentInfo = new GetAgentInfoResponse
            {
                AgentVersion = string.Format(@"v{0}", Assembly.GetExecutingAssembly().GetName().Version)
            };

            if (Log.Logger.IsDebugEnabled)
            {
                Log.Logger.Debug(@"GetAgentInfo(): GetAgentInfoResponse = " + agentInfo.AgentVersion);
            }

            return agentInfo;
        }


        //Check if should be added to the list of serial ports
        public bool serialGood()
        {
            bool serialPortOpen = false;

            if (ReaderSerialPort.IsOpen)
                return true;

            try
            { ReaderSerialPort.Open(); }
            catch (Exception) { return serialPortOpen; }

            serialPortOpen = ReaderSerialPort.IsOpen;

            return serialPortOpen;
        }


        /// <summary>
        /// Modal error box; the caller continues only after the user presses OK.
        /// </summary>
        public void errorOccurred()
        {
            System.Windows.Forms.MessageBox.Show("An error occurred during the communication to the Reader.\r\nPlease check the connection.", "Error",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reads one bootloader frame byte by byte into bufferReceivedBoot until an unescaped
        /// terminator (value 4) arrives, then sets gotMessage. ReadByte blocks, so the handler can
        /// stay inside one event until the frame completes, a read fails or the buffer fills.
        /// </summary>
        public void ReaderSerialPort_BootloaderDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte b = 0;
            bool exit = false;
            bufferIndex = 0;

            while (!exit && !error)
            {
                try
                {
                    b = (byte)ReaderSerialPort.ReadByte();
                }
                catch
                {
                    error = true;
                }

                // The index starts at 0 for each frame; a full buffer without a terminating byte
                // sets the error flag and ends the loop. On a read failure
                // the last byte is stored again before the loop ends on the error flag.
                if (bufferIndex >= bufferReceivedBoot.Length)
                {
                    error = true;
                    break;
                }
                bufferReceivedBoot[bufferIndex++] = b;

                // A terminator counts only if the run of ENQ bytes (5) right before it has even
                // length, an odd count meaning the last ENQ escapes it. Examples: ..., 0x41, 4 has
                // zero ENQs and ends the frame; ..., 0x41, 5, 4 has one and reading continues;
                // ..., 0x41, 5, 5, 4 has two and ends it. The scan stops before index 0, so a
                // terminator in the first two positions, or one preceded only by ENQs back to
                // index 1, never ends the frame.
                if (b == 4)
                {
                    int numEnq = 0;
                    // count number of ENQ that is behind us
                    for (int i = bufferIndex - 2; i > 0; i--)
                    {
                        if (bufferReceivedBoot[i] == 5)
                        {
                            numEnq++;
                        }
                        else
                        {
                            if (numEnq % 2 == 0)
                            {
                                exit = true;
                            }

                            break;
                        }
                    }
                }
            }

            // Also set after an error exit, so this flag alone does not mean a valid frame.
            gotMessage = true;
        }

        /// <summary>
        /// Sets 38400 baud, 8 data bits, no parity, one stop bit and no handshake, and attaches the
        /// bootloader handler. It neither opens the port nor removes earlier handlers, so each
        /// extra call adds another subscription and the handler then runs once per subscription.
        /// </summary>
        public void ReaderSerialPortConfigureForBootLoader(string port)
        {
            ReaderSerialPort.PortName = port;
            ReaderSerialPort.BaudRate = 38400;
            ReaderSerialPort.DataBits = 8;
            ReaderSerialPort.Parity = Parity.None;
            ReaderSerialPort.StopBits = StopBits.One;
            ReaderSerialPort.Handshake = Handshake.None;
            ReaderSerialPort.ReadBufferSize = 1024;
            ReaderSerialPort.ReceivedBytesThreshold = 1;
            ReaderSerialPort.DataReceived += new SerialDataReceivedEventHandler(ReaderSerialPort_BootloaderDataReceived);
        }


        /// <summary>
        /// Same line settings at 57600 baud for normal use, without attaching any handler or
        /// opening the port.
        /// </summary>
        public void ReaderSerialPortConfigure(string port)
        {
            ReaderSerialPort.PortName = port;
            ReaderSerialPort.BaudRate = 57600; // This is the default Phoenix baudrate
            ReaderSerialPort.DataBits = 8;
            ReaderSerialPort.Parity = Parity.None;
            ReaderSerialPort.StopBits = StopBits.One;
            ReaderSerialPort.Handshake = Handshake.None;
            ReaderSerialPort.ReadBufferSize = 1024;
            ReaderSerialPort.ReceivedBytesThreshold = 1;
        }

        /// <summary>
        /// Does nothing when Transmitter.Port reports a connected transmitter; otherwise tries
        /// OpenPort with the port field, which GetCurrentFirmwareVersion sets and which is an empty
        /// string before that.
        /// </summary>
        public void EnableDisableControls()
        {
            bool bCommandEnable = false;

            if (Transmitter.Port.IsTransmitterConnected())
                bCommandEnable = true;

            if (bCommandEnable)
            {
                return;
            }
            OpenPort(port);
        }  // EnableDisableControl

        /// <summary>
        /// Lists every serial port the ST32PortScanner reports, by name, without probing them;
        /// ConnectToTransmitter then tries each in turn. Produces the same list as
        /// GetSerialPortNames.
        /// </summary>
        private String[] GetPhoenixPortNames()
        {
            var lstOfPorts = new List<string>();

            ST32PortScanner ST32Search = new ST32PortScanner();
            ST32Search.GetAllSerialPorts(false);
            List<COMPortInfo> AllPorts = ST32Search.Ports;

            for (int i = 0; i < AllPorts.Count; i++)
                lstOfPorts.Add(AllPorts[i].Name);

            return lstOfPorts.ToArray();
        }

        /// <summary>
        /// Static so the static GetDeviceAdaptor can call it; also polled after every register in
        /// DownloadRegisters, where an empty list is taken as the transmitter being unplugged.
        /// </summary>
        public static String[] GetSerialPortNames()
        {
            var lstOfPorts = new List<string>();

            ST32PortScanner ST32Search = new ST32PortScanner();
            ST32Search.GetAllSerialPorts(false);
            List<COMPortInfo> AllPorts = ST32Search.Ports;

            for (int i = 0; i < AllPorts.Count; i++)
                lstOfPorts.Add(AllPorts[i].Name);

            return lstOfPorts.ToArray();
        }

        /// <summary>
        /// Returns true unless Open throws one of the caught exceptions that set false. A null
        /// target leaves the port untouched and returns true, and an InvalidOperationException is
        /// swallowed with true as well. ArgumentOutOfRangeException must be caught before
        /// ArgumentException because it derives from it.
        /// </summary>
        public bool OpenPort(string targetPort)
        {
            bool bStatus = true;

            try
            {
                if (targetPort != null)
                {
                    ReaderSerialPort.PortName = targetPort;
                    ReaderSerialPort.Open();
                }
            }
            catch (UnauthorizedAccessException)
            {
                bStatus = false;
            }
            catch (ArgumentOutOfRangeException)
            {
                bStatus = false;
            }
            catch (ArgumentException)
            {
                bStatus = false;
            }
            catch (IOException)
            {
                bStatus = false;
            }
            catch (System.InvalidOperationException)
            {
            }
            return bStatus;
        }

        /// <summary>
        /// Sets a 1 ms interval and starts the timer; a Windows Forms timer ticks through the UI
        /// message loop, so ticks arrive no faster than that loop delivers them. Each call attaches
        /// IncreaseProgressBar again, so a second call doubles the increments per tick.
        /// </summary>
        private void InitializeMyTimer()
        {
            // Use the Interval and Tick properties to specify the interval and the 
            // method to call.
            time.Interval = 1; //1 ms
            time.Tick += new EventHandler(IncreaseProgressBar);
            time.Start();
        }


        /// <summary>
        /// Adds one step per tick and stops the timer once Value equals Maximum; with the maximum
        /// of 3000 set before upload, that is 3000 ticks. The bar therefore measures elapsed time,
        /// not upload progress.
        /// </summary>
        private void IncreaseProgressBar(Object sender, EventArgs e)
        {
            AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Increment(1);
            AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Refresh();
            if (AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Value == AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Maximum)
                time.Stop();
        }


        // Retrieve the firmware file from the server
        public string getFileFromServer()
        {
            // Returned unchanged when the request fails.
            string fullFilename = "N/A";

            try
            {
                WebRequest req = WebRequest.Create(@"https://staging.dms.example/Firmware/Novara-release.hex");
                // The whole response body is read as text into fullFilename, so on success the
                // return value is the content of the downloaded file rather than a file name; any
                // exception shows the server-error text and returns "N/A".
                WebResponse resp = req.GetResponse();
                Stream dataStream = resp.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);

                fullFilename = reader.ReadToEnd();

                reader.Close();
            }
            catch (Exception e)
            {
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_ServerError, false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
            }
            return fullFilename;
        }

        /// <summary>
        /// Connects the transmitter on the first listed port and asks for its software version.
        /// Returns "Transmitter_Not_Connected" when no port is listed and an empty string when
        /// connecting fails. The port's own DataReceived handler is detached first and not
        /// reattached here.
        /// </summary>
        public string GetCurrentFirmwareVersion()
        {
            Transmitter.Port.DataReceived -= new SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);

            string[] ports = AgentLocalhostService.GetSerialPortNames();

            if (ports.Length == 0)
            {
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
                return "Transmitter_Not_Connected";
            }

            // Always consider the FIRST transmitter connected. Empty and non-responding ports
            // don't seem to be an issue during this phase of the code (it makes the connectreader process WAY longer)
            port = ports[0];

            if (ConnectReader(port))
            {
                // Get firmware version on the transmitter
                return QuickCommands.GetReaderSoftwareVersion();
            }
            else
                return "";
        }

        /// <summary>
        /// Treats only PORT_OPEN_FAILED or an exception from ConnectTransmitter as failure; every
        /// other status counts as connected. ConnectReader below applies the same rule.
        /// </summary>
        public bool ConnectToReader(string port)
        {
            try
            {
                PortStatus status = PortStatus.PORT_OPEN_FAILED;
                status = Transmitter.ConnectTransmitter(port);
                if (status == PortStatus.PORT_OPEN_FAILED)
                {
                    return false;
                }
                else if (status == PortStatus.PORT_OPEN_FAILED)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries every listed port in order and keeps the first that connects, stopping there; with
        /// no ports it warns the user and returns false without trying any.
        /// </summary>
        private bool ConnectToTransmitter()  
        {
            string[] ports = GetPhoenixPortNames(); // Since some transmitters don't come up as Mbed, just grab them all

            if (ports.Length == 0)
            {
                MessageBox.Show("Transmitter is not connected, please try again.", "Transmitter Not Connected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            bool bResult = false;
            foreach (string p in ports)
            {
                bResult = ConnectToReader(p);  // Once we are sure that a transmitter has been connected we use it
                if (bResult) break;
            }
            return bResult;
        }

        /// <summary>
        /// Same result rule as ConnectToReader; used by GetCurrentFirmwareVersion.
        /// </summary>
        public bool ConnectReader(string port)
        {
            try
            {
                PortStatus status = PortStatus.PORT_OPEN_FAILED;
                status = Transmitter.ConnectTransmitter(port);

                if (status == PortStatus.PORT_OPEN_FAILED)
                {
                    return false;
                }
                else if (status == PortStatus.PORT_OPEN_FAILED)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        // Convert byte to string - for uploading as json
        private string ToJsonString( byte[] bytes)
        {
            string jsonstring = string.Empty;

            foreach(byte b in bytes)
            {
                jsonstring += ((char)b).ToString();
            }

            return jsonstring;
        }

        /// <summary>
        /// One byte per char; Convert.ToByte throws OverflowException for any char above 255, so
        /// only strings whose chars are all at most 255, such as those from ConvertToString,
        /// convert. A null input throws.
        /// </summary>
        public static byte[] ConvertToByteArray(string input)
        {
            return input.Select(Convert.ToByte).ToArray();
        }
        /// <summary>
        /// Inverse of ConvertToByteArray: each byte becomes the char with the same code.
        /// </summary>
        public static string ConvertToString(byte[] bytes)
        {
            return new string(bytes.Select(Convert.ToChar).ToArray());
        }

        /// <summary>
        /// Runs the full read-and-upload path in a fixed order, each failure ending the call: get a
        /// token, parse the device type, read the device through its adaptor, then look up the user
        /// ID and post the data. Returns false after showing a message on any failure, and true
        /// both when the server answers the upload, accepted or not, and when the device has no
        /// records.
        /// </summary>
        public bool ReadAndUploadDeviceData(string userName, string pw, string deviceType, string serverUploadURL, bool updateMeterDateTime)
        {
            try
            {
                // Password-grant token request with a 600000 ms (ten-minute) timeout. A network
                // error, a body that is not JSON or a body without access_token all land in the
                // catch and are reported as a bad user name or password.
                request_token = new RestRequest(ConfigurationManager.AppSettings["RequestToken"], Method.POST);
                request_token.Timeout = 600000;

                request_token.AddParameter("grant_type", "password");
                request_token.AddParameter("username", userName);
                request_token.AddParameter("password", pw);
                request_token.AddParameter("client_id", "YOUR_CLIENT_ID");
                request_token.AddParameter("client_secret", "YOUR_CLIENT_SECRET");

                response_token = token_client.Execute(request_token);
                content = response_token.Content;

                JObject jo = JObject.Parse(content);
                token = jo["access_token"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(TurinAgentRes.Invalid_Username_Password);
                return false; // We're not doing anything unless we have a valid token
            }

            DeviceType devType;
            // Runs after the token request, so an unknown type still costs a login. Enum.TryParse
            // is case-sensitive and also accepts numeric strings, so a value such as "7" parses
            // even when no member has that value, and GetDeviceAdaptor then throws for it.
            if (!Enum.TryParse(deviceType, out devType))
            {
                Log.Logger.Error(@"Invalid DeviceType:" + deviceType);
                return false;
            }

            try
            {
                string deviceID, deviceName;
                byte[][] eventsData;
                // The using block disposes the adaptor on every exit, including the early return
                // for no records and any exception; the upload below runs after disposal on the
                // eventsData already read.
                using (IDeviceAdaptor deviceAdaptor = GetDeviceAdaptor(devType))
                {
                    deviceAdaptor.SetProgressBarForm(AppGlobals.agentFormPtr.progressBarForm);

                    // The adaptor is connected and initialised before any query, and the record
                    // count, algorithm version and firmware version are read, the latter two into
                    // AppGlobals, before the data itself.
                    deviceAdaptor.Connect();
                    deviceAdaptor.Init();

                    deviceName = deviceAdaptor.GetDeviceName();
                    deviceID = deviceAdaptor.GetDeviceID();

                    int nRecords = deviceAdaptor.GetDeviceNumberOfRecords();
                    AppGlobals.AlgorithmFormatVersion = deviceAdaptor.GetAlgorithmFormatVersion();
                    AppGlobals.FWVERSION = deviceAdaptor.GetFullFirmwareVersion();
                    // No records is not an error: the progress form is hidden, a topmost warning
                    // is shown and the call returns true with nothing uploaded.
                    if (nRecords == 0)
                    {
                        AppGlobals.agentFormPtr.progressBarForm.Hide();
                        MessageBox.Show(new Form() { TopMost = true }, TurinAgentRes.Message_DeviceNoEvents,
                                          TurinAgentRes.Message_NoEvents, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    // Sized to the record count plus one; the adaptor received the form above, and
                    // this method itself adds one step after the data read.
                    AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(nRecords + 1);

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format(@"ReadAndUploadDeviceData: Checking previous uploads for userID = {0}, deviceName = {1}, deviceID {2}", userName, deviceName, deviceID));
                    }

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(
                            string.Format(
                                @"ReadAndUploadDeviceData: Checking previous resume points for userID = {0}, deviceName = {1}, deviceID {2}",
                                userName, deviceName, deviceID));
                    }

                    // Resume-point support is only logged; nothing below depends on it.
                    if (deviceAdaptor is IDeviceResumePointSettable)
                    {
                        Log.Logger.Debug(@"ReadAndUploadDeviceData: Device supports resume points");
                    }
                    else
                    {
                        Log.Logger.Debug(@"ReadAndUploadDeviceData: Device does NOT support resume points");
                    }

                    // The upload code reads entries 0 to 4 of this array as offset,
                    // sensor-glucose, meter-glucose, patient and alert data; the array needs at
                    // least five entries and entry 0 must be non-null, while entries 1 to 4 may be
                    // null.
                    eventsData = deviceAdaptor.GetDeviceData(AppGlobals.AlgorithmFormatVersion);   // Retrieves all, filters are not supported in USI version
                    AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();


                    if (deviceAdaptor is OBRIDEXReaderDeviceAdaptor)
                    {
                        // Session saving applies only to the serial reader adaptor and only when
                        // OBRIDEXReaderSaveSession parses as true.
                        bool isSaveSession;
                        if (!bool.TryParse(ConfigurationManager.AppSettings[@"OBRIDEXReaderSaveSession"], out isSaveSession))
                            isSaveSession = false;

                        if(isSaveSession)
                        {
                            string path = ConfigurationManager.AppSettings[@"OBRIDEXReaderSaveSessionDirectory"];

                            // A failed CreateDirectory only logs a warning; the Exists check that
                            // follows decides whether to save or to tell the user the path does
                            // not exist. A null setting makes CreateDirectory throw and Exists
                            // return false.
                            try
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            catch(Exception ex)
                            {
                                Log.Logger.Warn(@"Cannot create folder " + path, ex);
                            }

                            if(System.IO.Directory.Exists(path))
                            {
                                OBRIDEXFileDeviceAdaptor.SaveSession(eventsData, path);
                            }
                            else
                            {
                                Log.Logger.Warn(string.Format(TurinAgentRes.Message_Path_Does_Not_Exists, path));
                                MessageBox.Show(string.Format(TurinAgentRes.Message_Path_Does_Not_Exists, path), TurinAgentRes.Message_Error, MessageBoxButtons.OK);
                            }
                            
                        }
                    }


                    bool isPerformSensorCheck;
                    if (!bool.TryParse(ConfigurationManager.AppSettings[@"OBRIDEXPerformSensorCheck"], out isPerformSensorCheck))
                        isPerformSensorCheck = false;

                    // Applies to every device type, not only the reader. The sensor-glucose entry
                    // is parsed, its record count is End - Start + 1, and each record is a 27-byte
                    // slice: Start 10 and End 12 give three records at bytes 0-26, 27-53 and
                    // 54-80. The HashSet keeps each sensor ID once.
                    if (isPerformSensorCheck)
                    {
                        HashSet<uint> sensorIDList = new HashSet<uint>();

                        SensorGlucoseReadLogResponse response = Response.Factory<SensorGlucoseReadLogResponse>(eventsData[1]);
                        int count2 = (int)(response.EndRecordNumber - response.StartRecordNumber + 1);

                        for (int i = 0; i < count2; i++)
                        {
                            SensorGlucoseEvent sgEventData = SensorGlucoseEvent.Factory(
                                response.SensorGlucoseData.Skip(i * 27).Take(27).ToArray());

                            sensorIDList.Add(sgEventData.SensorID);
                        }

                        // IDs are sorted numerically before being turned into invariant-culture
                        // strings; the Remove call drops an entry equal to userName if one exists.
                        var sensorIDsStr = sensorIDList.OrderBy(s => s).Select(s => s.ToString(CultureInfo.InvariantCulture)).ToList();

                        sensorIDsStr.Remove(userName);

                    }
                }

                // Upload GetDeviceData
                try
                {

                    // Hex dump built only when debug logging is on: one line per entry, each byte
                    // as two hex digits and a space (10 becomes "0A "), and "null" for an absent
                    // entry.
                    if (Log.Logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine();
                        foreach (var a in eventsData)
                        {
                            if (a == null)
                                sb.AppendLine("null");
                            else
                            {
                                foreach (var b in a)
                                    sb.Append(b.ToString("X2") + " ");
                                sb.AppendLine();
                            }
                        }
                        Log.Logger.Debug(string.Format(@"ReadAndUploadDeviceData: UploadDeviceEvents: eventsData = {0}", sb));
                    }

                    // From here the bar is driven by the timer, not by real progress.
                    AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(3000);
                    this.InitializeMyTimer();

                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_Wait_DataSyncInProgress, false, false);
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();

                    // Looks up the numeric user ID by email with the bearer token; the body must
                    // be a bare integer such as "1042", since Int32.Parse throws on anything else
                    // and the catch below then reports the upload as failed.
                    request_userid = new RestRequest(ConfigurationManager.AppSettings["RequestUserIDByEmail"], Method.GET);
                    request_userid.Timeout = 600000;

                    request_userid.AddHeader("authorization", "Bearer " + this.token);
                    request_userid.AddQueryParameter("email", userName);

                    response = client.Execute(request_userid);
                    content = response.Content;

                    var jsonObj = new RestJsonStruct();

                    // deviceType is stored as the string the caller passed, not as the parsed
                    // enum.
                    jsonObj.userID = Int32.Parse(content);
                    jsonObj.deviceType = deviceType;
                    jsonObj.deviceName = deviceName;
                    jsonObj.deviceID = deviceID;
                    jsonObj.algorithmVersion = AppGlobals.AlgorithmFormatVersion;
                    jsonObj.fwVersion = AppGlobals.FWVERSION;

                    // unpack byte[][] eventsData into jsonObj.offsetBytes, jsonObj.sgBytes, jsonObj.mgBytes, jsonObj.patientBytes, jsonObj.alertBytes
                    jsonObj.offsetBytes = Convert.ToBase64String(eventsData[0]);

                    if (eventsData[1] != null)
                        jsonObj.sgBytes = Convert.ToBase64String(eventsData[1]);

                    if (eventsData[2] != null)
                        jsonObj.mgBytes = Convert.ToBase64String(eventsData[2]);

                    if (eventsData[3] != null)
                        jsonObj.patientBytes = Convert.ToBase64String(eventsData[3]);

                    if (eventsData[4] != null)
                        jsonObj.alertBytes = Convert.ToBase64String(eventsData[4]);

                    // strJsonString keeps a serialized copy; the request body itself is produced
                    // by RestSharp's serializer from jsonObj through AddBody.
                    strJsonString = JsonConvert.SerializeObject(jsonObj);

                    request = new RestRequest(ConfigurationManager.AppSettings["RestApiPutDeviceEvents"], Method.POST);
                    request.Timeout = 600000;

                    request.AddHeader("authorization", "Bearer " + this.token);
                    request.RequestFormat = DataFormat.Json;
                    request.AddBody(jsonObj);
                    
                    response = client.Execute(request);
                    content = response.Content;

                    // The reply is a bracketed list of integers: "[0,25,3]" becomes { 0, 25, 3 },
                    // where 0 means saved and the next two values feed the summary message. An
                    // empty or non-numeric body throws FormatException, and a success reply with
                    // fewer than three values throws on indexing; both reach the catch below.
                    content = content.Trim(new char[] {'[', ']'});
                    int[] iresult = content.Split(',').Select(n => Convert.ToInt32(n)).ToArray();

                    // iresult[0] = UploadResult: 0 = OK

                    // result from server
                    if (iresult[0] == 0)
                    {
                        Log.Logger.Debug(@"ReadAndUploadDeviceData: UploadDeviceEvents return = AgentServerServiceResult.DataSaved");

                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(string.Format(TurinAgentRes.Message_Format_EventsUploadSummary, iresult[1], iresult[2]), false, false);
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();

                        // The agent keeps running: exiting here would close the host (FormClosing)
                        // before this call's reply reaches the web page.
                        MessageBox.Show(string.Format(TurinAgentRes.Message_Format_EventsUploadSummary, iresult[1], iresult[2]));
                    }
                    else
                    {
                        // A non-zero result code is logged and shown on the progress form, but the
                        // method still returns true.
                        Log.Logger.Error(@"ReadAndUploadDeviceData: UploadDeviceEvents return = " + iresult[0].ToString());
                        
                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_EventsNotUploaded, false, false);
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                    }
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Logger.Error(@"ReadAndUploadDeviceData: Exception caught during UploadDeviceEvents", ex);

                    MessageBox.Show(new Form() { TopMost = true }, TurinAgentRes.Message_EventsNotUploaded, TurinAgentRes.Message_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (HIDDeviceException hex)
            {
                Log.Logger.Error(@"ReadAndUploadDeviceData: HIDDeviceException caught", hex);
                MessageBox.Show(new Form() { TopMost = true }, string.Format(TurinAgentRes.Message_Format_HIDDeviceExceptionType, hex.GetType().Name), TurinAgentRes.Message_DeviceError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                Log.Logger.Error(@"ReadAndUploadDeviceData: Exception caught", ex);

                MessageBox.Show(new Form() { TopMost = true }, string.Format(@"{0}: {1}", TurinAgentRes.Message_Error, ex.Message), TurinAgentRes.Message_DeviceError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }


        /// <summary>
        /// Connects to the first responding transmitter via ConnectToTransmitter and returns
        /// whether one was found; an exception is shown in a message box and gives false.
        /// </summary>
        public bool DownloadDeviceData(string userName, string pw, string deviceType, string siteUrl)
        {
            try
            {
                return ConnectToTransmitter();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;

        }

        /// <summary>
        /// Uploads the file named by fileName to siteUrl + "//Upload.aspx" with WebClient and, once
        /// the success message is closed with OK, asks the application to exit. Application.Exit
        /// returns to its caller, so the delete at the end runs after both the success and the
        /// failure path; only the no-internet return skips it. File.Delete is outside the try, so
        /// an error there propagates to the caller.
        /// </summary>
        public void UploadFile_DMSServer(string file, string fileName, string siteUrl)
        {
            try
            {
                // Don't bother with uploading logs until we are connected to Internet
                if (!AppGlobals.CheckInternetConnectivity())
                {
                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(
                        TurinAgentRes.Message_NoInternetConnection, false, false);
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();
                    AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                    MessageBox.Show(TurinAgentRes.Message_NoInternetConnection);
                    return;
                }

                // Upload Agent file to file server for analysis if needed

                WebClient Client = new WebClient();

                //Upload Batch File
                Client.UploadFile(siteUrl + @"//Upload.aspx", fileName); // To BackOffice site

                // Success is reported twice, on the progress form and in a message box, and the
                // form's buttons are re-enabled before the box appears.
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadSuccess, false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();

                // Once done we enable all forms
                AppGlobals.agentFormPtr.enableDisableButtons(true);

                if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadSuccess) == DialogResult.OK)
                    Application.Exit();
            }
            catch (Exception)
            {
                // Any upload error shows a connection hint and also asks the application to exit.
                MessageBox.Show("Error occurred during the diagnostic log upload. Please ensure the transmitter is securely connected.");
                Application.Exit();
            }

            // Delete the text file we just created - avoid the accumulation of .txts
            File.Delete(fileName);

        }

        /// <summary>
        /// Calculates the total number of download blocks needed to read from the transmitter
        /// </summary>
        /// <returns></returns>
        private double GetTotalBlocksToDownload()
        {
            // First 8 download blocks (registers are single)
            long download_blocks = (long)Math.Ceiling((decimal)(totalRegistersToDownload - 8) / 10) + 8;
            // Register term: registers 1 to 8 count one block each and the rest are grouped ten
            // per block, so 28 registers give 8 + ceil(20 / 10) = 10 blocks, and 8 or fewer
            // registers give 8.
            ushort downloadBlockSize;
            uint firstRecordNumber;
            uint lastRecordNumber;

            // Offset command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG, 0);
            // Each log adds ceil((last - first) / blockSize): first 0, last 250 and block size 100
            // give ceil(2.5) = 3 blocks. The subtraction is unsigned, so it expects last to be at
            // least first, and a block size of 0 throws DivideByZeroException.
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // SG command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // User event command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // Cal event command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // Alert event command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_ALERT_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_ALERT_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // TRM event command
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // Battery data line download count
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_BATTERY_LOG, 0);
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_BATTERY_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize);

            // Historical log download count. Variable only upload 3 blocks
            downloadBlockSize = Helper.GetDownloadBlockSize(CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG, 0);
            // This log is divided by 3 as well: the same 0, 250 and 100 give ceil(2.5 / 3) =
            // ceil(0.83) = 1 block.
            DownloadCommands.GetFirstLastRecordNumber(CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG, firmwareversion_str, out firstRecordNumber, out lastRecordNumber);
            download_blocks = download_blocks + (long)Math.Ceiling((decimal)(lastRecordNumber - firstRecordNumber) / (decimal)downloadBlockSize / 3);

            return download_blocks;
        }


        /// <summary>
        /// Folds a response status into the caller's flags: OK marks data available, NO_DATA
        /// changes nothing, and any other status sets ERROR while leaving bDataAvailable as it was.
        /// The ref parameter shadows the field of the same name, so the field itself is untouched.
        /// </summary>
        private void CheckResponseStatus(ResponseStatus respStatus, ref bool bDataAvailable, ref ProgressStatus bProgressStatus)
        {
            if (respStatus == ResponseStatus.OK)
            {
                bDataAvailable = true;
                return;
            }

            if (respStatus == ResponseStatus.NO_DATA)
                return;

            bProgressStatus = ProgressStatus.ERROR;
            return;
        } // CheckResponseStatus

        /// <summary>
        /// Sends a large-segment memory read for the given address, encoded as a four-byte field.
        /// The port's DataReceived handler is detached first and stays detached until
        /// ReadResponseBytes_RawSensorBytes reattaches it in its finally block, so the two are
        /// called as a pair. Exceptions are swallowed, so a failed send shows up only as an absent
        /// reply.
        /// </summary>
        private void SendCommandBytes(string startingAddress)
        {
            try
            {
                Transmitter.Port.DataReceived -= new SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
                ICommand memDump = CommandFactory.GetCommand(CommandID.CMD_GET_LARGE_SEGMENT_DATA_MEMORY);
                memDump.AddField((object)startingAddress, CommandFieldType.QuadByteField);
                byte[] commandBytes = memDump.GetCommandBytes();
                Transmitter.SendTCPMessage(commandBytes, 0, commandBytes.Count<byte>());
            }
            catch (Exception)
            {
            }
        } // SendCommandBytes

        /// <summary>
        /// On an OK status returns the reply payload with the TCP header removed, as bytes joined
        /// by spaces; any other status gives an empty string. Exceptions are rethrown, and in every
        /// case the finally block reattaches DataReceived.
        /// </summary>
        private string ReadResponseBytes_RawSensorBytes()
        {
            try
            {
                if (Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD) == ResponseStatus.OK)
                    return  (Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' '));//Remove TCP Rx Packet header
                  
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Transmitter.Port.DataReceived += new SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        } // ReadResponseBytes

        /// <summary>
        /// Download all TruManager Revision B defined registers from the transmitter
        /// </summary>
        /// <returns>True if every register was read</returns>
        private bool DownloadRegisters(XmlNode xnode, StringBuilder CSV, String message)
        {
            String RxData = "";
            bool retVal = true;
            int numValid = 0;
            int numInvalid = 0;

            // Read and write each register to file
            try
            {
                if (xnode.HasChildNodes)
                {
                    XmlNodeList xnodeList = xnode.ChildNodes;

                    int count = xnodeList.Count;
                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText("Please wait. Diagnostic Log Upload in progress...", false, false);
                    AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(count);
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();

                    // Progress maximum is the child count, and each child, visible or not, adds
                    // one step.
                    for (int i = 0; i <= xnodeList.Count - 1; i++)
                    {
                        // DoEvents processes pending window messages, so the progress bar repaints
                        // between register reads.
                        Application.DoEvents();
                        XmlNode xchildNode = xnode.ChildNodes[i];
                        bool visible = true;
                        var visAttribute = xchildNode.Attributes["Visible"];

                        // Don't process a control if it is not visible
                        if (visAttribute != null)
                        {
                            // Only the exact text "false" hides a register; "False" or any other
                            // value leaves it visible. Hidden registers count as invalid and add
                            // no CSV line.
                            if (visAttribute.Value == "false")
                            {
                                visible = false;
                                numInvalid++;
                            }
                        }
                        if (visible)
                        {
                            // A Readonly value that Convert.ToBoolean cannot parse throws
                            // FormatException, which ends the loop through the general catch.
                            if (xchildNode.Attributes["Readonly"] != null)
                                Convert.ToBoolean(xchildNode.Attributes["Readonly"].Value);

                            var csvLine = "";

                            // GetRegisterControl returns null on failure, and the GetCSVLine call
                            // below then throws, again ending the loop through the general catch.
                            // An absent Address, NodeText or NoOfBytes attribute ends it the same
                            // way.
                            var regControl = GetRegisterControl(xchildNode);
                            var address = xchildNode.Attributes["Address"].Value;
                            var text = xchildNode.Attributes["NodeText"].Value;
                            var NoOfBytes = xchildNode.Attributes["NoOfBytes"].Value;

                            // For Address "0x1A00", NodeText "Serial" and NoOfBytes "4" the line
                            // starts "0x1A00,Serial,4," and GetCSVLine receives "1A00" and 4; only
                            // the lowercase "0x" prefix is stripped.
                            csvLine = address + "," + text + "," + NoOfBytes + ",";
                            var data = "";

                            // Don't send the command and exit if there is another error
                            if (!regControl.GetCSVLine(address.Replace("0x", ""), Convert.ToInt32(NoOfBytes), out data, out RxData))
                            {
                                retVal = false;
                                numInvalid++;
                            }
                            else
                            {
                                numValid++;
                                csvLine += data;
                            }



                            totalRegistersToDownload--;  // Register block counter for status bar
                            totalBlocksToDownload = totalBlocksToDownload - 1/10.0;

                            CSV.AppendLine(csvLine);
                        }

                        AppGlobals.agentFormPtr.progressBarForm.IncrementProgress(); // Root nodes are visible

                        // The port list is scanned after every register; an empty list is treated
                        // as an unplugged transmitter, shows a message, asks the application to
                        // exit and returns what retVal held.
                        if (GetSerialPortNames().Length == 0)
                            throw new HIDDeviceNotFoundException(@"Could not autodetect comport for device");
                    }
                }
            }
            catch (HIDDeviceNotFoundException hex)
            {
                MessageBox.Show("Error occurred during the diagnostic log upload. Please ensure the transmitter is securely connected.");
                Application.Exit();
            }
            catch (Exception e)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Builds the control named by the RegisterType attribute, or RegisterTextBox when it is
        /// absent, from the node's register data; any exception yields null.
        /// </summary>
        private CommunicationCommonLibrary.Registers.IRegisterControl GetRegisterControl(XmlNode xNode)
        {
            try
            {
                return CommunicationCommonLibrary.Registers.RegisterControlFactory.GetRegisterControl((xNode.Attributes["RegisterType"] != null) ? xNode.Attributes["RegisterType"].Value : "RegisterTextBox", CommunicationCommonLibrary.Registers.RegisterUtil.GetRegisterControlData(xNode));
            }
            catch (Exception)
            {
                return null;
            }
        }  // GetRegisterControl

        /// <summary>
        /// Builds csvHeader by concatenating one section per LogHeaderType from VERSION through
        /// ATCCALVALUES, which relies on those enum values being consecutive. Only the VERSION
        /// section gets "TM" and this executable's file version. Each step reports the header value
        /// as progress, which needs WorkerReportsProgress set on the worker.
        /// </summary>
        private void bgWorkerRegister_DoWork(object sender, DoWorkEventArgs e)
        {
            csvHeader = "";
            // Get the exe version number
            var currentVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;

            for (LogHeaderType logHeader = LogHeaderType.VERSION; logHeader <= LogHeaderType.ATCCALVALUES; logHeader++)
            {
                // Don't perform heavy weight reads if this is a interrim save
                if (logHeader == LogHeaderType.VERSION)
                    csvHeader += DownloadCommands.PrepareHeaderCSV(logHeader, "TM", currentVersion, false, 0, "");
                else
                    csvHeader += DownloadCommands.PrepareHeaderCSV(logHeader, "", "", false, 0, "");
                bgWorkerRegister.ReportProgress((int)logHeader);
            }
        }

        /// <summary>
        /// Runs once per reported header and lowers both counters by one, ignoring the reported
        /// value.
        /// </summary>
        private void bgWorkerRegister_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            totalRegistersToDownload--;
            totalBlocksToDownload--;
        }

        /// <summary>
        /// Nothing runs on completion; csvHeader already holds the result when DoWork ends.
        /// </summary>
        private void bgWorkerRegister_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }


        #endregion
    }
}
