/*
 * Shows a login prompt, then reads event data from a connected transmitter and posts it to a REST
 * upload service. A click on the submit button copies the typed credentials into the static fields
 * and calls ReadAndUploadDeviceData. That method first gets an OAuth access token with a password
 * grant, then opens a device adaptor from GetDeviceAdaptor and reads the event arrays. It then
 * Base64-encodes each array into a RestJsonStruct and posts it with the bearer token. Progress and
 * errors go to the progress bar form on AppGlobals.agentFormPtr, and a timer advances that bar
 * while the upload runs.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors;
using System.Text;
using Renvozo.Turin.Model.Enumerations;
using Renvozo.Turin.Agent.Utility;
using System.Configuration;
using Renvozo.Turin.USB.OBRIDEX.Responses;
using Renvozo.Turin.USB;
using RestSharp;
using log4net;
using Renvozo.Turin.BLL;
using CommunicationCommonLibrary.Connection;

namespace Renvozo.Turin.Agent
{
    public partial class LaunchForm : Form
    {
        /// <summary>
        /// Declared here, but nothing in this class creates it or subscribes to it; all the reading
        /// and uploading runs on the UI thread inside the click handler.
        /// </summary>
        private BackgroundWorker bgWorkerRegister;

        /// <summary>
        /// Static, so the credentials typed into any LaunchForm instance are shared by the whole
        /// class; btnSubmit_Click overwrites both on every click.
        /// </summary>
        static public string userName = "";
        static public string passWord = "";

        /// <summary>
        /// Request and response objects are held as fields and replaced on each upload attempt, so
        /// each one holds only the most recent call.
        /// </summary>
        public RestRequest request;
        public RestRequest request_token;
        public RestRequest request_userid;

        public IRestResponse response;
        public IRestResponse response_token;

        public string content;
        public string strJsonString;
        /// <summary>
        /// Drives IncreaseProgressBar during the upload; btnSubmit_Click stops it once
        /// ReadAndUploadDeviceData returns.
        /// </summary>
        System.Windows.Forms.Timer time = new System.Windows.Forms.Timer();
        /// <summary>
        /// Used only by GetDeviceAdaptor to autodetect the transmitter's serial port.
        /// </summary>
        CommonConnection conn = new CommonConnection();

        /// <summary>
        /// Filled from the token response's access_token and sent later as the Bearer header of the
        /// upload request, so the token step must succeed first.
        /// </summary>
        public string token="";
        /// <summary>
        /// Holds the port string from the last autodetection, which may be "Not Connected".
        /// </summary>
        public string port="";

        /// <summary>
        /// Both clients read their base URLs from app settings when the form is constructed. The
        /// upload client is used for the device-events POST, and the token client for the
        /// credential exchange.
        /// </summary>
        public RestClient client = new RestClient(ConfigurationManager.AppSettings["RestApiUploadURL"]);
        public RestClient token_client = new RestClient(ConfigurationManager.AppSettings["USIAMToken"]);

        /// <summary>
        /// Replaces the designer's hard-coded texts with localized resource strings, so only the
        /// resource file controls the visible wording.
        /// </summary>
        public LaunchForm()
        {
            InitializeComponent();

            // Hooks the closing handler so that every close, including the one made by
            // ReadAndUploadDeviceData itself, can re-enable the main form's buttons.
            FormClosing += new FormClosingEventHandler(this.LaunchForm_Closing);

            this.Text = Properties.TurinAgentRes.Label_UploadTransmitterData;
            label1.Text = Properties.TurinAgentRes.Label_Username;
            label2.Text = Properties.TurinAgentRes.Label_Password;
            btnSubmit.Text = Properties.TurinAgentRes.Label_Upload;

            string siteURL = ConfigurationManager.AppSettings["SiteURL"];
            // Joins the two instruction halves around the configured site URL with single spaces,
            // giving the text "<message1> <SiteURL> <message2>".
            uploadInstructions.Text = Properties.TurinAgentRes.Message_UploadInstructions1 + " " + siteURL + " " + Properties.TurinAgentRes.Message_UploadInstructions2;
        }

        /// <summary>
        /// Replaces the icon loaded in InitializeComponent with the "notifyIcon.Icon" entry from
        /// this form's resources.
        /// </summary>
        private void LaunchForm_Load(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchForm));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
        }

        /// <summary>
        /// Logs the title and message, but shows only the message, and only in the progress bar
        /// form's text area; no dialog is raised.
        /// </summary>
        private void ShowError(string title, string message)
        {
            Log.Logger.Error(String.Format("ShowError: title = {0}, message = {1}", title, message));

            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(message, false, false);
            AppGlobals.agentFormPtr.progressBarForm.Refresh();
        }

        /// <summary>
        /// Copies the typed credentials into the static fields and uploads with the reader device
        /// type. The form is closed only when the upload reports success, which includes the
        /// zero-records case.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            userName = txtUserName.Text;
            passWord = txtPassword.Text;
            LocalhostService.AgentLocalhostService service = new LocalhostService.AgentLocalhostService();
            // Fixed to the OBRIDEX reader; it is turned into a string here and parsed back into
            // the enum inside ReadAndUploadDeviceData.
            DeviceType deviceType = DeviceType.OBRIDEXReader;
            string URL = ConfigurationManager.AppSettings["RestApiUploadURL"];

            if (ReadAndUploadDeviceData(userName, passWord, deviceType.ToString(), URL, true))
                Close();

            // Stops the progress timer whatever the result, because InitializeMyTimer may have
            // started it partway through the upload.
            time.Stop();
        }

        /// <summary>
        /// Re-enables the main form's buttons only when that form exists and a transmitter is
        /// marked connected; otherwise the buttons stay as they are.
        /// </summary>
        private void LaunchForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (AppGlobals.agentFormPtr != null && AppGlobals.txConnected)
            {
                AppGlobals.agentFormPtr.enableDisableButtons(true);
            }
        }

        /// <summary>
        /// Runs the full flow of connectivity check, token request, device read, optional session
        /// save and sensor check, then upload. Each failure shows a message and returns false. A
        /// true result means either no records on the device or a parsed server reply, whatever its
        /// result code. Except for the no-internet return, every path leaves through the finally
        /// block, which re-enables the main form's buttons.
        /// </summary>
        public bool ReadAndUploadDeviceData(string userName, string pw, string deviceType, string serverUploadURL, bool updateMeterDateTime)
        {

            // Closing here raises FormClosing, so LaunchForm_Closing runs before any network or
            // device work starts.
            this.Close();  // added to close upload transmitter data popup issue

            // This early return happens before the try block, so the finally at the end does not
            // run for it; the progress bar is removed explicitly instead.
            if (!AppGlobals.CheckInternetConnectivity())
            {
                AppGlobals.internetConn = false;
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_NoInternetConnection, false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
                AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                MessageBox.Show(Properties.TurinAgentRes.Message_NoInternetConnection);

                return false;
            }

            // Detaches the port's own DataReceived handler before the device adaptor connects, so
            // that handler no longer runs on data that arrives during the read.
            Transmitter.Port.DataReceived -= CommunicationCommonLibrary.Connection.Transmitter.Port.ReaderSerialPort_DataReceived;
            try
            {

                
                try
                {
                    
                    // The token endpoint path comes from app settings and is resolved against the
                    // token client's base URL; the credentials go as form parameters of a password
                    // grant.
                    request_token = new RestRequest(ConfigurationManager.AppSettings["RequestToken"], Method.POST);

                    request_token.Timeout = 20000000;

                    request_token.AddParameter("grant_type", "password");
                    request_token.AddParameter("username", userName);
                    request_token.AddParameter("password", pw);
                    request_token.AddParameter("client_id", "<client-id>");
                    request_token.AddParameter("client_secret", "<client-secret>");
                    response_token = token_client.Execute(request_token);
                    content = response_token.Content;

                    // Any token response body containing the substring "error" counts as bad
                    // credentials: it shows the invalid-login message, re-enables the buttons and
                    // returns false before the body is parsed.
                    if (!content.Contains("error"))
                    {
                        
                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_UploadingEversenseData, false, false);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();
                    }
                    else
                    {
                        
                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Invalid_Username_Password, false, false);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        MessageBox.Show(Properties.TurinAgentRes.Invalid_Username_Password);
                        AppGlobals.agentFormPtr.enableDisableButtons(true);
                        return false;
                    }
                    // If the body is not valid JSON, or has no access_token property, this line or
                    // the next throws. The catch below then reports the failure as events not
                    // uploaded, not as a login failure.
                    JObject rss = JObject.Parse(content);
                    token = rss["access_token"].ToString();
                    
                }
                catch (Exception)
                {
                    
                    // Covers any exception in the token step, including a null response body on
                    // the Contains call.
                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_EventsNotUploaded, false, false);
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();
                    // The owner form with TopMost set keeps the dialog above the other windows;
                    // the progress bar is removed only after the user presses OK.
                    if (MessageBox.Show(new Form { TopMost = true }, Properties.TurinAgentRes.Message_EventsNotUploaded,
                                        Properties.TurinAgentRes.Message_Error,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();
                    }

                    AppGlobals.agentFormPtr.enableDisableButtons(true);
                    return false;
                }
                

                DeviceType deviceTypeEnum;
                // Only names of DeviceType members are accepted; an unknown name is logged and
                // returns false without any dialog, though the finally still re-enables the
                // buttons.
                if (!Enum.TryParse(deviceType, out deviceTypeEnum))
                {
                    Log.Logger.Error("Invalid DeviceType:" + deviceType);
                    return false;
                }

                try
                {
                    string deviceName;
                    string deviceID;
                    byte[][] eventsData;
                    // The adaptor is disposed when this block ends, including on the zero-records
                    // return, so all device reads must happen inside it; eventsData stays usable
                    // afterwards.
                    using (var deviceAdaptor = GetDeviceAdaptor(deviceTypeEnum))
                    {
                        // Order matters here: the progress form is attached, then Connect, then
                        // Init, before any queries that read from the device.
                        deviceAdaptor.SetProgressBarForm(AppGlobals.agentFormPtr.progressBarForm);
                        deviceAdaptor.Connect();
                        deviceAdaptor.Init();
                        deviceName = deviceAdaptor.GetDeviceName();
                        deviceID = deviceAdaptor.GetDeviceID();
                        int numOfRecords = deviceAdaptor.GetDeviceNumberOfRecords();
                        // Both globals are written before the record check, so they reflect this
                        // device even when nothing is uploaded; later branches and the upload
                        // payload read them from AppGlobals.
                        AppGlobals.AlgorithmFormatVersion = deviceAdaptor.GetAlgorithmFormatVersion();
                        AppGlobals.FWVERSION = deviceAdaptor.GetFullFirmwareVersion();

                        // An empty device counts as success: the message is shown and true is
                        // returned, so btnSubmit_Click closes the form.
                        if (numOfRecords == 0)
                        {
                            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_NoEvents, false, false);
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                            return true;

                        }

                        AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(numOfRecords + 1);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(String.Format("ReadAndUploadDeviceData: Checking previous uploads for userID = {0}, deviceName = {1}, deviceID {2}", userName, deviceName, deviceID));
                        }

                        if (Log.Logger.IsDebugEnabled)                                              
                        {                                                                                                                                                                     
                            Log.Logger.Debug(String.Format("ReadAndUploadDeviceData: Checking previous resume points for userID = {0}, deviceName = {1}, deviceID {2}", userName, deviceName, deviceID));                             
                        }                                                                           
                                                                                                    
                        // Only logs whether the adaptor implements the resume-point interface; the
                        // read below is the same either way.
                        if (deviceAdaptor is IDeviceResumePointSettable)                            
                        {                                                                                                                                                                      
                            Log.Logger.Debug("ReadAndUploadDeviceData: Device supports resume points");                                                                                        
                        }                                                                                                                                                                      
                        else                                                                                                                                                                   
                        {                                                                                                                                                                      
                            Log.Logger.Debug("ReadAndUploadDeviceData: Device does NOT support resume points");                                                                                
                        }                  
                        // Returns one byte array per event type, indexed by casting an EventType
                        // to int; entries can be null when a type has no data.
                        eventsData = deviceAdaptor.GetDeviceData(AppGlobals.AlgorithmFormatVersion);

                        AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();

                        //If reading from OBRIDEXReader, store the response in a folder for later sensor checking
                        if (deviceAdaptor is OBRIDEXReaderDeviceAdaptor)
                        {
                            // A missing or non-boolean setting fails TryParse and leaves saving
                            // off.
                            bool obridexReaderSaveSession;
                            if (!bool.TryParse(ConfigurationManager.AppSettings["OBRIDEXReaderSaveSession"], out obridexReaderSaveSession))
                                obridexReaderSaveSession = false;
                            if (obridexReaderSaveSession)
                            {
                                string sessionDir = ConfigurationManager.AppSettings["OBRIDEXReaderSaveSessionDirectory"];
                                // Creation errors are only logged. Directory.Exists then decides
                                // whether to save, so a null or unusable path falls into the
                                // warning branch and the upload still goes on.
                                try
                                {
                                    Directory.CreateDirectory(sessionDir);
                                }
                                catch (Exception ex)
                                {
                                    Log.Logger.Warn("Cannot create folder " + sessionDir, ex);
                                }
                                if (Directory.Exists(sessionDir))
                                {
                                    OBRIDEXFileDeviceAdaptor.SaveSession(eventsData, sessionDir);
                                }
                                else
                                {
                                    Log.Logger.Warn(string.Format(Properties.TurinAgentRes.Message_Path_Does_Not_Exists, sessionDir));
                                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_Path_Does_Not_Exists, false, false);
                                    AppGlobals.agentFormPtr.progressBarForm.Refresh();
                                }
                            }
                        }

                        // This setting is checked for any adaptor type, not only the reader. As
                        // with the save flag, an unparsable value counts as false.
                        bool performSensorCheck;
                        if (!bool.TryParse(ConfigurationManager.AppSettings["OBRIDEXPerformSensorCheck"], out performSensorCheck))
                            performSensorCheck = false;
                        if (performSensorCheck)
                        {
                            // Gathers each distinct sensor ID from the sensor-glucose log; the
                            // HashSet drops repeated IDs across records.
                            HashSet<uint> sensorIdList = new HashSet<uint>();
                            // The algorithm version and firmware number choose the record layout
                            // and byte length. Below version 5 records are 27 bytes. At firmware
                            // 60401 or above they are 41 bytes. At 60205, or from 60207 up to
                            // 60400, they are 97 bytes. All others, such as 60206, use 92 bytes.
                            if (AppGlobals.AlgorithmFormatVersion < 5)
                            {
                                var sensorGlucoseResponse = Response.Factory<SensorGlucoseReadLogResponse>(eventsData[(int)EventType.SensorGlucoseInformation]);
                                // Record numbers are inclusive at both ends, so a log from record
                                // 10 to 14 holds 5 records; with 27-byte records they start at
                                // byte offsets 0, 27, 54, 81 and 108.
                                var sensorGlucoseEventCount = sensorGlucoseResponse.EndRecordNumber - sensorGlucoseResponse.StartRecordNumber + 1;
                                for (int i = 0; i < sensorGlucoseEventCount; i++)
                                {
                                    var sensorGlucoseEvent = SensorGlucoseEvent.Factory(sensorGlucoseResponse.SensorGlucoseData.Skip(i * 27).Take(27).ToArray());
                                    sensorIdList.Add(sensorGlucoseEvent.SensorID);
                                }
                                sensorIdList.OrderBy(s => s).Select(s => s.ToString(CultureInfo.InvariantCulture)).ToList().Remove(userName);
                            }
                            else if (AppGlobals.FWVERSION >= 60401)
                            {
                                // Find the sensor ID
                                var sensorGlucoseResponse = Response.Factory<SensorGlucoseReadLogResponse60401>(eventsData[(int)EventType.SensorGlucoseInformation]);
                                // Same inclusive count as above, but with 41-byte slices; record i
                                // starts at offset i * 41.
                                var sensorGlucoseEventCount = sensorGlucoseResponse.EndRecordNumber - sensorGlucoseResponse.StartRecordNumber + 1;
                                for (int i = 0; i < sensorGlucoseEventCount; i++)
                                {
                                    var sensorGlucoseEvent = SensorGlucoseEvent60401.Factory(sensorGlucoseResponse.SensorGlucoseData.Skip(i * 41).Take(41).ToArray());
                                    sensorIdList.Add(sensorGlucoseEvent.SensorID);
                                }
                                sensorIdList.OrderBy(s => s).Select(s => s.ToString(CultureInfo.InvariantCulture)).ToList().Remove(userName);

                            }
                            else if (AppGlobals.FWVERSION == 60205 || AppGlobals.FWVERSION >= 60207)
                            {
                                // Find the sensor ID
                                var sensorGlucoseResponse = Response.Factory<SensorGlucoseReadLogResponse60205>(eventsData[(int)EventType.SensorGlucoseInformation]);
                                // Reached only when the algorithm version is 5 or more and the
                                // firmware is below 60401; record i starts at offset i * 97.
                                var sensorGlucoseEventCount = sensorGlucoseResponse.EndRecordNumber - sensorGlucoseResponse.StartRecordNumber + 1;
                                for (int i = 0; i < sensorGlucoseEventCount; i++)
                                {
                                    var sensorGlucoseEvent = SensorGlucoseEvent60205.Factory(sensorGlucoseResponse.SensorGlucoseData.Skip(i * 97).Take(97).ToArray());
                                    sensorIdList.Add(sensorGlucoseEvent.SensorID);
                                }
                                sensorIdList.OrderBy(s => s).Select(s => s.ToString(CultureInfo.InvariantCulture)).ToList().Remove(userName);

                            }
                            else
                            {
                                // Find the sensor ID
                                var sensorGlucoseResponse = Response.Factory<SensorGlucoseReadLogResponseAlgo5>(eventsData[(int)EventType.SensorGlucoseInformation]);
                                // Fallback for algorithm version 5 or more on firmware below
                                // 60205, or exactly 60206; record i starts at offset i * 92.
                                var sensorGlucoseEventCount = sensorGlucoseResponse.EndRecordNumber - sensorGlucoseResponse.StartRecordNumber + 1;
                                for (int i = 0; i < sensorGlucoseEventCount; i++)
                                {
                                    var sensorGlucoseEvent = SensorGlucoseEventAlgo5.Factory(sensorGlucoseResponse.SensorGlucoseData.Skip(i * 92).Take(92).ToArray());
                                    sensorIdList.Add(sensorGlucoseEvent.SensorID);
                                }
                                sensorIdList.OrderBy(s => s).Select(s => s.ToString(CultureInfo.InvariantCulture)).ToList().Remove(userName);
                            }

                        }
                    }


                    try
                    {
                        // The hex dump is built only when debug logging is on, since it walks
                        // every byte. It writes one line for each event type, "null" for a missing
                        // entry, and a byte run such as 0x0A, 0xFF as "0A FF ".
                        if (Log.Logger.IsDebugEnabled)
                        {
                            StringBuilder eventsDataString = new StringBuilder();
                            eventsDataString.AppendLine();
                            foreach (var eventData in eventsData)
                            {
                                if (eventData == null)
                                {
                                    eventsDataString.AppendLine("null");
                                }
                                else
                                {
                                    foreach (var x in eventData)
                                        eventsDataString.Append(x.ToString("X2") + " ");
                                    eventsDataString.AppendLine();
                                }
                            }
                            Log.Logger.Debug(String.Format("ReadAndUploadDeviceData: UploadDeviceEvents: eventsData = {0}", eventsDataString));
                        }
                        // Resets the bar to a fixed 3000-step scale for the upload phase; from
                        // here on the timer advances it, not a record count.
                        AppGlobals.agentFormPtr.progressBarForm.SetProgressBarMax(3000);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();

                        // Starts the 1 ms timer before the blocking POST below, so the bar has a
                        // running source of progress during the upload.
                        InitializeMyTimer();
                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_Wait_DataSyncInProgress, false, false);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();

                        AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();

                        var uploadEvent = new RestJsonStruct();
                        uploadEvent.userID = -1; //set dummy; not needed

                        uploadEvent.deviceType = deviceType;
                        uploadEvent.deviceName = deviceName;
                        uploadEvent.deviceID = deviceID;

                        // Unlike the sections below, the offset entry is encoded without a null
                        // check; a null entry makes Convert.ToBase64String throw, and the general
                        // catch reports the upload as failed.
                        uploadEvent.offsetBytes = Convert.ToBase64String(eventsData[(int)EventType.Offset]);

                        // Each present section is Base64-encoded into its own field and moves the
                        // bar one step; absent sections leave their field unset in the payload.
                        if (eventsData[(int)EventType.SensorGlucoseInformation] != null)
                        {
                            uploadEvent.sgBytes = Convert.ToBase64String(eventsData[(int)EventType.SensorGlucoseInformation]);
                            AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        }

                        if (eventsData[(int)EventType.MeterGlucoseInformation] != null)
                        {
                            uploadEvent.mgBytes = Convert.ToBase64String(eventsData[(int)EventType.MeterGlucoseInformation]);
                            AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        }
                        if (eventsData[(int)EventType.PatientInformation] != null)
                        {
                            uploadEvent.patientBytes = Convert.ToBase64String(eventsData[(int)EventType.PatientInformation]);
                            AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        }
                        if (eventsData[(int)EventType.Alert] != null)
                        {
                            uploadEvent.alertBytes = Convert.ToBase64String(eventsData[(int)EventType.Alert]);
                            AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        }

                        uploadEvent.algorithmVersion = AppGlobals.AlgorithmFormatVersion;

                        uploadEvent.fwVersion = AppGlobals.FWVERSION;

                        strJsonString = JsonConvert.SerializeObject(uploadEvent);
                        
                        // The endpoint path comes from app settings and is resolved against the
                        // upload client's base URL.
                        request = new RestRequest(ConfigurationManager.AppSettings["RestApiPutDeviceEvents"], Method.POST);

                        // Requires the token from the earlier step; if that step had failed, the
                        // method would already have returned.
                        request.AddHeader("authorization", "Bearer " + token);

                        request.RequestFormat = DataFormat.Json;
                        // The body is built from the RestJsonStruct object by RestSharp's own JSON
                        // serializer, using the JSON request format set just above.
                        request.AddBody(uploadEvent);

                        response = client.Execute(request);
                        content = response.Content;
                        // Expects a JSON array of integers: "[0,12,3]" becomes "0,12,3" and then
                        // {0, 12, 3}. Any text that is not an integer list makes Convert.ToInt32
                        // throw, and the general catch below reports the upload as failed.
                        content = content.Trim(new Char[] { '[', ']' });
                        var retArray = content.Split(',').Select(n => Convert.ToInt32(n)).ToArray();
                        AppGlobals.agentFormPtr.progressBarForm.IncrementProgress();
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();

                        // A first element of 0 means the data was saved. The second and third
                        // elements fill the two placeholders of the summary message, so a success
                        // reply must hold at least three numbers.
                        if (retArray[0] == 0)
                        {

                            Log.Logger.Debug("ReadAndUploadDeviceData: UploadDeviceEvents return = AgentServerServiceResult.DataSaved");
                            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(String.Format(Properties.TurinAgentRes.Message_Format_EventsUploadSummary, retArray[1], retArray[2]), false, false);
                            AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                            if (MessageBox.Show(String.Format(Properties.TurinAgentRes.Message_Format_EventsUploadSummary, retArray[1], retArray[2])) == DialogResult.OK)
                            {
                                Application.Exit(); //close application so that user doesn't accidently launch application again --> it throws error if you do
                            }
                        }

                        else
                        {
                            // Any other first element is logged as the server's result code, and
                            // the user sees the generic not-uploaded error.
                            Log.Logger.Error("ReadAndUploadDeviceData: UploadDeviceEvents return = " + retArray[0].ToString());
                            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_EventsNotUploaded, false, false);
                            if (MessageBox.Show(new Form { TopMost = true }, Properties.TurinAgentRes.Message_EventsNotUploaded,
                            Properties.TurinAgentRes.Message_Error,
                            MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                            {
                                AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                                AppGlobals.agentFormPtr.progressBarForm.Refresh();
                            }
                        }
                        // Reached after both success and a nonzero server code, so any reply that
                        // parses returns true and btnSubmit_Click closes the form.
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        return true;
                    }
                    catch (HttpRequestException e)
                    {
                        // Only the exception text is shown; the progress bar is left as it is, and
                        // the outer finally re-enables the buttons.
                        MessageBox.Show(e.Message);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        //code to remove progress bar in case of error.
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                        // A second connectivity check decides which message to show: lost internet
                        // gets its own text and flag without a dialog, while any other failure is
                        // logged and shown as events not uploaded.
                        if (!AppGlobals.CheckInternetConnectivity())
                        {
                            AppGlobals.internetConn = false;
                            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_NoInternetConnection, false, false);
                        }
                        else
                        {
                            AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_EventsNotUploaded, false, false);
                            AppGlobals.agentFormPtr.progressBarForm.Refresh();
                            Log.Logger.Error("ReadAndUploadDeviceData: Exception caught during UploadDeviceEvents", ex);
                            if (MessageBox.Show(new Form { TopMost = true }, Properties.TurinAgentRes.Message_EventsNotUploaded,
                            Properties.TurinAgentRes.Message_Error,
                            MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                            {
                                AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                            }

                        }
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();
                        return false;
                    }
                }
                catch (HIDDeviceException ex)
                {
                    Log.Logger.Error("ReadAndUploadDeviceData: HIDDeviceException caught", ex);
                    MessageBox.Show(new Form { TopMost = true }, Properties.TurinAgentRes.Message_EventsNotUploaded,
                    Properties.TurinAgentRes.Message_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                catch (Exception ex)
                {
                    // Catches everything else from the device phase, such as a failed connect or a
                    // sensor-log parse error. The progress bar is removed only after the user
                    // presses OK.
                    Log.Logger.Error("ReadAndUploadDeviceData: Exception caught", ex);
                    if (MessageBox.Show(new Form { TopMost = true }, Properties.TurinAgentRes.Message_EventsNotUploaded,
                                        Properties.TurinAgentRes.Message_Error,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        AppGlobals.agentFormPtr.progressBarForm.RemoveProgressBar();
                        AppGlobals.agentFormPtr.progressBarForm.updateProgressText(Properties.TurinAgentRes.Message_EventsNotUploaded, false, false);
                        AppGlobals.agentFormPtr.progressBarForm.Refresh();                                                                   
                    }
                    return false;
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early returns for bad credentials
                // and zero records, so the main form's buttons always come back.
                AppGlobals.agentFormPtr.enableDisableButtons(true);
            }
        }

        /// <summary>
        /// The interval is 1 ms, but actual ticks depend on the UI message loop, and each tick
        /// moves the bar by a single step of the 3000 set before the upload.
        /// </summary>
        private void InitializeMyTimer()
        {
            // Sets the timer interval to 1 millisecond.
            time.Interval = 1;
            time.Tick += new EventHandler(IncreaseProgressBar);
            time.Start();
        }

        // This is the method to run when the timer is raised.
        private void IncreaseProgressBar(Object sender, EventArgs e)
        {
            // Moves the bar one step per tick and stops the timer once Value equals Maximum, so
            // the animation ends by itself even if the click handler never stops it.
            AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Increment(1);
            AppGlobals.agentFormPtr.progressBarForm.Refresh();
            if (AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Value == AppGlobals.agentFormPtr.progressBarForm.progressBarControl1.Maximum)
            {
                time.Stop();
            }
        }

        /// <summary>
        /// deviceType and args are not consulted. A null port throws HIDDeviceNotFoundException,
        /// and any other string, including "Not Connected", yields an OBRIDEX reader adaptor on that
        /// port.
        /// </summary>
        protected IDeviceAdaptor GetDeviceAdaptor(DeviceType deviceType, params string[] args)
        {
          
            //Autodetect COM port
            Log.Logger.Debug("GetDeviceAdaptor: OBRIDEX Autodetect COM port = true");
            // Asks the shared connection object to find the transmitter's serial port; the result
            // is stored in the port field.
            port = conn.ConnectToTransmitterPort();
             
            if (port == null)
                throw new HIDDeviceNotFoundException("Could not autodetect comport for device");
            if (port != "Not Connected")
                return new OBRIDEXReaderDeviceAdaptor(port);
            return new OBRIDEXReaderDeviceAdaptor(port);
        }
    }
}
