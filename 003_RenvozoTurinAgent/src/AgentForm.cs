/*
 * Runs a window that finds a transmitter on the serial ports, reads its register groups and event
 * logs into one CSV file under the log folder, uploads that file to the configured site and then
 * deletes it. AgentForm_Load connects, localizes the UI and opens a local web service host. A
 * 2-second timer then follows port and internet changes through connectResult and AppGlobals. A
 * download starts in btnDiagnosticlog_Click, which sets the firmware and algorithm versions in
 * AppGlobals before DownloadDeviceData and performDownloadData run the header, register and log
 * phases in that order. Each phase hands _readerhistoryFileName to SaveReaderHistory and drives
 * progressBarForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Registers;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using Renvozo.Turin.Agent.Properties;
using Renvozo.Turin.Agent.Utility;
using Renvozo.Turin.Model.Enumerations;
using Renvozo.Turin.USB;

namespace Renvozo.Turin.Agent
{
    /// <summary>
    /// The whole download runs on the UI thread, so the loops below call Application.DoEvents to
    /// keep the window painting and to let the connection timer and the worker's progress events
    /// run in between reads. Several handlers reach this same instance through
    /// AppGlobals.agentFormPtr rather than through this.
    /// </summary>
    public class AgentForm : Form
    {
        /// <summary>
        /// Created and opened at the end of AgentForm_Load and closed in AgentForm_FormClosing; it
        /// stays null if Load stops before that point, which is why the closing handler checks it.
        /// </summary>
        private ServiceHost _host;
        /// <summary>
        /// Filled from the transmitter in DownloadDeviceData. performDownloadData compares it as a
        /// string to choose a blood glucose branch and passes it to Download_All_Registers.
        /// </summary>
        private string firmwareversion_str = string.Empty;
        /// <summary>
        /// Rebuilt from empty by bgWorkerRegister_DoWork and AddCSVHeader; each header type's text
        /// is appended in enum order.
        /// </summary>
        private string csvHeader = "";
        /// <summary>
        /// Leading part of the CSV file name that performDownloadData builds; _siteNo below
        /// supplies the site part of the same name.
        /// </summary>
        string _study = "0DMS";
        string _siteNo = "00";
        string port = "";
        private BackgroundWorker bgWorkerRegister;
        /// <summary>
        /// Folder used by every SaveReaderHistory call; UploadFile_DMSServer rebuilds the full path
        /// by joining it to the file name with a backslash.
        /// </summary>
        private string _logFolderPath = "C:\\DMSTransmitterLogs";
        private BackgroundWorker bgWorkerTimer;
        /// <summary>
        /// Lowered by 0.1 for each visible register read and by 1 for each header progress report
        /// from the register worker.
        /// </summary>
        private double totalBlocksToDownload;
        /// <summary>
        /// Copied into maxProgress when a download starts. It is lowered by one for each visible
        /// register and for each header progress report.
        /// </summary>
        private int totalRegistersToDownload;

        /// <summary>
        /// Cleared at the start of performDownloadData and set once the header and register phases
        /// have been written.
        /// </summary>
        private bool csvHeaderAdded;
        /// <summary>
        /// Built once per download in performDownloadData. The header worker, the register phases
        /// and every log download pass this same name to SaveReaderHistory, so one run produces one
        /// file.
        /// </summary>
        private string _readerhistoryFileName;
        /// <summary>
        /// Raised to ERROR by CheckResponseStatus when a log reply is neither OK nor NO_DATA;
        /// specialDownloadforSensorLog sets it to SUCCESS before its loop and to ERROR on an
        /// exception.
        /// </summary>
        private ProgressStatus bProgressStatus;
        /// <summary>
        /// Receives parsed BGM rows from AddToBloodGlucoseList.
        /// </summary>
        private List<BaseRecord> bloodGlucoseList;
        private List<BaseRecord> sensorGlucoseList;
        private IContainer components;
        private NotifyIcon notifyIcon;private ContextMenuStrip contextMenuNotifyIcon;
        private ToolStripMenuItem menuItemSettings;private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuItemClose;
        private Label lblSettingsWarning;
        private ToolTip tooltipPort;
        private CheckBox chkDiagnosticLog;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Label label1;
        private Label label2;
        private GroupBox grpDMS;
        private Button btnSubmit;
        private Button btn_UpgradeFirmware;
        private GroupBox grpUpload;
        private Button btnTransmitterData;
        private Button btnDiagnosticlog;
        private Label versionNum;
        private PictureBox pictureBox1;
        /// <summary>
        /// Host panel that holds progressBarForm.
        /// </summary>
        public Panel progressPanel;
        /// <summary>
        /// Status text and progress bar shared by every phase; most methods write a message with
        /// updateProgressText and then call Refresh so it shows during long synchronous work.
        /// </summary>
        public ProgressBarForm progressBarForm;
        /// <summary>
        /// Created by btnTransmitterData_Click; the connection timer closes it when the
        /// transmitter's port disappears.
        /// </summary>
        public LaunchForm lForm;
        /// <summary>
        /// True once a port has accepted the transmitter connection. The connection timer sets it
        /// false when no port is listed, Download_All_Registers sets it false when the transmitter
        /// reports disconnected, and DownloadRegisters_Phoenix aborts when it turns false.
        /// </summary>
        private bool connectResult = false;
        /// <summary>
        /// Polls every 2000 ms, an interval set in InitializeComponent; AgentForm_Load enables it.
        /// </summary>
        private System.Windows.Forms.Timer timerReaderConnected;
        /// <summary>
        /// Set after the first pass through AgentForm_Load so later Load events return at once.
        /// </summary>
        private bool appFirstLoad;
        /// <summary>
        /// Progress bar maximum used by DownloadRegisters; taken from totalRegistersToDownload at
        /// the start of performDownloadData.
        /// </summary>
        private int maxProgress;
        /// <summary>
        /// Builds the controls, then hooks closing and unhandled UI-thread exceptions before any
        /// load logic runs.
        /// </summary>
        public AgentForm()
        {
            Log.Logger.Debug("AgentForm");
            InitializeComponent();

            //FORMCLOSING EVENT
            this.FormClosing += AgentForm_FormClosing;

            //SHOW LIBRARY EXCEPTION
            Application.ThreadException += Application_ThreadException;

            // The transmitter data button starts hidden; enableDisableButtons only changes its
            // Enabled state, not its visibility.
            btnTransmitterData.Visible = false;

            this.Text = "Germany Diagnostic Application";
        }

        /// <summary>
        /// Error messages when starting the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Each branch ends in Application.Exit, so any exception that reaches this handler
            // closes the application after it is reported.
            Log.Logger.Error("Application_ThreadException", e.Exception);
            if (e.Exception is AddressAlreadyInUseException)
            {
                // An address already in use is shown in a message box, while the other cases only
                // write to the progress text.
                MessageBox.Show(string.Format(TurinAgentRes.Message_AlreadyInUse_Exception, e.Exception.Message), TurinAgentRes.Message_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Exception is AddressAccessDeniedException)
            {
                // This branch and the next depend on AppGlobals.agentFormPtr, which AgentForm_Load
                // assigns before it opens the host.
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(string.Format(TurinAgentRes.Message_AccessDenied_Exception, e.Exception.Message), false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
            }
            else
            {
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(string.Format(TurinAgentRes.Message_General_Exception, e.Exception.Message), false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
            }
            // exit agent application
            Application.Exit();
        }

        /// <summary>
        /// Show form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgentForm_Load(object sender, EventArgs e)
        {
            Log.Logger.Debug("AgentForm_Load");
            // Mono raises Load again each time ShowInTaskbar recreates the window (minimize, tray
            // Open); the form loads once, as on Windows.
            if (appFirstLoad)
            {
                return;
            }
            // Publishes this form before anything else runs so code that goes through
            // AppGlobals.agentFormPtr, such as the exception handler and later event handlers,
            // finds it.
            AppGlobals.agentFormPtr = this;

            // Sets the thread's UI culture before any TurinAgentRes string is read below, so every
            // label set later in this method uses the chosen language.
            LocalizeUI();

            // detect if device is connected
            connectResult = ConnectToTransmitter();
            AppGlobals.txConnected = connectResult;
            // Set right after the connect attempt, before the remaining setup, so a Load raised
            // again during the steps below returns at once.
            appFirstLoad = true;
            if(connectResult)
            {
                progressBarForm.updateProgressText(TurinAgentRes.Message_TransmitterConnected, false, false);
                progressBarForm.Refresh();
                enableDisableButtons(true);
            }

            // From here on the timer reconnects or marks the transmitter lost every 2 seconds.
            timerReaderConnected.Enabled = true;
            // The added handler returns true only when SslPolicyErrors is None, so a name mismatch
            // or chain error makes HTTPS requests from this process fail.
            ServicePointManager.ServerCertificateValidationCallback +=
            (se, cert, chain, sslerror) =>
            {
                return sslerror == SslPolicyErrors.None;
            };

            bool standAloneMode;
            // A missing or unparsable StandaloneMode setting counts as false.
            if (!Boolean.TryParse(ConfigurationManager.AppSettings["StandaloneMode"], out standAloneMode)) { standAloneMode = false; }

            bool checkHostsFileForAgentRegistration;
            // Unlike StandaloneMode, a missing or unparsable CheckHostsFile setting defaults to
            // true, so the hosts check runs unless it is switched off explicitly.
            if (!Boolean.TryParse(ConfigurationManager.AppSettings["CheckHostsFile"], out checkHostsFileForAgentRegistration))
            {
                checkHostsFileForAgentRegistration = true;
            }

            // When checking is on and the host entry is absent, the user is told and HostsHelper
            // starts the registration step.
            if (checkHostsFileForAgentRegistration && !HostsHelper.IsAgentHostRegistered())
            {
                // Ask the user to register agent host in hosts file. Re-launch agent.exe elevated as admin on Windows OS
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_AgentHostIsNotRegistered, false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
                HostsHelper.InvokeRegisterAgentHost();
            }

            // Restores the user name that btnSubmit_Click writes back into the exe configuration.
            txtUserName.Text = ConfigurationManager.AppSettings["StoreUserName"];

            btn_UpgradeFirmware.Text = TurinAgentRes.Label_UpgradeFirmware;
            btnTransmitterData.Text = TurinAgentRes.Label_UploadTransmitterData;
            btnDiagnosticlog.Text = TurinAgentRes.Label_UploadDiagnosticLog;
            grpUpload.Text = TurinAgentRes.Label_ReadUploadDeviceData;

            String strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            versionNum.Text = "v" + strVersion;
            // Shows the window on the taskbar in normal state.
            SetVisibility(true);

            // Local web API; its endpoint, webHttp and CORS behaviours are in App.config
            _host = new System.ServiceModel.Web.WebServiceHost(typeof(LocalhostService.AgentLocalhostService), new Uri("http://localhost:" + GetDefaultPort() + "/"));
            // Opening the listener can throw the WCF address exceptions that
            // Application_ThreadException singles out, one when the port is already taken and one
            // when listening is not permitted.
            _host.Open();
        }

        /// <summary>
        /// Start thread
        /// </summary>
        public void startTimerThread()
        {
            // bgWorkerTimer exists only after InitializeTimerThread, so that method must run
            // first; starting the worker while it is still busy raises an
            // InvalidOperationException.
            bgWorkerTimer.RunWorkerAsync();
        }

        /// <summary>
        /// Initialize thread
        /// </summary>
        private void InitializeTimerThread()
        {
            // Cancellation is enabled but progress reporting is not, so the ProgressChanged
            // handler wired below is never raised by this worker.
            bgWorkerTimer = new System.ComponentModel.BackgroundWorker();
            bgWorkerTimer.WorkerSupportsCancellation = true;
            bgWorkerTimer.DoWork +=
                new DoWorkEventHandler(bgWorkerTimer_DoWork);
            bgWorkerTimer.ProgressChanged +=
                new ProgressChangedEventHandler(
                bgWorkerTimer_ProgressChanged);
            bgWorkerTimer.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                bgWorkerTimer_RunWorkerCompleted);
        }

        /// <summary>
        /// Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form shuts the local web service host so its port is released.
            Log.Logger.Debug("AgentForm_FormClosing");

            if (_host != null)
            {
                _host.Close();
            }
        }

        /// <summary>
        /// Language localization
        /// </summary>
        protected void LocalizeUI()
        {
            Log.Logger.Debug("LocalizeUI");

            // Stays empty when neither registry view has the key; Int32.Parse then throws and the
            // catch falls back to en-us.
            string strcultureInfo = string.Empty;

            // Get localization setting for 32 bits OS
            RegistryKey rk = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
            rk = rk.OpenSubKey(@"SOFTWARE\Eversense\DesktopClient");
            if (null != rk)
            {
                // The value is read as a numeric LCID string, for example "1033", which
                // Int32.Parse turns into a culture below.
                strcultureInfo = rk.GetValue("Localization").ToString();
                rk.Close();
            }

            // Get localization setting for 64 bits OS
            rk = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            rk = rk.OpenSubKey(@"SOFTWARE\Eversense\DesktopClient");
            if (null != rk)
            {
                strcultureInfo = rk.GetValue("Localization").ToString();
                rk.Close();
            }

            CultureInfo ci;
            try
            {
                // Any parse failure or unknown LCID lands in the catch, which picks en-us.
                ci = CultureInfo.GetCultureInfo(Int32.Parse(strcultureInfo));
            }
            catch (Exception exp)
            {
                ci = CultureInfo.GetCultureInfo("en-us");
            }

            // Only the UI culture of this thread changes, which is what TurinAgentRes lookups use;
            // number and date formatting keep the current culture.
            Thread.CurrentThread.CurrentUICulture = ci;

            lblSettingsWarning.Text = TurinAgentRes.Message_SettingsWarning;
            label1.Text = TurinAgentRes.Label_Username;
            label2.Text = TurinAgentRes.Label_Password;
            btnSubmit.Text = TurinAgentRes.Label_ReadUploadDeviceData;
            menuItemSettings.Text = TurinAgentRes.Menu_Open;
            chkDiagnosticLog.Text = TurinAgentRes.Label_UploadLog;
            menuItemClose.Text = TurinAgentRes.Menu_Exit;
        }

        /// <summary>
        /// Visibile
        /// </summary>
        /// <param name="visible"></param>
        protected void SetVisibility(bool visible)
        {
            Log.Logger.Debug("SetVisibility");
            // Showing restores the taskbar button first and then the normal state; hiding
            // minimizes first and then removes the taskbar button, the same order AgentForm_Resize
            // follows for a user minimize.
            if (visible)
            {
                ShowInTaskbar = true;
                WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Error message box
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        private void ShowError(string title, string message)
        {
            Log.Logger.Error(string.Format("ShowError: title = {0}, message = {1}", title, message));
            // Passing a new TopMost form as the owner makes the error box open above other
            // windows.
            MessageBox.Show(new Form { TopMost = true }, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Click menu on tool bar --> Settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSettings_Click(object sender, EventArgs e)
        {
            Log.Logger.Debug("menuItemSettings_Click");
            // The tray menu's Open item brings the window back after a minimize has hidden it from
            // the taskbar.
            SetVisibility(true);

        }

        /// <summary>
        /// Click exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, whose handler closes the local host before the application
            // ends.
            Log.Logger.Debug("menuItemClose_Click");
            // exit agent application
            Close();
        }

        /// <summary>
        /// Reisize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgentForm_Resize(object sender, EventArgs e)
        {
            Log.Logger.Debug("AgentForm_Resize");
            // A user minimize also removes the taskbar button; the tray icon's menu is then the
            // way back.
            if (this.WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Check port
        /// </summary>
        /// <returns></returns>
        private int GetDefaultPort()
        {
            Log.Logger.Debug("GetDefaultPort");
            int defaultPort;
            // When DefaultPort is missing or not a number, an error is shown and Application.Exit
            // is requested. Application.Exit does not stop this method, so the caller still
            // receives 0, the value TryParse leaves on failure.
            if (!Int32.TryParse(ConfigurationManager.AppSettings["DefaultPort"], out defaultPort))
            {
                ShowError(TurinAgentRes.Message_Error, TurinAgentRes.Message_InvalidPort);
                Application.Exit();
            }

            return defaultPort;
        }

        private string[] GetPhoenixPortNames()
        {
            // Returns only the port names the scanner found, in its order; the array is empty when
            // no port is listed.
            List<String> portList = new List<String>();
            ST32PortScanner st32 = new ST32PortScanner();
            st32.GetAllSerialPorts(false);
            List<COMPortInfo> allPorts = st32.Ports;
            for (int index = 0; index < allPorts.Count; index++)
            {
                portList.Add(allPorts[index].Name);
            }
            return portList.ToArray();
        }

        /// <summary>
        /// Any status other than PORT_NOT_READER or PORT_OPEN_FAILED counts as a successful
        /// connection; an exception from the connect call also yields false.
        /// </summary>
        public bool ConnectReader(String port)
            {
                try
                { 
                    PortStatus resultCode;
                    resultCode = Transmitter.ConnectTransmitter(port);

                    if (resultCode == PortStatus.PORT_NOT_READER)
                    {
                        return false;
                    }
                    else if (resultCode == PortStatus.PORT_OPEN_FAILED)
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

        private bool ConnectToTransmitter()
        {
            // The port list is scanned again on every call, so a device plugged in since the last
            // scan is found.
            string[] portNames = this.GetPhoenixPortNames();
            bool retValue;

            retValue = false;
                                
            // First pass: the first port that connects wins and the method returns at once.
            for (int index = 0; index < portNames.Length; index++)
            {
                string strPortName = portNames[index];
                retValue = ConnectReader(strPortName);
                if (retValue)
                {
                    return retValue;
                }
            }

            // With no port listed at all, the status shows not connected and the download buttons
            // are disabled.
            if (portNames.Length == 0)
            {
                progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                progressBarForm.Refresh();
                enableDisableButtons(false);
                return false;
            }

            // With ports listed but none accepted, every port is tried once more; the loop stops
            // at the first success, and otherwise the last attempt's result is returned.
            for (int index = 0; index < portNames.Length; index++)
            {
                string strPortName = portNames[index];
                retValue = ConnectReader(strPortName);
                if (retValue)
                {
                    break;
                }
            }
            return retValue;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Log.Logger.Debug("btnReadUpload_Click");

            // check username and password are not empty
            if (chkDiagnosticLog.Checked)
            {
                if (txtPassword.Text == "")
                {
                    progressBarForm.updateProgressText(TurinAgentRes.Message_Credentials_Empty, false, false);
                    progressBarForm.Refresh();
                    return;
                }

            }
            else if (txtUserName.Text == "" || txtPassword.Text == "")
            {
                MessageBox.Show(TurinAgentRes.Message_Credentials_Empty);
                return;
            }

            // attempt to save the username for an unrestricted user on disk in the AppData HomeDir.
            try
            {
                // Writes the typed user name into the exe configuration and reloads appSettings so
                // AgentForm_Load restores it next start. A ConfigurationErrorsException is only
                // written to the console, and the button then stays enabled.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                config.AppSettings.Settings["StoreUserName"].Value = txtUserName.Text;
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                btnSubmit.Enabled = false;
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }

            if (!chkDiagnosticLog.Checked)
            {
                try
                {
                    String strUploadURL = ConfigurationManager.AppSettings["StandaloneModeUploadURL"];
                }
                catch (HIDDeviceException ex)
                {
                    ShowError(TurinAgentRes.Message_DeviceError, TurinAgentRes.Message_HIDDeviceException);
                }
            }
            else
            {
                String strUploadURL = ConfigurationManager.AppSettings["RestApiUploadURL"];
                if (!txtPassword.Text.Equals("PASSWORD_PLACEHOLDER"))
                {
                    progressBarForm.updateProgressText(TurinAgentRes.Message_InvalidPassword, false, false);
                    progressBarForm.Refresh();
                }
            }

            // Re-enables the button on every path that gets past the input check.
            btnSubmit.Enabled = true;
        }

        private void chkDiagnosticLog_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecked shows both credential fields; checked hides only the user name and its
            // label, while the password, its label and the submit button stay visible in both
            // states.
            if (!(chkDiagnosticLog.Checked))
            {
                label1.Visible = true;
                label2.Visible = true;
                txtUserName.Visible = true;
                txtPassword.Visible = true;
                btnSubmit.Visible = true;
                lblSettingsWarning.Text = TurinAgentRes.Message_SettingsWarning;

            }
            else
            {
                label1.Visible = false;
                label2.Visible = true;
                txtUserName.Visible = false;
                txtPassword.Visible = true;
                btnSubmit.Visible = true;
                lblSettingsWarning.Text = TurinAgentRes.Message_UploadDiagnosticLog;
            }
        }

        private void btn_UpgradeFirmware_Click(object sender, EventArgs e)
        {
        }

        public string getFileFromServer()
        {
            // Returned unchanged when the request or read fails.
            string result = "N/A";
            try
            {
                // Uses the operating system's installed UI language, not the thread culture chosen
                // in LocalizeUI; German gets its own file and every other language gets the
                // English one.
                switch (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName)
                {
                    case "en":
                        {
                            var request = WebRequest.Create("https://updates.example/Firmware/FirmwareVersion_en.xml");

                            using (var response = request.GetResponse())
                            using (var stream = new StreamReader(response.GetResponseStream()))
                            {
                                // The whole response body is returned as one string.
                                result = stream.ReadToEnd();
                                stream.Close();
                            }
                            break;
                        }
                    case "de":
                        {
                            var request = WebRequest.Create("https://updates.example/Firmware/FirmwareVersion_de.xml");

                            using (var response = request.GetResponse())
                            using (var stream = new StreamReader(response.GetResponseStream()))
                            {
                                result = stream.ReadToEnd();
                                stream.Close();
                            }
                            break;

                        }
                    default:
                        {
                            var request = WebRequest.Create("https://updates.example/Firmware/FirmwareVersion_en.xml");

                            using (var response = request.GetResponse())
                            using (var stream = new StreamReader(response.GetResponseStream()))
                            {
                                result = stream.ReadToEnd();
                                stream.Close();
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as no network or an HTTP error status, leaves result at "N/A"
                // and shows a server error in the status text.
                progressBarForm.updateProgressText(TurinAgentRes.Message_ServerError, false, false);
                progressBarForm.Refresh();
            }


            return result;
        }

        public bool DownloadDeviceData(String userName, String pw, string deviceType, string siteUrl)
        {
            try
            {
                // Removes the port's own DataReceived handler for the length of the download. The
                // finally blocks of performDownloadData and of the raw and block read helpers add
                // it back.
                CommunicationCommonLibrary.Connection.Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(CommunicationCommonLibrary.Connection.Transmitter.Port.ReaderSerialPort_DataReceived);
                // The version string is read before the connection check, so a failing read jumps
                // to the catch below even when connected.
                firmwareversion_str = CommunicationCommonLibrary.Command.QuickCommands.GetReaderSoftwareVersion();
                Console.WriteLine("---Firmware Version:" + firmwareversion_str);

                if (connectResult)
                {
                   
                    // A placeholder maximum; each phase later sets its own maximum.
                    progressBarForm.SetProgressBarMax(100);
                    // A fresh worker is built for each download and its three handlers are wired
                    // on that new object, so a second download does not get them twice.
                    bgWorkerRegister = new BackgroundWorker();
                    bgWorkerRegister.WorkerReportsProgress = true;
                    bgWorkerRegister.WorkerSupportsCancellation = true;
                    bgWorkerRegister.DoWork += new DoWorkEventHandler(bgWorkerRegister_DoWork);
                    bgWorkerRegister.ProgressChanged += new ProgressChangedEventHandler(bgWorkerRegister_ProgressChanged);
                    bgWorkerRegister.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerRegister_RunWorkerCompleted);

                    if (connectResult)
                    {
                        // Runs synchronously on the UI thread; it returns only after the header,
                        // registers, logs and upload attempt are done.
                        performDownloadData(siteUrl);
                    }

                }
                else
                {
                    AppGlobals.agentFormPtr.progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                    AppGlobals.agentFormPtr.progressBarForm.Refresh();
                }
            }
            catch (Exception exp)
            {
                // Also catches the HIDDeviceNotFoundException that performDownloadData throws
                // after its own message box.
                AppGlobals.agentFormPtr.progressBarForm.updateProgressText("Could not autodetect comport for device", false, false);
                AppGlobals.agentFormPtr.progressBarForm.Refresh();
            }
            // The result is true on every path, including failures, which are reported only
            // through the status text.
            return true;
        }

        private void CheckResponseStatus(ResponseStatus respStatus, ref bool bDataAvailable, ref ProgressStatus bProgressStatus)
        {
            // OK marks that some data arrived; NO_DATA changes nothing; any other status marks the
            // run as ERROR. The flags are only ever raised, never cleared, so one OK log leaves
            // bDataAvailable true for the whole run.
            switch (respStatus)
            {
                case ResponseStatus.OK:
                    bDataAvailable = true;
                    break;
                case ResponseStatus.NO_DATA:
                    break;
                default:
                    bProgressStatus = ProgressStatus.ERROR;
                    break;
            }
        }

        private void performDownloadData(string siteUrl)
        {
            bool bDataAvailable = false;
            // Cleared here, so the header block below runs on every call.
            csvHeaderAdded = false;
            StringBuilder hCSV = new StringBuilder("");
            
            try
            {
                if (!connectResult)
                {
                    progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                    progressBarForm.Refresh();
                }
                else
                {
                    // The progress maximum for the register phase comes from the running register
                    // count.
                    maxProgress = totalRegistersToDownload;
                    progressBarForm.SetProgressBarMax(maxProgress);
                    // File name parts are study, fixed zeros, transmitter serial number, site
                    // number, more fixed zeros and the local time. The "hh" format gives a 12-hour
                    // clock with no AM/PM marker.
                    _readerhistoryFileName = _study + "_0000_" + CommunicationCommonLibrary.Command.QuickCommands.GetSerialNumber() + "_" + _siteNo + "_0000_000" + DateTime.Now.ToString("yyyy.MM.ddThh.mm.ss") + ".csv";
                    // Sets a library-wide download time of 2000 milliseconds before any log
                    // command is sent.
                    CommunicationCommonLibrary.Util.LibrayGlobals.DownloadTimeInMilliSeconds = 2000;
                    // The memory map version is kept in AppGlobals because
                    // LogEventFactory.GetEvent and the glucose algorithm branch of
                    // SpecialDownloadLog read it.
                    AppGlobals.MEMORYMAPVERSION = CommunicationCommonLibrary.Command.QuickCommands.GetMemoryMapVersion();
                    // Builds the address map from AppGlobals.FWVERSION, which
                    // btnDiagnosticlog_Click sets. DownloadLog later reads memoryAddressMapping
                    // for the three logs that are read by address, so this must come before any
                    // DownloadLog call.
                    CommunicationCommonLibrary.Connection.MemoryAddressMap.InitializeMemoryAddressMapping(AppGlobals.FWVERSION);

                    if (!csvHeaderAdded)
                    {
                        // The worker writes the CSV header to the file first, so the header sits
                        // above the register rows.
                        bgWorkerRegister.RunWorkerAsync();

                        // Waits for the header worker while pumping messages; without DoEvents the
                        // worker's ProgressChanged events, which run on this thread, could not be
                        // processed. A lost connection is reported here, but the wait still
                        // continues until the worker finishes.
                        while (bgWorkerRegister.IsBusy == true)
                        {
                            if (!Transmitter.Port.IsConnected)
                            {
                                progressBarForm.RemoveProgressBar();
                                progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadFailed, true, false);
                                progressBarForm.Refresh();

                                if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadFailed) == DialogResult.OK)
                                {
                                    if (!Transmitter.Port.IsConnected)
                                    {
                                        enableDisableButtons(false);
                                    }
                                }
                            }
                            Application.DoEvents();
                        }
                        // write reading register values to file

                        Download_All_Registers(firmwareversion_str);

                        csvHeaderAdded = true;
                        hCSV.Clear();
                    }

                    // Logs are downloaded in a fixed order, and each result only feeds the shared
                    // flags, so one failing log does not stop the ones after it.
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG, "Download Math Parameter Log"), ref bDataAvailable, ref bProgressStatus);
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_ALERT_LOG, "Download Alert Log"), ref bDataAvailable, ref bProgressStatus);
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_ERROR_LOG, "Download Error Log"), ref bDataAvailable, ref bProgressStatus);
                    ResponseStatus respStatus;
                    // A culture-sensitive string comparison of version text: "2.0b" sorts after
                    // "2.09" and before "2.0c" and takes this branch, while "2.00" takes the
                    // below-2.01 branch and "2.05" the other. All three branches send the same
                    // command and differ only in the console text.
                    if (string.Compare(firmwareversion_str, "2.09") > 0 && (string.Compare(firmwareversion_str, "2.0c") < 0))
                    {
                        Console.WriteLine("--- Download one pair of date/time BGM (<2.01)");
                        respStatus = DownloadLog(CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, "Download Blood Glucose Log");
                    }
                    else
                    {
                        if (string.Compare(firmwareversion_str, "2.01") < 0)
                        {
                            Console.WriteLine("--- Download one pair of date/time BGM (<2.01)");
                            respStatus = DownloadLog(CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, "Download Blood Glucose Log");
                        }
                        else
                        {
                            Console.WriteLine("--- Download two pairs of date/time BGM (>=2.01)");
                            respStatus = DownloadLog(CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, "Download Blood Glucose Log");
                        }
                    }

                    CheckResponseStatus(respStatus, ref bDataAvailable, ref bProgressStatus);

                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG, "Download Patient Event Log"), ref bDataAvailable, ref bProgressStatus);
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_BATTERY_LOG, "Download Battery Log"), ref bDataAvailable, ref bProgressStatus);
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG, "Download Miscellaneous Event Log"), ref bDataAvailable, ref bProgressStatus);
                    CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG, "Download Sensor Glucose Data Log"), ref bDataAvailable, ref bProgressStatus);

                    // The boot log is read only when isOTWTransmitter returns 1.
                    if (AppGlobals.isOTWTransmitter() == 1)
                        CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG, "Download Boot Log"), ref bDataAvailable, ref bProgressStatus);

                    // The Glucose Algo Log is only available in FW Greater than or equal to 6.04.01
                    if (AppGlobals.FWVERSION >= 60401)
                    {
                        CheckResponseStatus(DownloadLog(CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG, "Download Glucose Algo Log"), ref bDataAvailable, ref bProgressStatus);
                    }
                }
                // The finally block below still runs, so the upload step follows a normal return.
                return;
            }
            catch (Exception exp)
            {
                // After the message box the error is rethrown as HIDDeviceNotFoundException. The
                // finally block runs before it leaves, so an upload can still be tried after a
                // failure.
                MessageBox.Show(exp.Message);
                throw new HIDDeviceNotFoundException("Could not autodetect comport for device");
            }
            finally
            {
                // When the transmitter is still there, the serial handler is restored and the file
                // is uploaded; otherwise the status and a message box report the failed upload.
                if (Transmitter.Port.IsTransmitterConnected())
                {
                    CommunicationCommonLibrary.Connection.Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(CommunicationCommonLibrary.Connection.Transmitter.Port.ReaderSerialPort_DataReceived);
                    UploadFile_DMSServer(_readerhistoryFileName, _logFolderPath + "\\" + _readerhistoryFileName, siteUrl);
                }
                else
                {
                    progressBarForm.RemoveProgressBar();
                    progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadFailed, true, false);
                    progressBarForm.Refresh();

                    if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadFailed) == DialogResult.OK)
                    {
                        if (!Transmitter.Port.IsConnected)
                        {
                            enableDisableButtons(false);
                        }
                    }
                }
            }
        }

        public void UploadFile_DMSServer(string file, string fileName, string siteUrl)
        {
            try
            {

                // Added to check the connectivity.
                if (!(AppGlobals.CheckInternetConnectivity()))
                {
                    AppGlobals.internetConn = false;
                    progressBarForm.updateProgressText(TurinAgentRes.Message_NoInternetConnection, false, false);
                    progressBarForm.Refresh();
                    progressBarForm.RemoveProgressBar();
                    MessageBox.Show(TurinAgentRes.Message_NoInternetConnection);
                    return;
                }

                // The upload goes to the SiteURL setting with "//Upload.aspx" appended;
                // WebClient.UploadFile sends the file as a POST.
                string strSiteUrl = ConfigurationManager.AppSettings["SiteURL"];              
                WebClient client = new WebClient();
                client.UploadFile(strSiteUrl + @"//Upload.aspx", fileName);
                progressBarForm.RemoveProgressBar();
                progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadSuccess, true, false);
                progressBarForm.Refresh();
                enableDisableButtons(true);
                // Pressing OK on the success box requests application exit; Application.Exit
                // returns, so the delete at the end still runs.
                if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadSuccess) == DialogResult.OK)
                {
                    Application.Exit();
                }
            }
            catch (Exception exp)
            {
                // Upload errors are reported but not rethrown, so the file is deleted after a
                // failed upload as well.
                progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadFailed, true, false);
                progressBarForm.Refresh();

                if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadFailed) == DialogResult.OK)
                {
                    if (!Transmitter.Port.IsConnected)
                    {
                        enableDisableButtons(false);
                    }
                }
            }
            // Delete the file when we are done
            File.Delete(fileName);
        }

        private bool Download_All_Registers(String strFWVersion)
        {
            XmlDocument acceptedXMLDoc = new XmlDocument();
            XmlNode node = null;
            StringBuilder CSV = new StringBuilder("");
            bool bResult = true;
            
            try
            {
                // A disconnected transmitter is reported and recorded but does not stop the
                // method; DownloadRegisters then returns false for each group.
                if (!Transmitter.Port.IsTransmitterConnected())
                {
                    progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                    progressBarForm.Refresh();
                    connectResult = false;
                    AppGlobals.txConnected = connectResult;
                }

                Int32 fwVersion = AppGlobals.FWVERSION;
                String strMemoryMapVersion = String.Empty;
                
                // The returned string is loaded as XML text below; the out argument supplies the
                // memory map version.
                String strRegisterMemoryMapPath = RegisterUtil.GetRegisterMemoryMapPath(fwVersion, out strMemoryMapVersion);
                
                acceptedXMLDoc.LoadXml(strRegisterMemoryMapPath);
                // The first line written by this phase is the memory map version.
                CSV.AppendLine(strMemoryMapVersion);
                // The four register groups are read in this order, and a failure in one only
                // clears the result, so later groups are still attempted.
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                if (!DownloadRegisters(node, CSV, "Downloading Production Mode Registers"))
                {
                    bResult = false;
                }

                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                if (!DownloadRegisters(node, CSV, "Downloading Pass Through Registers"))
                {
                    bResult = false;
                }
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                if (!DownloadRegisters(node, CSV, "Downloading Patient Setting Registers"))
                {
                    bResult = false;
                }
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                if (!DownloadRegisters(node, CSV, "Downloading Glucose Alarm Alert Registers"))
                {
                    bResult = false;
                }

                // Log registers come from a second memory map document chosen by both the version
                // string and the numeric firmware version.
                acceptedXMLDoc = null;
                acceptedXMLDoc = new XmlDocument();
                node = null;

                String strLogRegisterMemoryMapPath = RegisterUtil.GetLogRegisterMemoryMapPath(strFWVersion, fwVersion);
                
                acceptedXMLDoc.LoadXml(strLogRegisterMemoryMapPath);
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/LogRegisters");
                if (!DownloadRegisters(node, CSV, "Downloading Log Registers"))
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing group node, makes the result false.
                bResult = false;
            }
            finally
            {
                acceptedXMLDoc = null;
                // Runs even after a failure, so every row collected so far is still saved.
                if (CSV.Length > 0)
                {
                    CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(CSV.ToString(), _logFolderPath, _readerhistoryFileName);
                }
            }
            return bResult;

        }

        private IRegisterControl GetRegisterControl(XmlNode xNode)
        {

                string registerType;
                object controldata = null;
                try
                {
                    // A node without a RegisterType attribute gets a RegisterTextBox control.
                    if (xNode.Attributes["RegisterType"] == null)
                    {
                        registerType = "RegisterTextBox";
                    }
                    else
                    {
                        registerType = xNode.Attributes["RegisterType"].Value;
                    }

                    controldata = RegisterUtil.GetRegisterControlData(xNode);
                    // The factory's control is cast first to Control and then to IRegisterControl;
                    // a cast or factory failure returns null.
                    Control c = (Control)RegisterControlFactory.GetRegisterControl(registerType, controldata);
                    return (IRegisterControl)c;
                }
                catch (Exception)
                {
                    return null;
                }
            }

        private bool DownloadRegisters(XmlNode xmlnode, StringBuilder CSV, string message)
        {
            XmlNodeList xnList;
            XmlNode node;
            int itration = 0;
            string readResult = "";
            bool bretValue = true;
            int iScannedRegisters = 0;
            int iFailedScanRegisters = 0;

            try
            {
                // Nothing is read while the port reports disconnected.
                if (!Transmitter.Port.IsConnected)
                {
                    return false;
                }
                if (xmlnode.HasChildNodes)
                {
                    xnList = xmlnode.ChildNodes;

                    bool bVisible = true;

                    // The whole phase shares one maximum, maxProgress, set in performDownloadData.
                    progressBarForm.SetProgressBarMax(maxProgress);
                    progressBarForm.Refresh();

                    // Every row of this group starts with a prefix chosen by the firmware version.
                    String strRegisterHeaderPrefix = RegisterUtil.GetRegisterHeaderPrefix(AppGlobals.FWVERSION);
                    for (itration = 0; itration <= xnList.Count - 1; itration++)
                    {
                        Application.DoEvents();
                        node = xmlnode.ChildNodes[itration];
                        bVisible = true;
                        XmlNode att = node.Attributes["Visible"];
                        // Registers marked Visible="false" count as scanned but produce no row and
                        // no progress step.
                        if (att != null && att.Value == "false")
                        {
                            bVisible = false;
                            iScannedRegisters++;
                        }
                        if (bVisible)
                        {
                            bool bReadonly;
                            if (node.Attributes["Readonly"] != null)
                            {
                                bReadonly = Convert.ToBoolean(node.Attributes["Readonly"].Value);
                            }
                            String outvalue = "";
                            String outstr = "";

                            IRegisterControl rc = GetRegisterControl(node);

                            // Address, NodeText and NoOfBytes must be present on every visible
                            // node.
                            string regtxt = node.Attributes["Address"].Value;
                            string nodeText = node.Attributes["NodeText"].Value;
                            string noOfBytes = node.Attributes["NoOfBytes"].Value;

                            // The row starts as prefix, address, name and byte count, for example
                            // prefix + "0x0010,Name,2,", and the read value is appended only when
                            // the read succeeds.
                            outstr = strRegisterHeaderPrefix + regtxt + ",";
                            outstr = outstr + nodeText + ",";
                            outstr = outstr + noOfBytes + ",";

                            // The "0x" is removed before the read, so "0x0010" is passed as
                            // "0010". A failed read still writes the row without a value and makes
                            // the group's result false.
                            if (!rc.GetCSVLine(regtxt.Replace("0x", ""), Convert.ToInt32(noOfBytes), out outvalue, out readResult))
                            {
                                bretValue = false;
                                iFailedScanRegisters++;
                            }
                            else
                            {
                                iScannedRegisters++;
                                outstr += outvalue;
                            }
                            // One register step is taken from the running counts for each visible
                            // register, whether its read succeeded or not.
                            --totalRegistersToDownload;
                            totalBlocksToDownload = totalBlocksToDownload - 0.1;
                            CSV.AppendLine(outstr);
                            progressBarForm.IncrementProgress();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Any exception ends the loop early and returns the result gathered so far.
            return bretValue;
        }

        public ResponseStatus DownloadLog(CommandID cmdID, string message)
        {
            // Stays ERROR when first_rec_no is larger than last_rec_no, because the record loop
            // below then never runs.
            ResponseStatus response = ResponseStatus.ERROR;
            byte[] response_bytes	= null;
            uint first_rec_no;
            uint last_rec_no;
            ushort actIncr;

            StringBuilder outputBytes = new StringBuilder("");
            try
            {
                // Records per request depend on the command and the firmware.
                actIncr = Helper.GetDownloadBlockSize(cmdID, AppGlobals.FWVERSION);
                DownloadCommands.GetFirstLastRecordNumber(cmdID, AppGlobals.FWVERSION, out first_rec_no, out
                        last_rec_no);

                // With first 1 and last 100 this gives 100; the value only sets the progress
                // maximum.
                uint totalRecords = (uint)Math.Abs(last_rec_no - first_rec_no + 1);

                progressBarForm.SetProgressBarMax((int)totalRecords);
                progressBarForm.Refresh();

                // These three logs are read straight from memory in 4 KB blocks through
                // SpecialDownloadLog instead of by record-number commands.
                if (cmdID == CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG || cmdID == CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG || cmdID == CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG)
                {
                    response = ResponseStatus.OK;
                    MemoryAddressSpan logSpan = ((MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID]);
                    StringBuilder CSV = new StringBuilder("");
                    if (cmdID == CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG)
                    {
                        // The sensor log is read only when both record numbers are non-zero;
                        // otherwise NO_DATA is returned without a memory read.
                        if (first_rec_no != 0 && last_rec_no != 0)
                        {
                            SpecialDownloadLog(LogType.SENSORLONG, logSpan.StartAddress, logSpan.EndAddress, CSV, bg: null);
                        }
                        else
                        {
                            response = ResponseStatus.NO_DATA;
                            return response;
                        }
                    }
                    else if (cmdID == CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG)
                    {
                        // The boot and algorithm logs are read whatever the record numbers are.
                        SpecialDownloadLog(LogType.BOOTLOADER, logSpan.StartAddress, logSpan.EndAddress, CSV, bg: null);
                    }
                    else
                    {
                        SpecialDownloadLog(LogType.GLUCOSEALGO, logSpan.StartAddress, logSpan.EndAddress, CSV, bg: null);
                    }

                    if (CSV.Length > 0)
                    {
                        CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(CSV.ToString(), _logFolderPath, _readerhistoryFileName);
                    }
                }
                else
                {
                    for (uint curStRec = first_rec_no; curStRec <= last_rec_no; curStRec++)
                    {
                        uint curEndRec;
                        // Each request covers curStRec through curEndRec, and after the reply
                        // curStRec jumps to curEndRec before the loop adds one. With first 1, last
                        // 25 and actIncr 10 the requests are 1–11, 12–22 and 23–25.
                        if ((curStRec + actIncr) >= last_rec_no)
                        {
                            curEndRec = last_rec_no;
                        }
                        else
                        {
                            curEndRec = curStRec + actIncr;
                        }

                        response = DownloadCommands.SendDownloadCommand(cmdID, curStRec, curEndRec, out response_bytes);
                        System.Console.WriteLine(" ---- resp status: " + response.ToString());
                        // Any status other than OK stops the log; blocks already saved stay in the
                        // file.
                        if (response == ResponseStatus.NO_DATA)
                        {
                            return response;
                        }
                        else if (response != ResponseStatus.OK)
                        {
                            return response;
                        }

                        // Only the first block checks whether the event header is already in the
                        // buffer; later blocks pass false, which marks the header as present.
                        if (curStRec == first_rec_no)
                        {
                            response = ReadResponseBytesInBlocks(cmdID, curStRec, last_rec_no, outputBytes, true);
                        }
                        else
                        {
                            response = ReadResponseBytesInBlocks(cmdID, curStRec, last_rec_no, outputBytes, false);
                        }

                        if (response != ResponseStatus.OK)
                        {
                            return response;
                        }

                        curStRec = curEndRec;

                        // Each block is saved and the buffer cleared, so memory use stays at one
                        // block.
                        if (outputBytes.Length > 0)
                        {
                            CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(outputBytes.ToString(), _logFolderPath, _readerhistoryFileName);
                            outputBytes.Clear();
                        }
                    }

                    if (outputBytes.Length > 0)
                    {
                        CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(outputBytes.ToString(), _logFolderPath, _readerhistoryFileName);
                        outputBytes.Clear();
                    }
                }

                // After a successful record loop response holds OK, so both returns give OK there;
                // the early returns above carry the failures.
                if (response != ResponseStatus.OK)
                {
                    return response;
                }

                return ResponseStatus.OK;
            }
            catch (Exception ex)
            {
                Console.WriteLine("------ Exception " + ex.Message);
                // Any exception, including one rethrown by ReadResponseBytesInBlocks, becomes
                // ERROR.
                return ResponseStatus.ERROR;
            }
        }
        private ResponseStatus ReadResponseBytesInBlocks(CommandID cmdID, uint startingRecord, uint lastRecord, StringBuilder CSV, bool checkHeaderStatus = true)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            ResponseStatus respStatus = ResponseStatus.OK;
            List<ILogEvent> logEventCol = null;

            try
            {
                // Waits for the reply to the download command just sent, with the download
                // timeout.
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);
                if (response == ResponseStatus.OK)
                {
                    // A non-OK parse status is remembered as the result, but any events that were
                    // parsed are still written.
                    response = DownloadCommands.GetEventCollection(cmdID, AppGlobals.AlgorithmFormatVersion, out logEventCol, AppGlobals.FWVERSION);
                    if (response != ResponseStatus.OK)
                    {
                        respStatus = response;
                    }
                    if (logEventCol != null && logEventCol.Count > 0)
                    {
                        bool HeaderPresent = false;
                        for (uint index = 0; index < logEventCol.Count; index++)
                        {
                            Application.DoEvents();
                            ILogEvent log = logEventCol[(int)index];
                            if (checkHeaderStatus)
                            {
                                // Searches the whole buffer for this event type's header text and
                                // passes the answer to GetCSVLine.
                                HeaderPresent = ((CSV.ToString().Contains(log.GetEventTypeHeader())) ? true : false);
                            }
                            else
                            {
                                HeaderPresent = true;
                            }
                            CSV.AppendLine(log.GetCSVLine(HeaderPresent));
                        }
                    }
                }
                else
                {
                    // A failed read writes an error row holding the raw reply bytes as spaced hex.
                    CSV.AppendLine("ERROR IN DOWNLOADING-" + Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' '));
                    respStatus = response;
                }

                return respStatus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static string ReadResponseBytes_RawBytes()
        {
            try
            {
                if (Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL) == ResponseStatus.OK)
                {
                    // The slice counts three characters per byte, two digits and the separating
                    // space. Skipping 12 characters drops the first four bytes, and 4096 * 3 - 1 =
                    // 12287 characters cover 4096 bytes with no trailing space, so splitting on '
                    // ' yields 4096 entries. A shorter reply gives fewer entries, which the callers
                    // ask for again.
                    string formatted = Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' ');
                    string readBLockBytesPerRecord = formatted.Length > 12 ? formatted.Substring(12, Math.Min(formatted.Length - 12, (4096 * 3) - 1)) : string.Empty;
                    return readBLockBytesPerRecord;
                }
                else
                {
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after every read, successful or not, adding the serial DataReceived handler
                // back.
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }

        }

        public static List<ILogEvent> GetLogCollection(LogType logTYpe, BackgroundWorker bg = null)
        {
            MemoryAddressSpan memoryMap = MemoryAddressMap.GetMemoryMap(logTYpe);
            uint recordsStartAddress = memoryMap.StartAddress;
            uint recordsEndAddress = memoryMap.EndAddress;

            List<ILogEvent> logEventCol = new List<ILogEvent>();

            try
            {
                // Record size comes from an empty event of this log type plus one type byte,
                // except for the boot log.
                ushort recordSize = LogEventFactory.GetEvent(logTYpe, null, false, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, AppGlobals.MEMORYMAPVERSION).GetSize();

                if (logTYpe != LogType.BOOTLOADER)
                {
                    recordSize += 1; // Add one for the Type byte
                }

                // Records that fit in one 4096-byte block; a 33-byte record gives 124 records
                // covering 4092 bytes, and the last 4 bytes of the block are not parsed.
                ushort SendLoopCount = (ushort)(4096 / recordSize);
                uint first_rec_no;
                uint last_rec_no;
                DownloadCommands.GetFirstLastRecordNumber(logTYpe, AppGlobals.FWVERSION, out first_rec_no, out last_rec_no);
                uint totalRecords = (uint)Math.Abs(last_rec_no - first_rec_no + 1);
                uint recordsProcessed = 0;

                for (uint iAddress = recordsStartAddress; iAddress <= recordsEndAddress; iAddress += 4096)
                {
                    // The address is sent as six hex digits, for example 720896 becomes "0B0000".
                    String hexAddress = iAddress.ToString("X6");

                    // Progress is reported only when a worker is given, and never for the boot
                    // log.
                    if (bg != null && logTYpe != LogType.BOOTLOADER)
                    {
                        if (totalRecords > 0)
                        {
                            bg.ReportProgress(0, "Downloading - " + Convert.ToString(recordsProcessed) + "/" + Convert.ToString(totalRecords) + " Records. ");
                        }
                        else
                        {
                            bg.ReportProgress(0, "Downloading - Record No: " + Convert.ToString(recordsProcessed));
                        }
                    }
                    // Transmitter requires 4K block transfers when using the 41 command
                    SendCommandBytes4K(hexAddress);
                    List<string> readAllBytes = ReadResponseBytes_RawBytes().Split(' ').OfType<string>().ToList(); // read entire 4096 bytes

                    int i = 0;
                    bool bReadTimeOut = false;
                    bool ISCOMPLETE_EMPTY_RECORD = true;
                    // A short reply, including an empty one that splits into a single entry, is
                    // requested again up to 19 times, 200 ms apart; on the 20th count the block is
                    // skipped.
                    while (readAllBytes.Count < 4096)
                    {
                        Thread.Sleep(200);
                        i++;
                        if (i >= 20)
                        {
                            bReadTimeOut = true;
                            break;
                        }
                        SendCommandBytes(hexAddress);
                        readAllBytes = ReadResponseBytes_RawBytes().Split(' ').OfType<string>().ToList(); // read entire 4096 bytes
                    }
                    if (!bReadTimeOut)
                    {
                        int j = 0;
                        // Walks the block one record at a time; a record whose bytes are all 0xFF
                        // counts as empty.
                        for (j = 0; j < recordSize * SendLoopCount; j += recordSize)
                        {
                            // Loop around to find empty records.
                            List<string> extractedRawBytes = readAllBytes.GetRange(j, recordSize);
                            List<byte> lbyteList = new List<byte>();
                            ISCOMPLETE_EMPTY_RECORD = true;
                            foreach (string s in extractedRawBytes)
                            {
                                // Each entry is a two-digit hex string and only its first parsed
                                // byte is kept.
                                byte bb = Helper.StringToByteArray(s)[0];
                                if (bb != 0xFF)
                                {
                                    ISCOMPLETE_EMPTY_RECORD = false;
                                }
                                lbyteList.Add(bb);
                            }
                            if (!ISCOMPLETE_EMPTY_RECORD)
                            {
                                ILogEvent ilo = LogEventFactory.GetEvent(logTYpe, lbyteList, true, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, AppGlobals.MEMORYMAPVERSION);
                                logEventCol.Add(ilo);
                                recordsProcessed++;
                            }
                            else
                            {
                                // Except in the boot log, the first empty record ends both this
                                // block and, through the check below, the whole address loop,
                                // since records are taken as contiguous from the start address.
                                if (logTYpe != LogType.BOOTLOADER)
                                {
                                    break;
                                }
                            }
                        }
                        if (ISCOMPLETE_EMPTY_RECORD && logTYpe != LogType.BOOTLOADER)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)	// truck on by in case of any error during processing of the logs we don't want the interface to fail, so output is simply blank
            {

            }
            // Holds whatever was parsed before an exception, or an empty list.
            return logEventCol;
        }

        private static string SendCommandBytes4K(string startingAddress)
        {

            ICommand command;
            byte[] commandBytes;

            try
            {
                // Removes the port's serial handler before sending; the raw read helpers add it
                // back when they finish.
                CommunicationCommonLibrary.Connection.Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(CommunicationCommonLibrary.Connection.Transmitter.Port.ReaderSerialPort_DataReceived);
                command = CommandFactory.GetCommand(CommandID.CMD_GET_LARGE_SEGMENT_DATA_MEMORY);
                // The large segment memory command takes the block address as a three-byte field.
                command.AddField(startingAddress, CommandFieldType.ThreeByteAddressField);

                commandBytes = command.GetCommandBytes();
                Transmitter.SendTCPMessage(commandBytes, 0, commandBytes.Count());
                // Returns the sent bytes as spaced hex with a trailing space, or null when
                // building or sending fails.
                return Helper.FormatBytesToString(commandBytes, ' ') + " ";
            }
            catch (Exception ex)
            {

                return null;
            }
        }
        public void SpecialDownloadLog(LogType logTYpe, uint startAddress, uint endAddress, StringBuilder CSV, StringBuilder outputBytes = null, StringBuilder commandBytes = null, BackgroundWorker bg = null)
        {
            try
            {
                bool bHeadersPresent = false;
                uint first_rec_no;
                uint last_rec_no;
                // Same record sizing as GetLogCollection: the event size plus one type byte,
                // except for the boot log.
                ushort record_size = LogEventFactory.GetEvent(logTYpe, null, false, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, AppGlobals.MEMORYMAPVERSION).GetSize();
                if (logTYpe != LogType.BOOTLOADER)
                {
                    ++record_size;	// Add one for the Type byte
                }

                List<ILogEvent> BGMLogList = new List<ILogEvent>();
                if (logTYpe == LogType.GLUCOSEALGO)
                {
                    // For the algorithm log the whole sensor log is read first so each algorithm
                    // record can take the global counter of the sensor record with the same date
                    // and time.
                    BGMLogList = GetLogCollection(LogType.SENSORLONG, bg);
                }

                ushort SendLoopCount = (ushort)(4096 / record_size);

                DownloadCommands.GetFirstLastRecordNumber(logTYpe, AppGlobals.FWVERSION, out first_rec_no, out last_rec_no);
                uint totalRecords = (uint)Math.Abs(last_rec_no - first_rec_no + 1);
                uint recordsProcessed = 0;

                // Steps through the address span in 4096-byte blocks, both ends included.
                for (uint iAddress = startAddress; iAddress <= endAddress; iAddress += 4096)
                {
                    string recordData = string.Empty;
                    string readData = string.Empty;
                    String hexAddress = iAddress.ToString("X6");

                    if (bg != null && logTYpe != LogType.BOOTLOADER)
                    {
                        if (totalRecords > 0)
                        {
                            bg.ReportProgress(0, "Downloading - " + Convert.ToString(recordsProcessed) + "/" + Convert.ToString(totalRecords) + " Records. ");
                        }
                        else
                        {
                            bg.ReportProgress(0, "Downloading - Record No: " + Convert.ToString(recordsProcessed));
                        }
                    }

                    // Transmitter requires 4K block transfers when using the 41 command
                    readData = SendCommandBytes4K(hexAddress);
                    // The raw reply of each block's first request is what goes into outputBytes;
                    // replies to the resends below are not captured.
                    recordData = ReadResponseBytes_RawBytes();

                    try
                    {
                        // commandBytes receives the hex of each block's first command; nothing is
                        // added when sending failed and returned null.
                        if (commandBytes != null)
                        {
                            commandBytes.Append(readData);
                        }
                        if (outputBytes != null)
                        {
                            outputBytes.AppendLine(recordData + " ");
                        }
                    }
                    catch (Exception expFile) { }

                    // Read 4K in HEX
                    List<String> readAllBytes = recordData.Split(' ').OfType<string>().ToList();

                    int i = 0;
                    bool bReadTimeOut = false;
                    bool ISCOMPLETE_EMPTY_RECORD = true;
                    // Same resend rule as GetLogCollection: up to 19 resends 200 ms apart before
                    // the block is skipped.
                    while (readAllBytes.Count < 4096)
                    {
                        Thread.Sleep(200);
                        i++;
                        if (i >= 20)
                        {
                            bReadTimeOut = true;
                            break;
                        }
                        SendCommandBytes(hexAddress);
                        recordData = ReadResponseBytes_RawBytes();
                        readAllBytes = recordData.Split(' ').OfType<string>().ToList();
                    }

                    if (!bReadTimeOut)
                    {
                        int j = 0;
                        for (j = 0; j < record_size * SendLoopCount; j += record_size)
                        {
                            // Loop around to find empty records.
                            List<string> extractedRawBytes = readAllBytes.GetRange(j, record_size);
                            List<byte> lbyteList = new List<byte>();
                            ISCOMPLETE_EMPTY_RECORD = true;
                            foreach (string s in extractedRawBytes)
                            {
                                byte bb = Helper.StringToByteArray(s)[0];
                                if (bb != 0xFF)
                                {
                                    ISCOMPLETE_EMPTY_RECORD = false;
                                }
                                lbyteList.Add(bb);
                            }

                            if (!ISCOMPLETE_EMPTY_RECORD)
                            {
                                ILogEvent logEvent = LogEventFactory.GetEvent(logTYpe, lbyteList, true, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, AppGlobals.MEMORYMAPVERSION);
                                string tempCSV;
                                if (logTYpe == LogType.GLUCOSEALGO)
                                {
                                    // Matches on both date and time; without a match the record is
                                    // written with its own counter.
                                    ILogEvent bMatch0_5 = BGMLogList.Find(x => x.GetDateEvent() == logEvent.GetDateEvent() &&
                                        x.GetTimeEvent() == logEvent.GetTimeEvent());
                                    if (bMatch0_5 != null)
                                    {
                                        // The cast depends on the memory map version: "5.01" uses
                                        // GlucoseAlgoEvent60400 and any other version uses
                                        // GlucoseAlgoEvent60400_502.
                                        if (AppGlobals.MEMORYMAPVERSION == "5.01")
                                        {
                                            ((GlucoseAlgoEvent60400)logEvent).SetGlobalCounter(bMatch0_5.GetGlobalCounter());
                                        }
                                        else
                                        {
                                            ((GlucoseAlgoEvent60400_502)logEvent).SetGlobalCounter(bMatch0_5.GetGlobalCounter());
                                        }
                                    }
                                }
                                // Only the first non-empty record of the call is written with its
                                // header; every later record passes true.
                                tempCSV = logEvent.GetCSVLine(bHeadersPresent);
                                bHeadersPresent = true;
                                
                                CSV.AppendLine(tempCSV);
                                recordsProcessed++;
                                // Progress moves one step for each record written.
                                progressBarForm.IncrementProgress();
                                progressBarForm.Refresh();
                            }
                            else
                            {
                                // For every log but the boot log, the first empty record ends this
                                // block and then the address loop.
                                if (logTYpe != LogType.BOOTLOADER)
                                {
                                    break;
                                }
                            }
                        }
                        if (ISCOMPLETE_EMPTY_RECORD && logTYpe != LogType.BOOTLOADER)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)	// truck on by in case of any error during processing of the logs we don't want the interface to fail
            {
            }
        }

        private DateTime ConvertGMTDateTimeStringToLocalDateTime(string dateString, string timeString)
        {
            DateTime _retUtcDateTime;
            // Converts the GMT date and time strings with DateUtil.GMTToDisplayDateTime and
            // returns the result unchanged.
            _retUtcDateTime = CommunicationCommonLibrary.Util.DateUtil.GMTToDisplayDateTime(dateString, timeString);
            return _retUtcDateTime;
        }

        private void AddToBloodGlucoseList(string CSV)
        {
            try
            {
                // Splits on Environment.NewLine, so rows must end with the platform's line
                // separator.
                string[] arrayString = CSV.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (string recordString in arrayString)
                {
                    // Empty rows and the BGM header row are skipped, and only rows starting "BGM,"
                    // are parsed.
                    if ((recordString != String.Empty) && (recordString.StartsWith("BGM,MM/DD/YYYY") != true))
                    {
                        if (recordString.StartsWith("BGM,") == true)
                        {
                            string[] arrayEventTypeString = recordString.Split(',');
                            int stringArrayCount = arrayEventTypeString.Length;
                            // Fields are counted from the end of the row; for a 10-field row date,
                            // time, value and the flag field come from indexes 2, 3, 4 and 7.
                            string UTCDate = arrayEventTypeString[stringArrayCount - 8];
                            string UTCTime = arrayEventTypeString[stringArrayCount - 7];
                           
                            string glucoseValue = arrayEventTypeString[stringArrayCount - 6];
                            string glucoseProperty2 = arrayEventTypeString[stringArrayCount - 3];
                            DateTime transDateTime = ConvertGMTDateTimeStringToLocalDateTime(UTCDate, UTCTime);
                            // The flag field is turned into a user-facing calibration flag text.
                            CalibrationUseFlagMapper calMapper = new CalibrationUseFlagMapper(glucoseProperty2);
                            bloodGlucoseList.Add(new BloodGlucoseRecord
                         (DateTimeFormatter.getDateStringGivenDate(transDateTime),
                            DateTimeFormatter.getTimeStringGivenTime(transDateTime),
                            glucoseValue, calMapper.getUserFlagString()));
                        }
                    }
                }
            }//don't break listmode because of parsing problem - just output anything that we have so far
            catch (Exception)
            {
            }
            return;
        }

        private static void SendCommandBytes(string startingAddress)
        {

            ICommand command;
            byte[] commandBytes;

            try
            {
                // Sends the same large segment command as SendCommandBytes4K but leaves the serial
                // handler as it is, and errors are dropped.
                command = CommandFactory.GetCommand(CommandID.CMD_GET_LARGE_SEGMENT_DATA_MEMORY);
                command.AddField(startingAddress, CommandFieldType.ThreeByteAddressField);
                commandBytes = command.GetCommandBytes();
                Transmitter.SendTCPMessage(commandBytes, 0, commandBytes.Count());
            }
            catch (Exception ex)
            {
            }
        }

        private string ReadResponseBytes_RawSensorBytes()
        {
            try
            {
                string readBLockBytesPerRecord = string.Empty;
                if (Transmitter.ReadTCPMessage(CommandTimeout.CMD_ALL) == ResponseStatus.OK)
                {
                    // Same slicing as ReadResponseBytes_RawBytes: 12 characters dropped and at
                    // most 12287 characters kept.
                    string formatted = Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' ');
                    readBLockBytesPerRecord = formatted.Length > 12 ? formatted.Substring(12, Math.Min(formatted.Length - 12, (4096 * 3) - 1)) : string.Empty;

                    return readBLockBytesPerRecord;
                }
                else
                {
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // As in the other raw read, the serial handler is added back after every call.
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }

        }

        private void specialDownloadforSensorLog(uint noOfRecords)
        {
            try
            {
                bProgressStatus = ProgressStatus.SUCCESS;
                bool HeaderStatus = false;
                AppGlobals.isVeniceSensor();
                // An empty memory map version string is passed to the event factory here.
                ushort recordSize = LogEventFactory.GetEvent(LogType.SENSORLONG, null, false, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, "").GetSize();
                recordSize++; // Add one for the Type byte
                ushort SendLoopCount = (ushort)(4096 / recordSize);
                uint recordsProcessed = 0;
                // Reads from 704 KB (0x0B0000) to 4092 KB (0x3FF000) in 4 KB steps, which is 848
                // blocks.
                for (uint iAddress = 704 * 1024; iAddress <= 4092 * 1024; iAddress += 4096)
                {
                    string readData = string.Empty;
                    String hexAddress = iAddress.ToString("X6");
                    SendCommandBytes(hexAddress);
                    List<string> readAllBytes = ReadResponseBytes_RawSensorBytes().Split(' ').OfType<string>().ToList(); // read entire 4096 bytes
                    int i = 0;
                    bool bReadTimeOut = false;
                    // Here any reply that is not exactly 4096 entries is requested again, up to 19
                    // times.
                    while (readAllBytes.Count != 4096)
                    {
                        Thread.Sleep(200);
                        i++;
                        if (i >= 20)
                        {
                            bReadTimeOut = true;
                            break;
                        }
                        SendCommandBytes(hexAddress);
                        readAllBytes = ReadResponseBytes_RawSensorBytes().Split(' ').OfType<string>().ToList(); // read entire 4096 bytes
                    }
                    if (!bReadTimeOut)
                    {
                        for (int j = 0; j < recordSize * SendLoopCount; j += recordSize)
                        {
                            List<string> extractedRawBytes = readAllBytes.GetRange(j, recordSize);
                            List<byte> lbyteList = new List<byte>();
                            bool ISCOMPLETE_EMPTY_RECORD = true;
                            foreach (string s in extractedRawBytes)
                            {
                                byte bb = Helper.StringToByteArray(s)[0];
                                if (bb != 0xFF)
                                {
                                    ISCOMPLETE_EMPTY_RECORD = false;
                                }
                                lbyteList.Add(bb);
                            }

                            // Empty records are skipped without ending the block, unlike in
                            // SpecialDownloadLog.
                            if (!ISCOMPLETE_EMPTY_RECORD)
                            {
                                string tempCSV;
                                ILogEvent ilo = LogEventFactory.GetEvent(LogType.SENSORLONG, lbyteList, true, AppGlobals.FWVERSION, (int)AppGlobals.AlgorithmFormatVersion, "");
                                tempCSV = ilo.GetCSVLine(HeaderStatus);
                                HeaderStatus = true;
                                readData = readData + tempCSV + "\n";
                                recordsProcessed++;
                            } 
                        }
                        // Each block's rows are saved at once, and progress moves one step per
                        // block.
                        CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(readData, _logFolderPath, _readerhistoryFileName);
                        progressBarForm.IncrementProgress();
                        // Stops once the processed count reaches noOfRecords; with 0 it stops
                        // after the first block that was read in full.
                        if (recordsProcessed >= noOfRecords)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                bProgressStatus = ProgressStatus.ERROR;
            }
        }
        private ResponseStatus ReadResponseBytesInBlocksPhoenix(CommandID cmdID, uint startingRecord, uint lastRecord, StringBuilder CSV, bool checkHeaderStatus = true)
        {
            ResponseStatus response = ResponseStatus.ERROR;
            ResponseStatus respStatus = ResponseStatus.OK;
            List<ILogEvent> logEventCol = null;

            try
            {
                response = Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD);
                if (response == ResponseStatus.OK)
                {
                    // Parses with firmware version 0 and ignores the parse status, so the result
                    // is OK whenever the read itself succeeded.
                    response = DownloadCommands.GetEventCollection(cmdID, AppGlobals.AlgorithmFormatVersion, out logEventCol, 0);
                    if (logEventCol != null && logEventCol.Count > 0)
                    {
                        bool HeaderPresent = false;
                        for (uint index = 0; index < logEventCol.Count; index++)
                        {
                            Application.DoEvents();
                            ILogEvent log = logEventCol[(int)index];
                            if (checkHeaderStatus)
                            {
                                HeaderPresent = ((CSV.ToString().Contains(log.GetEventTypeHeader())) ? true : false);
                            }
                            else
                            {
                                HeaderPresent = true;
                            }
                            CSV.AppendLine(log.GetCSVLine(HeaderPresent));
                        }
                    }
                }
                else
                {
                    CSV.AppendLine("ERROR IN DOWNLOADING-" + Helper.FormatBytesToString(Helper.GetTCPBytes(Transmitter.Port.tcpMessage), ' '));
                    respStatus = response;
                }

                return respStatus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        private bool Download_All_Registers_Phoenix()
        {
            XmlDocument acceptedXMLDoc = new XmlDocument();
            XmlNode node = null;
            bool bResult = true;
            StringBuilder CSV = new StringBuilder("");
            // Returns false at once when no transmitter is connected, before anything is read.
            if (!connectResult)
            {
                progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                progressBarForm.Refresh();

                return false;
            }
            try
            {
                // Uses the register map built into the communication library rather than one
                // chosen by firmware version.
                acceptedXMLDoc.LoadXml(CommunicationCommonLibrary.Properties.Resources.RegisterMemoryMap);
                // Writes a fixed column header as the first row of this phase.
                CSV.AppendLine("Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value");
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/ProductionModeRegisters");
                if (!DownloadRegisters_Phoenix(node, CSV, "Downloading Registers"))
                {
                    bResult = false;
                }

                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/PassThroughRegisters");
                if (!DownloadRegisters_Phoenix(node, CSV, "Downloading Registers"))
                {
                    bResult = false;
                }
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/PatientSettingRegisters");
                if (!DownloadRegisters_Phoenix(node, CSV, "Downloading Registers"))
                {
                    bResult = false;
                }
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
                if (!DownloadRegisters_Phoenix(node, CSV, "Downloading Registers"))
                {
                    bResult = false;
                }
                acceptedXMLDoc = null;
                acceptedXMLDoc = new XmlDocument();
                node = null;
                acceptedXMLDoc.LoadXml(CommunicationCommonLibrary.Properties.Resources.LogRegisterMemoryMap);
                node = acceptedXMLDoc.SelectSingleNode("MemoryMap/LogRegisters");
                if (!DownloadRegisters_Phoenix(node, CSV, "Downloading Log Registers"))
                {
                    bResult = false;
                }
            }
            catch (HIDDeviceNotFoundException exm)
            {
                // Shows a short transmitter error text and returns false; the finally block still
                // saves the rows read so far.
                progressBarForm.updateProgressText("Transmitter Error", false, false);
                progressBarForm.Refresh();
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                if (CSV.Length > 0)
                {
                    CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(CSV.ToString(), _logFolderPath, _readerhistoryFileName);
                }
            }
            return bResult;

        }

        private bool DownloadRegisters_Phoenix(XmlNode xmlnode, StringBuilder CSV, string message)
        {
            string readResult = "";
            bool bretValue = true;
            int iScannedRegisters = 0;
            int iFailedScanRegisters = 0;

            try
            {
                if (xmlnode.HasChildNodes)
                {
                    XmlNodeList xnList = xmlnode.ChildNodes;
                    int tcount = xnList.Count;
                    // Each group sets its own maximum from its child count, and progress moves for
                    // every node, hidden or not.
                    progressBarForm.SetProgressBarMax(tcount);
                    progressBarForm.Refresh();
                    for (int itration = 0; itration <= xnList.Count - 1; itration++)
                    {
                        Application.DoEvents();
                        XmlNode node = xmlnode.ChildNodes[itration];

                        bool bVisible = true;
                        XmlNode att = node.Attributes["Visible"];
                        if (att != null && att.Value == "false")
                        {
                            bVisible = false;
                            iScannedRegisters++;
                        }
                        if (bVisible)
                        {
                            bool bReadonly = false;
                            if (node.Attributes["Readonly"] != null)
                            {
                                bReadonly = Convert.ToBoolean(node.Attributes["Readonly"].Value);
                            }
                            string outvalue = "";

                            IRegisterControl rc = GetRegisterControl_Phoenix(node);

                            string regtxt = node.Attributes["Address"].Value;
                            string nodeText = node.Attributes["NodeText"].Value;
                            string noOfBytes = node.Attributes["NoOfBytes"].Value;

                            // Unlike DownloadRegisters, rows have no firmware prefix.
                            String outstr = regtxt + ",";
                            outstr = outstr + nodeText + ",";
                            outstr = outstr + noOfBytes + ",";

                            if (!rc.GetCSVLine(regtxt.Replace("0x", ""), Convert.ToInt32(noOfBytes), out outvalue, out readResult))
                            {
                                bretValue = false;
                                iFailedScanRegisters++;
                            }
                            else
                            {
                                iScannedRegisters++;
                                outstr += outvalue;
                            }
                            --totalRegistersToDownload;
                            totalBlocksToDownload = totalBlocksToDownload - 0.1;
                            CSV.AppendLine(outstr);
                        }
                        progressBarForm.IncrementProgress();
                        // The connection timer can clear connectResult while DoEvents runs, which
                        // aborts the group through the catch below.
                        if (connectResult == false)
                        {
                            throw new HIDDeviceNotFoundException(TurinAgentRes.Message_Format_HIDDeviceExceptionType);
                        }
                    }
                }
            }
            catch (HIDDeviceNotFoundException exm)
            {
                // A lost transmitter is reported here and the group's result so far is returned.
                progressBarForm.updateProgressText(TurinAgentRes.Message_CustSupportUploadFailed, true, false);
                progressBarForm.Refresh();

                if (MessageBox.Show(TurinAgentRes.Message_CustSupportUploadFailed) == DialogResult.OK)
                {
                    if (!Transmitter.Port.IsConnected)
                    {
                        enableDisableButtons(false);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return bretValue;
        }

        private IRegisterControl GetRegisterControl_Phoenix(XmlNode xNode)
        {
            try
            {
                // A node without a RegisterType attribute gets a RegisterTextBox control; any
                // failure returns null.
                string registerType = (xNode.Attributes["RegisterType"] == null) ? "RegisterTextBox" : xNode.Attributes["RegisterType"].Value;
                object controldata = RegisterUtil.GetRegisterControlData(xNode);
                return RegisterControlFactory.GetRegisterControl(registerType, controldata);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void AddCSVHeader()
        {
            csvHeader = "";
            String appVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString();
            // Walks the header types from VERSION through ATCCALVALUES by enum value, so every
            // type in that range gets a part; only VERSION carries the client name and file
            // version.
            for (LogHeaderType cmdType = LogHeaderType.VERSION; cmdType <= LogHeaderType.ATCCALVALUES; cmdType++)
            {
                if (cmdType == LogHeaderType.VERSION)
                {
                    csvHeader += CommunicationCommonLibrary.Command.DownloadCommands.PrepareHeaderCSV(cmdType, "Client", appVersion);
                }
                else
                {
                    csvHeader += CommunicationCommonLibrary.Command.DownloadCommands.PrepareHeaderCSV(cmdType, "");
                }
            }
        }
        #region Thread

        /// <summary>
        /// Thread: work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkerTimer_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // connection test
                for (int i = 0; i <= 2000000; i++)
                {
                    if (!(AppGlobals.CheckInternetConnectivity()))
                    {
                        // disable
                        AppGlobals.internetConn = false;
                        // This runs on the worker thread, so the status update is posted to the
                        // control's thread with BeginInvoke.
                        progressBarForm.BeginInvoke(new Action(() =>
                        {
                            progressBarForm.updateProgressText(TurinAgentRes.Message_NoInternetConnection, false, false);
                            progressBarForm.Refresh();
                            progressBarForm.RemoveProgressBar();
                        }));
                        MessageBox.Show(TurinAgentRes.Message_NoInternetConnection);
                        break;
                    }

                }
            }
            catch (Exception exp)
            {
            }

            return;
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkerTimer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkerTimer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        #endregion


        #region Thread -  Registers
        private void bgWorkerRegister_DoWork(object sender, DoWorkEventArgs e)
        {
            StringBuilder CSV = new StringBuilder("");
            // Fixes both cultures of the worker thread to en-US so the header text is built the
            // same way whatever the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            csvHeader = "";
            String appVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString();
            for (LogHeaderType cmdType = LogHeaderType.VERSION; cmdType <= LogHeaderType.ATCCALVALUES; cmdType++)
            {
                if (cmdType == LogHeaderType.VERSION)
                {
                    csvHeader += CommunicationCommonLibrary.Command.DownloadCommands.PrepareHeaderCSV(cmdType, "Germany Diagnostic Application", appVersion);
                }
                else
                {
                    csvHeader += CommunicationCommonLibrary.Command.DownloadCommands.PrepareHeaderCSV(cmdType, "");
                }
                // One report per header type; each report lowers the counters in
                // bgWorkerRegister_ProgressChanged.
                bgWorkerRegister.ReportProgress((int)cmdType);
            }
            CSV.AppendLine(csvHeader);
            if (CSV.Length > 0)
            {
                // Written before performDownloadData moves on, since it waits on IsBusy until this
                // work ends.
                CommunicationCommonLibrary.Response.LogEventFactory.SaveReaderHistory(CSV.ToString(), _logFolderPath, _readerhistoryFileName);
            }
        }

        private void bgWorkerRegister_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread during performDownloadData's DoEvents loop, so the counters
            // are not changed from two threads at once.
            totalRegistersToDownload--;
            totalBlocksToDownload--;
        }

        private void bgWorkerRegister_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        #endregion

        private void btnDiagnosticlog_Click(object sender, EventArgs e)
        {
            // Clears the status text and then shows the uploading message.
            progressBarForm.updateProgressText("", false, true);
            progressBarForm.updateProgressText(TurinAgentRes.Message_UploadingDatatoCustSupp, true, false);
            progressBarForm.Refresh();
            enableDisableButtons(false);
            if(connectResult)
            {
                // The unlock and the two version reads must happen before the download, because
                // performDownloadData and the log readers take FWVERSION and
                // AlgorithmFormatVersion from AppGlobals.
                CommunicationCommonLibrary.Command.QuickCommands.UnlockTransmitter(0, 0, 0);
                AppGlobals.AlgorithmFormatVersion = CommunicationCommonLibrary.Command.QuickCommands.GetAlgorithmParameterFormatVersion(0);
                AppGlobals.FWVERSION = Helper.GetFullFirmwareVersion("");
            }
            string strUploadURL = ConfigurationManager.AppSettings["RestApiUploadURL"];
            // Credentials are empty and the REST upload URL from settings is passed on.
            DownloadDeviceData("","", DeviceType.Transmitter.ToString(), strUploadURL);
            // Buttons come back only while a transmitter is connected; otherwise they stay
            // disabled until the timer finds one.
            if(connectResult)
            {
                enableDisableButtons(true);
            }
        }

        private void btnTransmitterData_Click(object sender, EventArgs e)
        {
            // Buttons stay disabled while the launch form is open; the timer closes that form if
            // the transmitter is lost.
            AppGlobals.agentFormPtr.enableDisableButtons(false);
            lForm = new LaunchForm();
            lForm.Show();
        }


        public void enableDisableButtons(bool enable)
        {
            if (enable)
            {
                btnDiagnosticlog.Enabled = true;
                btnTransmitterData.Enabled = true;
                // Enabling also moves focus to the transmitter data button.
                btnTransmitterData.Focus();
            }
            else
            {
                btnDiagnosticlog.Enabled = false;
                btnTransmitterData.Enabled = false;
            }
        }

        private void timerReaderConnected_Tick(object sender, EventArgs e)
        {
            try
            {
                string[] portList = GetPhoenixPortNames();

                // Only a change of state acts: ports gone while connected means lost, and ports
                // present while disconnected triggers a new connect.
                if (portList.Length == 0 && connectResult)
                {
                    progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                    progressBarForm.Refresh();
                    enableDisableButtons(false);
                    connectResult = false;
                    if(lForm != null)
                    {
                        lForm.Close();
                    }
                }
                else if((portList.Length != 0) && !connectResult)
                {
                    connectResult = ConnectToTransmitter();
                    // The connected text and enabled buttons are set here after the connect
                    // attempt.
                    progressBarForm.updateProgressText(TurinAgentRes.Message_TransmitterConnected, false, false);
                    enableDisableButtons(true);
                    progressBarForm.Refresh();
                }
                AppGlobals.txConnected = connectResult;
                // While internet is marked down, each tick checks again, and a restored connection
                // re-enables the buttons and shows the transmitter state.
                if (!AppGlobals.internetConn)
                {
                    if ((AppGlobals.CheckInternetConnectivity()))
                    {
                        // enable
                        AppGlobals.internetConn = true;
                        AppGlobals.agentFormPtr.enableDisableButtons(true);
                        if (connectResult)
                        {
                            progressBarForm.updateProgressText(TurinAgentRes.Message_TransmitterConnected, false, false);
                        }
                        else
                        {
                            progressBarForm.updateProgressText(TurinAgentRes.Message_Not_Connected, false, false);
                        }
                        progressBarForm.Refresh();
                    }

                    else
                    {
                        AppGlobals.internetConn = false;
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that holds the tray icon, context menu, tooltip and timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls; it sets the connection timer to 2000 ms and wires all
        /// click, load, resize and tick handlers, so it must run before any of them can fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgentForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.lblSettingsWarning = new System.Windows.Forms.Label();
            this.tooltipPort = new System.Windows.Forms.ToolTip(this.components);
            this.chkDiagnosticLog = new System.Windows.Forms.CheckBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpDMS = new System.Windows.Forms.GroupBox();
            this.btn_UpgradeFirmware = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.grpUpload = new System.Windows.Forms.GroupBox();
            this.progressPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnTransmitterData = new System.Windows.Forms.Button();
            this.versionNum = new System.Windows.Forms.Label();
            this.btnDiagnosticlog = new System.Windows.Forms.Button();
            this.timerReaderConnected = new System.Windows.Forms.Timer(this.components);
            this.progressBarForm = new ProgressBarForm();
            this.contextMenuNotifyIcon.SuspendLayout();
            this.grpDMS.SuspendLayout();
            this.grpUpload.SuspendLayout();
            this.progressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenuNotifyIcon;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            // 
            // contextMenuNotifyIcon
            // 
            this.contextMenuNotifyIcon.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSettings,
            this.toolStripSeparator1,
            this.menuItemClose});
            this.contextMenuNotifyIcon.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuNotifyIcon, "contextMenuNotifyIcon");
            // 
            // menuItemSettings
            // 
            this.menuItemSettings.Name = "menuItemSettings";
            resources.ApplyResources(this.menuItemSettings, "menuItemSettings");
            this.menuItemSettings.Click += new System.EventHandler(this.menuItemSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItemClose
            // 
            this.menuItemClose.Name = "menuItemClose";
            resources.ApplyResources(this.menuItemClose, "menuItemClose");
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // lblSettingsWarning
            // 
            resources.ApplyResources(this.lblSettingsWarning, "lblSettingsWarning");
            this.lblSettingsWarning.Name = "lblSettingsWarning";
            // 
            // tooltipPort
            // 
            this.tooltipPort.ShowAlways = true;
            // 
            // chkDiagnosticLog
            // 
            resources.ApplyResources(this.chkDiagnosticLog, "chkDiagnosticLog");
            this.chkDiagnosticLog.Name = "chkDiagnosticLog";
            this.chkDiagnosticLog.UseVisualStyleBackColor = true;
            this.chkDiagnosticLog.CheckedChanged += new System.EventHandler(this.chkDiagnosticLog_CheckedChanged);
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // grpDMS
            // 
            this.grpDMS.Controls.Add(this.btn_UpgradeFirmware);
            this.grpDMS.Controls.Add(this.btnSubmit);
            this.grpDMS.Controls.Add(this.lblSettingsWarning);
            this.grpDMS.Controls.Add(this.label2);
            this.grpDMS.Controls.Add(this.txtPassword);
            this.grpDMS.Controls.Add(this.label1);
            this.grpDMS.Controls.Add(this.txtUserName);
            this.grpDMS.Controls.Add(this.chkDiagnosticLog);
            resources.ApplyResources(this.grpDMS, "grpDMS");
            this.grpDMS.Name = "grpDMS";
            this.grpDMS.TabStop = false;
            // 
            // btn_UpgradeFirmware
            // 
            resources.ApplyResources(this.btn_UpgradeFirmware, "btn_UpgradeFirmware");
            this.btn_UpgradeFirmware.Name = "btn_UpgradeFirmware";
            this.btn_UpgradeFirmware.UseVisualStyleBackColor = true;
            this.btn_UpgradeFirmware.Click += new System.EventHandler(this.btn_UpgradeFirmware_Click);
            // 
            // btnSubmit
            // 
            resources.ApplyResources(this.btnSubmit, "btnSubmit");
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // grpUpload
            // 
            this.grpUpload.Controls.Add(this.progressPanel);
            this.grpUpload.Controls.Add(this.pictureBox1);
            this.grpUpload.Controls.Add(this.btnTransmitterData);
            this.grpUpload.Controls.Add(this.versionNum);
            this.grpUpload.Controls.Add(this.btnDiagnosticlog);
            resources.ApplyResources(this.grpUpload, "grpUpload");
            this.grpUpload.Name = "grpUpload";
            this.grpUpload.TabStop = false;
            // 
            // progressPanel
            // 
            this.progressPanel.BackColor = System.Drawing.Color.White;
            this.progressPanel.Controls.Add(this.progressBarForm);
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.Name = "progressPanel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnTransmitterData
            // 
            this.btnTransmitterData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnTransmitterData, "btnTransmitterData");
            this.btnTransmitterData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTransmitterData.Name = "btnTransmitterData";
            this.btnTransmitterData.UseVisualStyleBackColor = false;
            this.btnTransmitterData.Click += new System.EventHandler(this.btnTransmitterData_Click);
            // 
            // versionNum
            // 
            resources.ApplyResources(this.versionNum, "versionNum");
            this.versionNum.Name = "versionNum";
            // 
            // btnDiagnosticlog
            // 
            this.btnDiagnosticlog.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnDiagnosticlog, "btnDiagnosticlog");
            this.btnDiagnosticlog.Name = "btnDiagnosticlog";
            this.btnDiagnosticlog.UseVisualStyleBackColor = false;
            this.btnDiagnosticlog.Click += new System.EventHandler(this.btnDiagnosticlog_Click);
            // 
            // timerReaderConnected
            // 
            this.timerReaderConnected.Interval = 2000;
            this.timerReaderConnected.Tick += new System.EventHandler(this.timerReaderConnected_Tick);
            // 
            // progressBarForm
            // 
            resources.ApplyResources(this.progressBarForm, "progressBarForm");
            this.progressBarForm.BackColor = System.Drawing.Color.White;
            this.progressBarForm.Name = "progressBarForm";
            // 
            // AgentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.grpUpload);
            this.Controls.Add(this.grpDMS);
            this.MaximizeBox = false;
            this.Name = "AgentForm";
            this.Load += new System.EventHandler(this.AgentForm_Load);
            this.Resize += new System.EventHandler(this.AgentForm_Resize);
            this.contextMenuNotifyIcon.ResumeLayout(false);
            this.grpDMS.ResumeLayout(false);
            this.grpDMS.PerformLayout();
            this.grpUpload.ResumeLayout(false);
            this.grpUpload.PerformLayout();
            this.progressPanel.ResumeLayout(false);
            this.progressPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
