using System;
using System.Configuration;
using Renvozo.Turin.USB;
using Renvozo.Turin.USB.OBRIDEX;
using Renvozo.Turin.USB.OBRIDEX.Responses;
using System.Linq;
using System.Text;
using Renvozo.Turin.Agent.Utility;

namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    /// <summary>
    /// 	Device Adaptor to enable usage of OBRIDEXReader devices with the Care Connect Agent.
    /// </summary>
    public class OBRIDEXReaderDeviceAdaptor : IDeviceAdaptor, IDisposable, IDeviceDateTimeSettable, IDeviceResumePointSettable
    {
        protected Renvozo.Turin.USB.OBRIDEX.OBRIDEXReader obridexReader = null;
        private ProgressBarForm myProgressBarForm = null;
        
        /// <summary>
        /// This is the lowest record number to request for each category. GetDeviceData starts at
        /// the larger of this value and the device's first record number.
        /// </summary>
        public int ResumePointSensorGlucose { get; set; }
        public int ResumePointManualGlucose { get; set; }
        public int ResumePointPatientEvents { get; set; }

        public int ResumePointAlerts { get; set; }

        /// <summary>
        /// Create an OBRIDEXReader device adaptor to use the USB protocol to communicate with an OBRIDEXReader
        /// device over a virtual com port provided by the host PC.
        /// </summary>
        public OBRIDEXReaderDeviceAdaptor(string comport)
        {
            // The guard skips building the string when debug logging is off.
            if (Log.Logger.IsDebugEnabled)
            {
                Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor(): comport = " + comport);
            }

            this.obridexReader = new OBRIDEXReader(comport);

            // These resume points are a test. It isn't clear this data is supposed to be resumed from
            // where it was on a connect. This needs to be tested and possibly adjusted if changes are
            // needed.

            // This is the current working test that is read in when using the agent. This is subject
            // to change.
            ResumePointSensorGlucose = 1;
            // A value of 1 reads every category from the device's oldest record, because the
            // device's first record number wins whenever it is larger.
            ResumePointManualGlucose = 1;
            ResumePointPatientEvents = 1;

            // These are the blank resume points, they read all the data all the time, when they are empty.

            this.ResumePointAlerts = 1;
        }

        /// <summary>
        /// Connect to OBRIDEXReader over the virtual com port provided on host PC.
        /// </summary>
        public void Connect()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.Connect()");
            this.obridexReader.Connect();
        }

        /// <summary>
        /// Init is a null function call, as OBRIDEXReader doesn't need this.
        /// </summary>
        public void Init()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.Init()");
        }

        public void SetProgressBarForm(ProgressBarForm progressBarForm)
        {
            this.myProgressBarForm = progressBarForm;
        }

        /// <summary>
        /// Return the OBRIDEXReader device name.
        /// </summary>
        public string GetDeviceName()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceName()");
            return this.obridexReader.DeviceName;
        }

        /// <summary>
        /// Return the OBRIDEXReader device ID.
        /// </summary>
        public string GetDeviceID()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceID()");
            return this.obridexReader.DeviceID.ToString();
        }

        /// <summary>
        /// Return the OBRIDEXReader device's current dateTime.
        /// </summary>
        public DateTime GetDeviceDateTime()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceDateTime()");
            return this.obridexReader.ReadCurrentReaderDateTime();
        }

        /// <summary>
        /// Return the OBRIDEXReader device's Algorithm Format Version.
        /// </summary>
        public UInt16 GetAlgorithmFormatVersion()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetAlgorithmFormatVersion()");
            return this.obridexReader.GetAlgorithmFormatVersion();
        }

        /// <summary>
        /// Return the full OBRIDEXReader firmware version (binary).
        /// </summary>
        public int GetFullFirmwareVersion()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetFullFirmwareVersion()");
            return this.obridexReader.GetFullFirmwareVersion();
        }

        /// <summary>
        /// Return the OBRIDEXReader device's GMT offset in Nimbus format (byte[] w/ minutes since GMT).
        /// </summary>
        public byte[] GetDeviceGmtOffset()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceDateTime()");

            // Note that device returns value with LSB first, normalize to this latest CCA convention for device bytes transfers.
            byte[] deviceGmtOffsetBytes = BitConverter.GetBytes(this.obridexReader.ReadDeviceGmtOffset());
            // BitConverter uses host byte order. Reversing on big-endian hosts makes the result
            // always least significant byte first, e.g. an offset of 60 minutes starts with 3C,
            // followed by zero bytes.
            if (BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(deviceGmtOffsetBytes);
            }
            return deviceGmtOffsetBytes;
        }


        /// <summary>
        /// Read the OBRIDEXReader device's number of records. Entries/Records need to be converted to a byte count of the device's data, as the final byte buffer
        /// returned from the GetDeviceData() must be accurate for the device data, as read. Thus, it is necessary to adjust the numEntries up so that the
        /// byte count is easily determined.
        /// </summary>
        public int GetDeviceNumberOfRecords()
        {
            // The count is 4 fixed entries plus (last - first + 1) for each category. E.g. sensor
            // 1..100, manual 1..10, events 1..5, alerts 1..3 gives 4 + 100 + 10 + 5 + 3 = 122.
            // Resume points are not applied, so this counts every record on the device, not just
            // those GetDeviceData will read. A category whose last number is one below its first
            // adds zero.
            int numEntries = 4;    // start with 1 for GMT offset and 3 for firstRecordNumber, lastRecordNumber data in each of the categories below

            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceNumberOfRecords()");

            SensorGlucoseReadFirstAndLastRecordNumbersResponse sensorGlucoseReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.SensorGlucoseReadFirstAndLastRecordNumbers();
            numEntries += (sensorGlucoseReadFirstAndLastRecordNumbersResponse.LastRecordNumber - sensorGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber + 1);

            ManualGlucoseReadFirstAndLastRecordNumbersResponse manualGlucoseReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.ManualGlucoseReadFirstAndLastRecordNumbers();
            numEntries += (manualGlucoseReadFirstAndLastRecordNumbersResponse.LastRecordNumber - manualGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber + 1);

            PatientEventsReadFirstAndLastRecordNumbersResponse patientEventsReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.PatientEventsReadFirstAndLastRecordNumbers();
            numEntries += (patientEventsReadFirstAndLastRecordNumbersResponse.LastRecordNumber - patientEventsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber + 1);

            AlertsReadFirstAndLastRecordNumbersResponse alertsReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.AlertsReadFirstAndLastRecordNumbers();
            numEntries += (alertsReadFirstAndLastRecordNumbersResponse.LastRecordNumber - alertsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber + 1);

            return numEntries;
        }

        /// <summary>
        /// Read and return the OBRIDEXReader device's data.
        /// </summary>
        /// <param name="algoV">Defined by GUI during request from cloud connect, getting the device data.
        /// This value is the device version 5 and greater. Cloud Connect Event Management system is (6)</param>
        /// <returns></returns>
        public byte[][] GetDeviceData(int algoV)
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceData()");
            // Slots are filled by index, not in read order. Alerts are read first and sensor
            // glucose last. Any category with nothing to read stays null, and SaveSession writes
            // such a slot as the word null.
            byte[][] deviceData = new byte[5][];   // start with 5 arrays, [0] - GMT, [1] - SensorGlucose, [2] - ManualGlucose, [3] - PatientEvents, [4] - Alerts

            deviceData[0] = GetDeviceGmtOffset();
            // SetProgressBarForm must be called before this method, since the form is used without
            // a null check. Progress advances once for the GMT offset and once after each of the
            // next three categories.
            myProgressBarForm.IncrementProgress();
            myProgressBarForm.Refresh();

            int firstRecordNumber;
            int lastRecordNumber;

            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): Reading Alerts/Alarms Data");

            AlertsReadFirstAndLastRecordNumbersResponse alertsReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.AlertsReadFirstAndLastRecordNumbers();

            // Starts at the resume point unless the device's oldest record is newer. E.g. resume
            // 50 with device 1..80 reads 50..80. Resume 1 with device 20..80 reads 20..80. Resume
            // 90 with last 80 reads nothing.
            firstRecordNumber = (ResumePointAlerts > alertsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber) ? ResumePointAlerts : alertsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber;
            lastRecordNumber = alertsReadFirstAndLastRecordNumbersResponse.LastRecordNumber;

            if (firstRecordNumber <= lastRecordNumber)  // can happen if device has no records since last read
            {
                // The firmware version comes from AppGlobals, not from this adaptor's reader.
                if ((AppGlobals.FWVERSION == 60205) || (AppGlobals.FWVERSION >= 60207))
                {
                    // Record numbers are narrowed to 16 bits for this call, so any value above
                    // 65535 wraps.
                    AlertsReadLogResponse alertsReadLogResponse =
                       this.obridexReader.AlertsReadLog(
                           (UInt16)firstRecordNumber,
                           (UInt16)lastRecordNumber,
                           this.myProgressBarForm.progressBarControl1);
                    deviceData[4] = alertsReadLogResponse.GetBytes();

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, alertsReadLogResponse.GetBytes = [{2}]",
                            firstRecordNumber,
                            lastRecordNumber,
                            Log.DebugArrayToString(deviceData[4])));
                    }
                }
                else
                {
                    AlertsReadLogResponse alertsReadLogResponse =
                    this.obridexReader.AlertsReadLog(
                        (UInt16)firstRecordNumber,
                        (UInt16)lastRecordNumber,
                        this.myProgressBarForm.progressBarControl1);
                    deviceData[4] = alertsReadLogResponse.GetBytes();
                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, alertsReadLogResponse.GetBytes = [{2}]",
                            firstRecordNumber,
                            lastRecordNumber,
                            Log.DebugArrayToString(deviceData[4])));
                    }
                }
            }
            myProgressBarForm.IncrementProgress();

            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): Reading Patient Events Data");

            PatientEventsReadFirstAndLastRecordNumbersResponse patientEventsReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.PatientEventsReadFirstAndLastRecordNumbers();
            firstRecordNumber = (ResumePointPatientEvents > patientEventsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber) ? ResumePointPatientEvents : patientEventsReadFirstAndLastRecordNumbersResponse.FirstRecordNumber;

            lastRecordNumber = patientEventsReadFirstAndLastRecordNumbersResponse.LastRecordNumber;
            if (firstRecordNumber <= lastRecordNumber)  // can happen if device has no records since last read
            {
                    // Version 60205 and everything from 60207 up get the 60205 response format.
                    // All other versions get the original format.
                    if ((AppGlobals.FWVERSION == 60205) || (AppGlobals.FWVERSION >= 60207))
                    {
                        //Note, in the HandleResponse file for PatientEvents, at the very end, the first record is decremented.
                        PatientEventsReadLogResponse60205 patientEventsReadLogResponse60205 =
                            this.obridexReader.PatientEventsReadLog60205(
                                (UInt16)firstRecordNumber,
                                (UInt16)lastRecordNumber,
                                this.myProgressBarForm.progressBarControl1);
                        deviceData[3] = patientEventsReadLogResponse60205.GetBytes();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, patientEventsReadLogResponse60205.GetBytes = [{2}]",
                           firstRecordNumber,
                           lastRecordNumber,
                           Log.DebugArrayToString(deviceData[3])));
                        }
                    }
                    else
                    {
                        PatientEventsReadLogResponse patientEventsReadLogResponse =
                            this.obridexReader.PatientEventsReadLog(
                                (UInt16)firstRecordNumber,
                                (UInt16)lastRecordNumber,
                                this.myProgressBarForm.progressBarControl1);
                        deviceData[3] = patientEventsReadLogResponse.GetBytes();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, patientEventsReadLogResponse.GetBytes = [{2}]",
                                firstRecordNumber,
                                lastRecordNumber,
                                Log.DebugArrayToString(deviceData[3])));
                        }
                    }
            }
            myProgressBarForm.IncrementProgress();

            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): Reading Manual Glucose Data");

            ManualGlucoseReadFirstAndLastRecordNumbersResponse manualGlucoseReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.ManualGlucoseReadFirstAndLastRecordNumbers();
            firstRecordNumber = (ResumePointManualGlucose > manualGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber) ? ResumePointManualGlucose : manualGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber;

            lastRecordNumber = manualGlucoseReadFirstAndLastRecordNumbersResponse.LastRecordNumber;
            if (firstRecordNumber <= lastRecordNumber)            // can happen if device has no records since last read
            {
                // Order matters here: 60401 and later also satisfy the next condition, so this
                // branch has to be tested first.
                if (AppGlobals.FWVERSION >= 60401)
                {
                    ManualGlucoseReadLogResponse60401 manualGlucoseReadLogResponse60205 =
                        this.obridexReader.ManualGlucoseReadLog60401(
                            (UInt16)firstRecordNumber,
                            (UInt16)lastRecordNumber,
                            this.myProgressBarForm.progressBarControl1);
                    deviceData[2] = manualGlucoseReadLogResponse60205.GetBytes();

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, manualGlucoseReadLogResponse60205.GetBytes = [{2}]",
                           firstRecordNumber,
                           lastRecordNumber,
                           Log.DebugArrayToString(deviceData[2])));
                    }
                }
                else if ((AppGlobals.FWVERSION == 60205) || (AppGlobals.FWVERSION >= 60207))
                {
                    ManualGlucoseReadLogResponse60205 manualGlucoseReadLogResponse60205 =
                        this.obridexReader.ManualGlucoseReadLog60205(
                            (UInt16)firstRecordNumber,
                            (UInt16)lastRecordNumber,
                            this.myProgressBarForm.progressBarControl1);
                    deviceData[2] = manualGlucoseReadLogResponse60205.GetBytes();

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, manualGlucoseReadLogResponse60205.GetBytes = [{2}]",
                            firstRecordNumber,
                            lastRecordNumber,
                            Log.DebugArrayToString(deviceData[2])));
                    }
                }
                else
                {
                    ManualGlucoseReadLogResponse manualGlucoseReadLogResponse =
                        this.obridexReader.ManualGlucoseReadLog(
                            (UInt16)firstRecordNumber,
                            (UInt16)lastRecordNumber,
                            this.myProgressBarForm.progressBarControl1);
                    deviceData[2] = manualGlucoseReadLogResponse.GetBytes();

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, manualGlucoseReadLogResponse.GetBytes = [{2}]",
                            firstRecordNumber,
                            lastRecordNumber,
                            Log.DebugArrayToString(deviceData[2])));
                    }
                }
            }
            myProgressBarForm.IncrementProgress();

            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): Reading Sensor Glucose Data");

            SensorGlucoseReadFirstAndLastRecordNumbersResponse sensorGlucoseReadFirstAndLastRecordNumbersResponse =
                this.obridexReader.SensorGlucoseReadFirstAndLastRecordNumbers();
            firstRecordNumber = (ResumePointSensorGlucose > sensorGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber) ? ResumePointSensorGlucose : sensorGlucoseReadFirstAndLastRecordNumbersResponse.FirstRecordNumber;

            lastRecordNumber = sensorGlucoseReadFirstAndLastRecordNumbersResponse.LastRecordNumber;
            if (firstRecordNumber <= lastRecordNumber)            // can happen if device has no records since last read
            {
                // An algoV below 5 always gets the original sensor format, whatever the firmware.
                // Firmware only chooses among the formats used from 5 up.
                if (algoV < 5)
                {
                    // Unlike the other categories, sensor glucose record numbers are passed as int
                    // with no 16-bit cast.
                    SensorGlucoseReadLogResponse sensorGlucoseReadLogResponse =
                        this.obridexReader.SensorGlucoseReadLog(
                            firstRecordNumber,
                            lastRecordNumber,
                            this.myProgressBarForm.progressBarControl1);
                    deviceData[1] = sensorGlucoseReadLogResponse.GetBytes();

                    if (Log.Logger.IsDebugEnabled)
                    {
                        Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, sensorGlucoseReadLogResponse.GetBytes = [{2}]",
                            firstRecordNumber,
                            lastRecordNumber,
                            Log.DebugArrayToString(deviceData[1])));
                    }
                }
                else
                {
                    // As with manual glucose, the 60401 test comes first because those versions
                    // also match the 60205 condition below.
                    if (AppGlobals.FWVERSION >= 60401)
                    {
                        SensorGlucoseReadLogResponse60401 sensorGlucoseReadLogResponse =
                            this.obridexReader.SensorGlucoseReadLog60401(
                                firstRecordNumber,
                                lastRecordNumber,
                                this.myProgressBarForm.progressBarControl1);
                        deviceData[1] = sensorGlucoseReadLogResponse.GetBytes();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, sensorGlucoseReadLogResponse60205.GetBytes = [{2}]",
                                firstRecordNumber,
                                lastRecordNumber,
                                Log.DebugArrayToString(deviceData[1])));
                        }
                    }
                    else if ((AppGlobals.FWVERSION == 60205) || (AppGlobals.FWVERSION >= 60207))
                    {
                        SensorGlucoseReadLogResponse60205 sensorGlucoseReadLogResponse =
                            this.obridexReader.SensorGlucoseReadLog60205(
                                firstRecordNumber,
                                lastRecordNumber,
                                this.myProgressBarForm.progressBarControl1);
                        deviceData[1] = sensorGlucoseReadLogResponse.GetBytes();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, sensorGlucoseReadLogResponse60205.GetBytes = [{2}]",
                                firstRecordNumber,
                                lastRecordNumber,
                                Log.DebugArrayToString(deviceData[1])));
                        }
                    }
                    else
                    {
                        SensorGlucoseReadLogResponseAlgo5 sensorGlucoseReadLogResponseAlgo5 =
                            this.obridexReader.SensorGlucoseReadLogAlgo5(
                                firstRecordNumber,
                                lastRecordNumber,
                                this.myProgressBarForm.progressBarControl1);
                        deviceData[1] = sensorGlucoseReadLogResponseAlgo5.GetBytes();

                        if (Log.Logger.IsDebugEnabled)
                        {
                            Log.Logger.Debug(string.Format("OBRIDEXReaderDeviceAdaptor.GetDeviceData(): firstRecordNumber = {0}, lastRecordNumber = {1}, sensorGlucoseReadLogResponseAlgo5.GetBytes = [{2}]",
                                firstRecordNumber,
                                lastRecordNumber,
                                Log.DebugArrayToString(deviceData[1])));
                        }
                    }
                }
            }

            return deviceData;
        }

        /// <summary>
        /// Close the OBRIDEXReader device connection to host.
        /// </summary>
        public void Close()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.Close()");
            this.obridexReader.Close();
        }

        /// <summary>
        /// Dispose the OBRIDEXReader device connection to host.
        /// </summary>
        public void Dispose()
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.Dispose()");
            this.obridexReader.Dispose();
        }

        public void SetDateTime(DateTime dateTime)
        {
            if (Log.Logger.IsDebugEnabled)
            {
                Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.SetDateTime(): dateTime = " + dateTime.ToString());
            }
            // The requested time is logged before the call, so it is recorded even if setting it
            // throws.
            obridexReader.SetCurrentReaderDateTime(dateTime);
        }

        public void SetDeviceResumePoints(int?[] deviceResumePoints)
        {
            Log.Logger.Debug("OBRIDEXReaderDeviceAdaptor.SetDeviceResumePoints()");

            bool OBRIDEXReaderResumPointSetting;
            // If OBRIDEXReaderResumePoint is missing or not a valid bool, it counts as true and the
            // supplied resume points apply. Only an explicit false resets all four to 1.
            if (!bool.TryParse(ConfigurationManager.AppSettings["OBRIDEXReaderResumePoint"], out OBRIDEXReaderResumPointSetting))
            {
                OBRIDEXReaderResumPointSetting = true;
            }

            // Index 0 is sensor glucose, 1 manual glucose, 2 patient events and 3 alerts, and a
            // null entry means 1. With the setting true, the array needs at least four entries or
            // this throws. With it false, the array is never read, so even a null array is
            // accepted.
            ResumePointSensorGlucose = (!OBRIDEXReaderResumPointSetting) ? 1 : deviceResumePoints[0] ?? 1;
            ResumePointManualGlucose = (!OBRIDEXReaderResumPointSetting) ? 1 : deviceResumePoints[1] ?? 1;
            ResumePointPatientEvents = (!OBRIDEXReaderResumPointSetting) ? 1 : deviceResumePoints[2] ?? 1;

            ResumePointAlerts = (!OBRIDEXReaderResumPointSetting) ? 1 : deviceResumePoints[3] ?? 1;
        }
    }
}
