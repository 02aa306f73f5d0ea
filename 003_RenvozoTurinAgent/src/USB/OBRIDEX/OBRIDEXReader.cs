using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using Renvozo.Turin.USB.OBRIDEX.Responses;

namespace Renvozo.Turin.USB.OBRIDEX
{
    /// <summary>
    /// Reads the transmitter over its virtual COM port through the shared library port
    /// (Transmitter.Port): identity, clock, time zone and the alert, patient event, blood glucose
    /// and sensor glucose logs by record number range.
    /// </summary>
    public class OBRIDEXReader : IDisposable
    {
        private string comport;

        /// <summary>
        /// True when Connect opened the port itself; only then does Close close it, since the
        /// agent's main window keeps its own connection on the same port.
        /// </summary>
        private bool portOpenedHere = false;

        public OBRIDEXReader(string comport)
        {
            this.comport = comport;
        }

        /// <summary>
        /// Uses the library port when it is already open on this COM port, else opens it.
        /// </summary>
        public void Connect()
        {
            if (Transmitter.Port.IsOpen && Transmitter.Port.PortName == comport)
            {
                return;
            }

            if (Transmitter.ConnectTransmitter(comport) != PortStatus.PORT_OPEN_OK)
            {
                throw new HIDDeviceNotFoundException("Could not connect to device on " + comport);
            }
            portOpenedHere = true;
        }

        public string DeviceName
        {
            get { return QuickCommands.GetReaderName(); }
        }

        public string DeviceID
        {
            get { return QuickCommands.GetSerialNumber(); }
        }

        public DateTime ReadCurrentReaderDateTime()
        {
            DateTime readerDateTime;
            if (QuickCommands.GetReaderDateTime(out readerDateTime, true) != ResponseStatus.OK)
            {
                throw new HIDDeviceException("Could not read the reader date and time");
            }
            return readerDateTime;
        }

        public void SetCurrentReaderDateTime(DateTime dateTime)
        {
            if (QuickCommands.SetReaderDateTime(dateTime) != ResponseStatus.OK)
            {
                throw new HIDDeviceException("Could not set the reader date and time");
            }
        }

        public UInt16 GetAlgorithmFormatVersion()
        {
            return QuickCommands.GetAlgorithmParameterFormatVersion(0);
        }

        public int GetFullFirmwareVersion()
        {
            return Helper.GetFullFirmwareVersion("");
        }

        /// <summary>
        /// The reader's GMT offset in minutes, from the PSRTimeZoneOffset register (hours and
        /// minutes packed as a sensor time) and PSRTimeZoneOffsetSign (0xFF for negative), the
        /// registers QuickCommands.SetReaderDateTime writes.
        /// </summary>
        public int ReadDeviceGmtOffset()
        {
            ushort offset = new ReadTwoByteSerialFlashRegisterResponse(ReadPatientSettingsRegister("PSRTimeZoneOffset")).RegValue;
            byte sign = new ReadSingleByteSerialFlashRegisterResponse(ReadPatientSettingsRegister("PSRTimeZoneOffsetSign")).RegValue;

            int minutes = ((offset >> 11) * 60) + ((offset >> 5) & 0x3F);
            return (sign == 0xFF) ? -minutes : minutes;
        }

        #region First and last record numbers

        public AlertsReadFirstAndLastRecordNumbersResponse AlertsReadFirstAndLastRecordNumbers()
        {
            return ReadFirstAndLastRecordNumbers<AlertsReadFirstAndLastRecordNumbersResponse>(LogType.ALARM);
        }

        public PatientEventsReadFirstAndLastRecordNumbersResponse PatientEventsReadFirstAndLastRecordNumbers()
        {
            return ReadFirstAndLastRecordNumbers<PatientEventsReadFirstAndLastRecordNumbersResponse>(LogType.PATIENT);
        }

        public ManualGlucoseReadFirstAndLastRecordNumbersResponse ManualGlucoseReadFirstAndLastRecordNumbers()
        {
            return ReadFirstAndLastRecordNumbers<ManualGlucoseReadFirstAndLastRecordNumbersResponse>(LogType.BLOODGLUCOSE);
        }

        public SensorGlucoseReadFirstAndLastRecordNumbersResponse SensorGlucoseReadFirstAndLastRecordNumbers()
        {
            return ReadFirstAndLastRecordNumbers<SensorGlucoseReadFirstAndLastRecordNumbersResponse>(LogType.SENSORLONG);
        }

        #endregion

        #region Read log

        public AlertsReadLogResponse AlertsReadLog(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<AlertsReadLogResponse>(ReadLog(CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE,
                LogType.ALARM, firstRecordNumber, lastRecordNumber, 9, 2, 2, progressBar));
        }

        public PatientEventsReadLogResponse PatientEventsReadLog(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<PatientEventsReadLogResponse>(ReadPatientEvents(firstRecordNumber, lastRecordNumber, progressBar));
        }

        public PatientEventsReadLogResponse60205 PatientEventsReadLog60205(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<PatientEventsReadLogResponse60205>(ReadPatientEvents(firstRecordNumber, lastRecordNumber, progressBar));
        }

        public ManualGlucoseReadLogResponse ManualGlucoseReadLog(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<ManualGlucoseReadLogResponse>(ReadManualGlucose(CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME,
                firstRecordNumber, lastRecordNumber, progressBar));
        }

        public ManualGlucoseReadLogResponse60205 ManualGlucoseReadLog60205(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<ManualGlucoseReadLogResponse60205>(ReadManualGlucose(CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME,
                firstRecordNumber, lastRecordNumber, progressBar));
        }

        public ManualGlucoseReadLogResponse60401 ManualGlucoseReadLog60401(UInt16 firstRecordNumber, UInt16 lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<ManualGlucoseReadLogResponse60401>(ReadManualGlucose(CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME,
                firstRecordNumber, lastRecordNumber, progressBar));
        }

        public SensorGlucoseReadLogResponse SensorGlucoseReadLog(int firstRecordNumber, int lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<SensorGlucoseReadLogResponse>(ReadSensorGlucose(firstRecordNumber, lastRecordNumber, progressBar));
        }

        public SensorGlucoseReadLogResponse60205 SensorGlucoseReadLog60205(int firstRecordNumber, int lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<SensorGlucoseReadLogResponse60205>(ReadSensorGlucose(firstRecordNumber, lastRecordNumber, progressBar));
        }

        public SensorGlucoseReadLogResponse60401 SensorGlucoseReadLog60401(int firstRecordNumber, int lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<SensorGlucoseReadLogResponse60401>(ReadSensorGlucose(firstRecordNumber, lastRecordNumber, progressBar));
        }

        public SensorGlucoseReadLogResponseAlgo5 SensorGlucoseReadLogAlgo5(int firstRecordNumber, int lastRecordNumber, ProgressBar progressBar)
        {
            return Response.Factory<SensorGlucoseReadLogResponseAlgo5>(ReadSensorGlucose(firstRecordNumber, lastRecordNumber, progressBar));
        }

        #endregion

        public void Close()
        {
            if (portOpenedHere)
            {
                Transmitter.Port.Close();
                portOpenedHere = false;
            }
        }

        public void Dispose()
        {
            Close();
        }

        #region Private Functions

        private TCPMessage ReadPatientSettingsRegister(string registerName)
        {
            string registerAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, registerName, string.Empty).Replace("0x", string.Empty);
            int registerNoOfBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, registerName, string.Empty);

            if (QuickCommands.ReadFlashRegisterMemory(registerAddress, registerNoOfBytes) != ResponseStatus.OK)
            {
                throw new HIDDeviceException("Could not read " + registerName);
            }
            return new TCPMessage(Transmitter.Port.tcpMessage);
        }

        private T ReadFirstAndLastRecordNumbers<T>(LogType logType) where T : FirstAndLastRecordNumbersResponse, new()
        {
            uint firstRecordNo;
            uint lastRecordNo;
            DownloadCommands.GetFirstLastRecordNumber(logType, GetFullFirmwareVersion(), out firstRecordNo, out lastRecordNo);
            return new T { FirstRecordNumber = (int)firstRecordNo, LastRecordNumber = (int)lastRecordNo };
        }

        // Reply headers (see the 002 Read*InRecordNumberRange*Response classes): patient events
        // [start 2][end 2], blood glucose [start 2][end 2][units 1], sensor glucose long format
        // [units 1][start 3][end 3].
        private byte[] ReadPatientEvents(uint firstRecordNumber, uint lastRecordNumber, ProgressBar progressBar)
        {
            return ReadLog(CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE, LogType.PATIENT, firstRecordNumber, lastRecordNumber, 4, 2, 2, progressBar);
        }

        private byte[] ReadManualGlucose(CommandID cmdID, uint firstRecordNumber, uint lastRecordNumber, ProgressBar progressBar)
        {
            return ReadLog(cmdID, LogType.BLOODGLUCOSE, firstRecordNumber, lastRecordNumber, 5, 2, 2, progressBar);
        }

        private byte[] ReadSensorGlucose(int firstRecordNumber, int lastRecordNumber, ProgressBar progressBar)
        {
            return ReadLog(CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT, LogType.SENSORLONG,
                (uint)firstRecordNumber, (uint)lastRecordNumber, SensorGlucoseReadLogResponse.HeaderSize, 4, 3, progressBar);
        }

        /// <summary>
        /// Reads records first..last in blocks of the library's download block size and joins the
        /// replies into one payload: the first reply's header with the end record number of the
        /// last reply, then the records of all replies. The bar advances one step per record.
        /// </summary>
        private byte[] ReadLog(CommandID cmdID, LogType logType, uint firstRecordNumber, uint lastRecordNumber,
            int headerSize, int endRecordOffset, int endRecordSize, ProgressBar progressBar)
        {
            ushort blockSize = DownloadCommands.GetDownloadBlockSize(logType, GetFullFirmwareVersion());
            List<byte> header = null;
            List<byte> records = new List<byte>();
            byte[] commandBytes;
            uint endRecord;

            for (uint startRecord = firstRecordNumber; startRecord <= lastRecordNumber; startRecord = endRecord + 1)
            {
                // As in AgentForm.DownloadLog, one command asks for up to blockSize + 1 records.
                endRecord = (startRecord + blockSize >= lastRecordNumber) ? lastRecordNumber : startRecord + blockSize;

                if (DownloadCommands.SendDownloadCommand(cmdID, startRecord, endRecord, out commandBytes) != ResponseStatus.OK ||
                    Transmitter.ReadTCPMessage(CommandTimeout.CMD_DOWNLOAD) != ResponseStatus.OK)
                {
                    throw new HIDDeviceException(string.Format("Could not read {0} records {1} to {2}", logType, startRecord, endRecord));
                }

                // Byte 0 of the body is the response ID; the payload follows it.
                List<byte> payload = Transmitter.Port.tcpMessage.messageBody.Skip(1).ToList();
                if (header == null)
                {
                    header = payload.GetRange(0, headerSize);
                }
                else
                {
                    header.RemoveRange(endRecordOffset, endRecordSize);
                    header.InsertRange(endRecordOffset, payload.GetRange(endRecordOffset, endRecordSize));
                }
                records.AddRange(payload.Skip(headerSize));

                for (uint record = startRecord; record <= endRecord; record++)
                {
                    progressBar.Increment(1);
                }
            }

            header.AddRange(records);
            return header.ToArray();
        }

        #endregion
    }
}
