/*
 * Builds log-event objects from raw record bytes and writes downloaded log text to disk. A static
 * constructor maps each supported EventType to the full name of its class in the assembly that
 * defines ILogEvent, and GetEvent uses that map to create an instance by reflection. SaveLogFile
 * picks a subfolder and file-name prefix from the command that produced the log and writes a new
 * time-stamped CSV file, while SaveReaderHistory appends to one named file. GetEvent and both save
 * methods log an exception before rethrowing it.
 */
using CommunicationCommonLibrary.Util;
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using CommunicationCommonLibrary.CSR;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class LogEventFactory
    {
        /// <summary>
        /// Keys are EventType values and values are type full names; only the four event types
        /// added in InitializeHashtable can be created.
        /// </summary>
        static Hashtable hashtable;
        static Assembly asbly;

        /// <summary>
        /// Runs once before the class is first used, so GetEvent always sees a filled table.
        /// </summary>
        static LogEventFactory()
        {
            hashtable = new Hashtable();

            // Only this assembly is searched, so every registered class must live in the same
            // assembly as ILogEvent.
            asbly = typeof(ILogEvent).Assembly;
            InitializeHashtable();
        }

        /// <summary>
        /// An unregistered event type yields a null key, which makes Assembly.GetType throw. Each
        /// registered class needs a public constructor taking a List of bytes and a bool, in that
        /// order, since CreateInstance matches the argument array against constructors.
        /// </summary>
        public static ILogEvent GetEvent(EventType eventType, List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                string key = (string)hashtable[eventType];
                Type t = asbly.GetType(key);

                // The as cast returns null instead of throwing if the created object does not
                // implement ILogEvent.
                ILogEvent logEvent = Activator.CreateInstance(t, new object[] { eventBytes, needReverseRecordNo }) as ILogEvent;

                return logEvent;
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw;
            }
        }

        /// <summary>
        /// Hashtable.Add rejects duplicate keys, so calling this again after the static constructor
        /// throws an ArgumentException.
        /// </summary>
        public static void InitializeHashtable()
        {
            hashtable.Add(EventType.MEAL_EVENT, typeof(MealEvent).FullName);
            hashtable.Add(EventType.EXERCISE_EVENT, typeof(ExerciseEvent).FullName);
            hashtable.Add(EventType.HEALTH_EVENT, typeof(HealthEvent).FullName);
            hashtable.Add(EventType.INSULIN_EVENT, typeof(InsulinBolusEvent).FullName);
        }

        
        /// <summary>
        /// Writes fileText to a new file under strFilePath and returns its full path in logPath;
        /// sensorIDoptional is used only in the glucose validation file name.
        /// </summary>
        public static void SaveLogFile(CommandID commandID, string fileText, string strFilePath, string glucoseValidationFilePath, out string logPath, string sensorIDoptional = "")
        {
            logPath = string.Empty;
            string fileName = string.Empty;
            try
            {

                // Several commands share a folder and prefix, e.g. both the range read and the
                // full download of the error log go to ErrorLog with prefix ERROR_Download_, while
                // the three blood glucose commands use three different folders.
                switch (commandID)
                {
                    case CommandID.CMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        fileName = "RAWSENSOR_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        fileName = "RAWSENSOR_Download_Short_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        fileName = "RAWSENSOR_Download_Long_";
                        break;
                    case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        fileName = "RAWSENSOR_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERALARMLOG");
                        fileName = "READERALARM_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                        logPath = Path.Combine(strFilePath, "READERALARMLOG");
                        fileName = "READERALARM_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                        logPath = Path.Combine(strFilePath, "BloodGlucoseLog_Old");
                        fileName = "BGM_Old_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                        logPath = Path.Combine(strFilePath, "BloodGlucoseLog");
                        fileName = "BGM_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                        logPath = Path.Combine(strFilePath, "BGMLOG");
                        fileName = "BGM_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "PatientEventLog");
                        fileName = "PATIENTEVENT_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                        logPath = Path.Combine(strFilePath, "PatientEventLog");
                        fileName = "PATIENTEVENT_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "INVIVOCALNAMESLOG");
                        fileName = "INVIVOCALNAMES_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                        logPath = Path.Combine(strFilePath, "INVIVOCALNAMESLOG");
                        fileName = "INVIVOCALNAMES_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERBATTERYLOG"); 
                        fileName = "READERBATTERY_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                        logPath = Path.Combine(strFilePath, "READERBATTERYLOG");
                        fileName = "READERBATTERY_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERMISCLOG");
                        fileName = "READERMISC_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                        logPath = Path.Combine(strFilePath, "READERMISCLOG");
                        fileName = "READERMISC_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "ErrorLog");
                        fileName = "ERROR_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                        logPath = Path.Combine(strFilePath, "ErrorLog"); 
                        fileName = "ERROR_Download_";
                        break;
                    case CommandID.CMD_TEST_GLUCOSE_VALIDATION_OUTPUT:
                        logPath = Path.Combine(strFilePath, "GlucoseValidation");
                        fileName = "GlucoseValidationOutput_";
                        // With sensor ID 1234 the prefix becomes GlucoseValidationOutput_1234_,
                        // placing the ID before the timestamp.
                        fileName += sensorIDoptional + "_";
                        break;
                    // Added for CSV
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                    case CommandID.CMD_DOWNLOAD_ALL_REGISTERS:
                        // All register-download commands share the RegisterDownload folder and the
                        // Register_ prefix.
                        logPath = Path.Combine(strFilePath, "RegisterDownload");
                        fileName = "Register_";
                        break;
                }

                // A command not listed leaves logPath empty, and Directory.CreateDirectory throws
                // on an empty path, so the exception is logged and rethrown.
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                // The name is the prefix plus month, day, four-digit year, an underscore, then
                // hour, minute and second; hh is the 12-hour clock with no AM/PM marker.
                logPath = logPath + "\\" + fileName + DateTime.Now.ToString("MMddyyyy_hhmmss") + ".csv";

                // This StreamWriter constructor overwrites a file already at that path rather than
                // appending.
                using (StreamWriter file = new StreamWriter(logPath))
                {
                    file.Write(fileText);
                    file.Close();
                }
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw;
            }
        }

        /// <summary>
        /// Appends fileText to readerhistoryFileName inside logPath, creating the folder when
        /// needed, so repeated calls build one growing file.
        /// </summary>
        public static void SaveReaderHistory(string fileText, string logPath, string readerhistoryFileName)
        {
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                logPath = logPath + "\\" + readerhistoryFileName;

                // The true argument opens the file for appending and creates it if absent.
                using (StreamWriter file = new StreamWriter(logPath, true))
                {
                    file.Write(fileText);
                    file.Close();
                }
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw;
            }
        }
    }
}
