/*
 * Builds log-event objects from raw record bytes and writes downloaded log text to CSV files. For
 * EventType, the class is picked from a fixed table of type names that the static constructor
 * fills once. For LogType, the class is picked from firmware version ranges. The chosen class is
 * then instantiated by reflection from the assembly that defines ILogEvent. When a version
 * argument is left at its default, the factory calls Helper or QuickCommands to fetch it. The file
 * helpers map a CommandID to a folder and file prefix, create the folder when it is absent, and
 * write the text. Each GetEvent and save method logs any exception with
 * CommLibraryLogger.ErrorDump and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.IO;

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Response
{
    public class LogEventFactory
    {
        /// <summary>
        /// Maps each registered EventType to the full name of its event class. It is filled once by
        /// InitializeHashtable and read by the EventType overload of GetEvent.
        /// </summary>
        private static Hashtable hashtable;
        /// <summary>
        /// All reflection lookups go through this assembly, so every event class named below must
        /// be defined in the same assembly as ILogEvent; otherwise GetType returns null.
        /// </summary>
        private static Assembly asbly;

        /// <summary>
        /// Runs once before the class is first used. The table must exist before
        /// InitializeHashtable adds to it, which is why the steps run in this order.
        /// </summary>
        static LogEventFactory()
        {
            hashtable = new Hashtable();
            asbly = typeof(ILogEvent).Assembly;
            InitializeHashtable();
        }

        /// <summary>
        /// Looks up the class name for eventType and creates the class by reflection with the
        /// arguments (eventBytes, needReverseRecordNo, fwFullVersion), so each registered class
        /// needs a constructor taking List&lt;byte&gt;, bool and int. Only the four patient-event
        /// types added in InitializeHashtable are found. Any other value yields a null name,
        /// GetType then throws ArgumentNullException, and the exception is logged and rethrown.
        /// </summary>
        public static ILogEvent GetEvent(EventType eventType, List<byte> eventBytes, bool needReverseRecordNo = false, int fwFullVersion = 0)
        {
            try
            {
                // The Hashtable stores objects, so the name is cast back to string. A missing key
                // returns null rather than throwing.
                var strTypeInfo = (string)hashtable[eventType];
                var type = (Type)asbly.GetType(strTypeInfo);
                // The as cast returns null instead of throwing if the created object does not
                // implement ILogEvent.
                var event_ = Activator.CreateInstance(type, new object[] { eventBytes, needReverseRecordNo, fwFullVersion }) as ILogEvent;
                return event_;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        /// <summary>
        /// Chooses an event class for logType from the firmware version, and for some log types
        /// also from the algorithm parameter format version or the memory map version, then creates
        /// it by reflection. Zero or empty arguments mean the value is unknown, and each one is
        /// fetched only on the branch that needs it. The chosen class is constructed with only
        /// eventBytes and needReverseRecordNo; the version arguments steer the choice and are not
        /// passed on.
        /// </summary>
        public static ILogEvent GetEvent(LogType logType, List<byte> eventBytes = null, bool needReverseRecordNo = false, int fwFullVersion = 0, int algorithmFormatVersion = 0, string memMapVer = "")
        {
            try
            {
                Type type = null;

                // A version supplied by the caller skips the Helper lookup; 0 is treated as not
                // supplied.
                if (fwFullVersion == 0) fwFullVersion = Helper.GetFullFirmwareVersion();
                switch (logType)
                {
                    case LogType.ALARM:
                        // Order matters here. 60207 and above picks AlarmEvent60207, exactly 60205
                        // picks AlarmEventEx, and everything else, including 60206, falls through
                        // to AlarmEvent.
                        if (fwFullVersion >= 60207)
                        {
                            type = asbly.GetType(typeof(AlarmEvent60207).FullName);
                        }
                        else if (fwFullVersion == 60205) 
                        {
                            type = asbly.GetType(typeof(AlarmEventEx).FullName);
                        }
                        else 
                        {
                            type = asbly.GetType(typeof(AlarmEvent).FullName);
                        }
                        break;
                    case LogType.SENSORLONG:
                        // The range 54000 to 54599 is checked first. Within it, 54554 to 54599
                        // gets the 54554 class: for example, 54560 gets
                        // VeniceGlucoseLongEvent54554 and 54100 gets VeniceGlucoseLongEvent.
                        if (fwFullVersion >= 54000 && fwFullVersion <= 54599)   // NEL GEN12/VENICE
                        {
                            if (fwFullVersion >= 54554 && fwFullVersion <= 54599)   // NEL GEN12/VENICE. version 2
                            {
                               type = asbly.GetType(typeof(VeniceGlucoseLongEvent54554).FullName);
                            }
                            else
                            {
                               type = asbly.GetType(typeof(VeniceGlucoseLongEvent).FullName);
                            }
                        }
                        else 
                        {
                            // The tests run from newest to oldest, so the first match wins: 70001
                            // and up, then 60401 and up, then 60300 to 60399, then 60205 or 60207
                            // and up. Tracing 60400: it is below 60401 and outside 60300 to 60399,
                            // but it is at least 60207, so it gets
                            // Gen16SensorGlucoseLongEvent60205.
                            if (fwFullVersion >= 70001)
                            {
                                type = asbly.GetType(typeof(Gen16SensorGlucoseLongEventEx).FullName);
                            }
                            else if (fwFullVersion >= 60401)
                            {
                               type = asbly.GetType(typeof(Gen16SensorGlucoseLongEvent60400).FullName);
                            }
                            else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                            {
                                type = asbly.GetType(typeof(Gen16SensorGlucoseLongEvent60300).FullName);
                            }
                            else if (fwFullVersion == 60205 || fwFullVersion >= 60207)
                            {
                                type = asbly.GetType(typeof(Gen16SensorGlucoseLongEvent60205).FullName);
                            }
                            else
                            {
                                // Reached for versions below 54000, for 54600 to 60204, and for
                                // 60206. Only on this branch is the algorithm format version
                                // fetched when it was passed as 0; a value of 5 or more selects
                                // the Gen16 layout.
                                if(algorithmFormatVersion == 0) algorithmFormatVersion = QuickCommands.GetAlgorithmParameterFormatVersion();
                                if (algorithmFormatVersion >= 5) 
                                {
                                    type = asbly.GetType(typeof(Gen16SensorGlucoseLongEvent).FullName);
                                }
                                else 
                                {
                                    type = asbly.GetType(typeof(SensorGlucoseLongEvent).FullName);
                                }
                            }
                        }
                        break;
                    case LogType.SENSORSHORT:
                        // Both branches choose SensorGlucoseShortEvent, so the short format uses
                        // the same class for every firmware version.
                        if(fwFullVersion >= 60401)
                        {
                            type = asbly.GetType(typeof(SensorGlucoseShortEvent).FullName);
                        }
                        else
                        {
                            type = asbly.GetType(typeof(SensorGlucoseShortEvent).FullName);
                        }
                        break;
                    case LogType.BLOODGLUCOSE:
                        // Uses the same newest-first order as the long format. 60207 to 60299 and
                        // 60400 get BloodGlucoseEvent60207, exactly 60205 gets
                        // BloodGlucoseEvent60205, and 60206 or lower gets BloodGlucoseEvent.
                        if (fwFullVersion >= 60401)
                        {
                            type = asbly.GetType(typeof(BloodGlucoseEvent60400).FullName);
                        }
                        else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                        {
                            type = asbly.GetType(typeof(BloodGlucoseEvent60300).FullName);
                        }
                        else if (fwFullVersion >= 60207)
                        {
                            type = asbly.GetType(typeof(BloodGlucoseEvent60207).FullName);
                        }
                        else if (fwFullVersion == 60205)
                        {
                            type = asbly.GetType(typeof(BloodGlucoseEvent60205).FullName);
                        }
                        else
                        {
                            type = asbly.GetType(typeof(BloodGlucoseEvent).FullName);
                        }
                        break;
                    case LogType.BATTERY:
                        // Battery charging events use one class regardless of version.
                        type = asbly.GetType(typeof(BatteryChargingEvent).FullName);
                        break;
                    case LogType.BATTERYAVGVOLT:
                        // Because 70001 is above 60207, this condition is true for exactly 60205
                        // and for 60207 upwards. The MISC and ERROR cases below use the same test.
                        if (fwFullVersion >= 70001 || fwFullVersion == 60205 || fwFullVersion >= 60207)
                        {
                            type = asbly.GetType(typeof(BatteryChargingEventEx).FullName);
                        }
                        else
                        {
                            // Versions below 60205, and 60206, use the average-voltage class.
                            type = asbly.GetType(typeof(BatteryChargingWithAvgVoltageEvent).FullName);
                        }
                        break;
                    case LogType.MISC:
                        if (fwFullVersion >= 70001 || fwFullVersion == 60205 || fwFullVersion >= 60207)
                        {
                            type = asbly.GetType(typeof(MiscellaneousEventEx).FullName);
                        }
                        else
                        {
                            type = asbly.GetType(typeof(MiscellaneousEvent).FullName);
                        }
                        break;
                    case LogType.ERROR:
                        if (fwFullVersion >= 70001 || fwFullVersion == 60205 || fwFullVersion >= 60207)
                        {
                            type = asbly.GetType(typeof(ErrorEventEx).FullName);
                        }
                        else
                        {
                            type = asbly.GetType(typeof(ErrorEvent).FullName);
                        }
                        break;
                    case LogType.MATH:
                        // Follows the same version ladder as the long sensor format, except that
                        // versions from 60401 up to 70000 also depend on the memory map version.
                        if (fwFullVersion >= 70001)
                        {
                            type = asbly.GetType(typeof(Gen16MathematicalParameterEventEx).FullName);
                        }
                        else if (fwFullVersion >= 60401)
                        {
                            // The memory map version is queried only when it was not supplied.
                            // Exactly "5.01" selects the 60400 class, and any other text selects
                            // the 60400_502 class.
                            if (memMapVer == "") memMapVer = QuickCommands.GetMemoryMapVersion();
                            if (memMapVer == "5.01")
                            {
                                type = asbly.GetType(typeof(Gen16MathematicalParameterEvent60400).FullName);
                            }
                            else
                            {
                                type = asbly.GetType(typeof(Gen16MathematicalParameterEvent60400_502).FullName);
                            }
                        }
                        else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                        {
                            type = asbly.GetType(typeof(Gen16MathematicalParameterEvent60300).FullName);
                        }
                        else if (fwFullVersion == 60205|| fwFullVersion >= 60207)
                        {
                            // Because 60205 matches only at this point, 60400 and 60250, for
                            // example, both get Gen16MathematicalParameterEvent60205.
                            type = asbly.GetType(typeof(Gen16MathematicalParameterEvent60205).FullName);
                        }
                        else
                        {
                            if (algorithmFormatVersion == 0) algorithmFormatVersion = QuickCommands.GetAlgorithmParameterFormatVersion();
                            if (algorithmFormatVersion >= 5)
                            {
                                type = asbly.GetType(typeof(Gen16MathematicalParameterEvent).FullName);
                            }
                            else
                            {
                                type = asbly.GetType(typeof(MathematicalParameterEvent).FullName);
                            }
                        }
                        break;
                    case LogType.BOOTLOADER:
                        // Below 60210 the type stays null, so CreateInstance throws
                        // ArgumentNullException, which is logged and rethrown. The same happens
                        // for any LogType not listed in this switch.
                        if (fwFullVersion >= 60210)
                        {
                            type = asbly.GetType(typeof(BootloaderLog).FullName);
                        }
                        break;

                    case LogType.GLUCOSEALGO:
                        // Glucose-algorithm events ignore the firmware version and depend only on
                        // the memory map version: "5.01" versus anything else.
                        if (memMapVer == "") memMapVer = QuickCommands.GetMemoryMapVersion();
                        if (memMapVer == "5.01")
                        {
                            type = asbly.GetType(typeof(GlucoseAlgoEvent60400).FullName);
                        }
                        else
                        {
                            type = asbly.GetType(typeof(GlucoseAlgoEvent60400_502).FullName);
                        }
                        break;
                }

                // eventBytes is passed on even when it is null, so handling of missing bytes is
                // left to the event class constructor.
                var event_ = Activator.CreateInstance(type, new object[] { eventBytes, needReverseRecordNo }) as ILogEvent;
                
                return event_;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                // A bare throw keeps the original stack trace after the exception is logged.
                throw;
            }
        }

         /// For create validation log file only
        public static ILogEvent GetEvent(LogType logType, List<byte> eventBytes = null, IFormatProvider culture = null, int fwFullVersion = 0, int algorithmFormatVersion = 0, string memMapVer = "")
        {
            try
            {
                // Culture-aware variant, selected when the third argument is an IFormatProvider.
                // Only SENSORLONG is handled, using the same version ladder as the reflection
                // overload, but the classes are constructed directly with (eventBytes, culture).
                // Every other log type returns null.
                if (fwFullVersion == 0) fwFullVersion = Helper.GetFullFirmwareVersion();
                switch (logType)
                {
                    case LogType.SENSORLONG:
                        if (fwFullVersion >= 54000 && fwFullVersion <= 54599)   // NEL GEN12/VENICE
                        {
                            if (fwFullVersion >= 54554 && fwFullVersion <= 54599)   // NEL GEN12/VENICE. version 2
                            {
                                return new VeniceGlucoseLongEvent54554(eventBytes, culture);
                            }
                            else
                            {
                                return new VeniceGlucoseLongEvent(eventBytes , culture);
                            }
                        }
                        else 
                        {
                            if (fwFullVersion >= 70001)
                            {
                               return new Gen16SensorGlucoseLongEventEx(eventBytes, culture);
                            }
                           else if (fwFullVersion >= 60401)
                            {
                               return new Gen16SensorGlucoseLongEvent60400(eventBytes, culture);
                            }
                           else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                           {
                               return new Gen16SensorGlucoseLongEvent60300(eventBytes, culture);
                           }
                           else if (fwFullVersion == 60205 || fwFullVersion >= 60207)
                           {
                               return new Gen16SensorGlucoseLongEvent60205(eventBytes, culture);
                           }
                            else
                            {
                                // As in the reflection overload, the algorithm format version is
                                // fetched only on this fallback branch, and only when it was
                                // passed as 0.
                                if(algorithmFormatVersion == 0) algorithmFormatVersion = QuickCommands.GetAlgorithmParameterFormatVersion();
                                if (algorithmFormatVersion >= 5) 
                                {
                                    return new Gen16SensorGlucoseLongEvent(eventBytes, culture);
                                }
                                else 
                                {
                                    return new SensorGlucoseLongEvent(eventBytes, culture);
                                }
                            }
                        }
                }

                // Reached for any log type other than SENSORLONG.
                return null;
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        public static void InitializeHashtable()
        {
            // Hashtable.Add throws on a key that is already present, so calling this public method
            // again after the static constructor has run throws ArgumentException.
            hashtable.Add(EventType.MEAL_EVENT, typeof(MealEvent).FullName);
            hashtable.Add(EventType.EXERCISE_EVENT, typeof(ExerciseEvent).FullName);
            hashtable.Add(EventType.HEALTH_EVENT, typeof(HealthEvent).FullName);
            hashtable.Add(EventType.INSULIN_EVENT, typeof(InsulinBolusEvent).FullName);
        }

        /// <summary>
        /// Picks a subfolder and file prefix from commandID, creates the folder if it is absent,
        /// and writes fileText to a new timestamped .csv file, returning the full path through
        /// logPath. Several read-in-range and download commands share a folder and prefix, so their
        /// files end up together. A commandID that is not listed leaves logPath empty, and
        /// Directory.CreateDirectory then throws ArgumentException, which is logged and rethrown.
        /// </summary>
        public static void SaveLogFile(CommandID commandID, string fileText, string strFilePath, string glucoseValidationFilePath, out string logPath, string sensorIDoptional = "")
        {
            // These defaults give logPath and filePrefix a value when commandID matches no case.
            logPath = string.Empty;
            string filePrefix = string.Empty;
            try
            {
                switch (commandID)
                {
                    case CommandID.CMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        filePrefix = "RAWSENSOR_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        filePrefix = "RAWSENSOR_Download_Short_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        filePrefix = "RAWSENSOR_Download_Long_";
                        break;
                    case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                        logPath = Path.Combine(strFilePath, "RAWSENSORLOG");
                        filePrefix = "RAWSENSOR_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG:
                        logPath = Path.Combine(strFilePath, "GLUALGOLOG");
                        filePrefix = "GLUALGOLOG_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERALARMLOG");
                        filePrefix = "READERALARM_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                        logPath = Path.Combine(strFilePath, "READERALARMLOG");
                        filePrefix = "READERALARM_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                        logPath = Path.Combine(strFilePath, "BloodGlucoseLog_Old");
                        filePrefix = "BGM_Old_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                        logPath = Path.Combine(strFilePath, "BloodGlucoseLog");
                        filePrefix = "BGM_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                        logPath = Path.Combine(strFilePath, "BGMLOG");
                        filePrefix = "BGM_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "PatientEventLog");
                        filePrefix = "PATIENTEVENT_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                        logPath = Path.Combine(strFilePath, "PatientEventLog");
                        filePrefix = "PATIENTEVENT_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "INVIVOCALNAMESLOG");
                        filePrefix = "INVIVOCALNAMES_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                        logPath = Path.Combine(strFilePath, "INVIVOCALNAMESLOG");
                        filePrefix = "INVIVOCALNAMES_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERBATTERYLOG");
                        filePrefix = "READERBATTERY_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                        logPath = Path.Combine(strFilePath, "READERBATTERYLOG");
                        filePrefix = "READERBATTERY_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "READERMISCLOG");
                        filePrefix = "READERMISC_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                        logPath = Path.Combine(strFilePath, "READERMISCLOG");
                        filePrefix = "READERMISC_Download_";
                        break;
                    case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                        logPath = Path.Combine(strFilePath, "ErrorLog");
                        filePrefix = "ERROR_Download_";
                        break;
                    case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                        logPath = Path.Combine(strFilePath, "ErrorLog");
                        filePrefix = "ERROR_Download_";
                        break;
                    case CommandID.CMD_TEST_GLUCOSE_VALIDATION_OUTPUT:
                        logPath = Path.Combine(strFilePath, "GlucoseValidation");
                        filePrefix = "GlucoseValidationOutput_";
                        // The sensor ID is inserted between the prefix and the timestamp. With the
                        // default empty ID, the prefix ends in a double underscore, as in
                        // GlucoseValidationOutput__.
                        filePrefix += sensorIDoptional + "_";
                        break;
                    case CommandID.CMD_CSR_PRODUCTION_MODE_REGISTERS:
                    case CommandID.CMD_CSR_PASS_THROUGH_REGISTERS:
                    case CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS:
                    case CommandID.CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS:
                    case CommandID.CMD_CSR_DATE_LOG_BUFFER:
                    case CommandID.CMD_DOWNLOAD_ALL_REGISTERS:
                        logPath = Path.Combine(strFilePath, "RegisterDownload");
                        filePrefix = "Register_";
                        break;
                    case CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG:
                        logPath = Path.Combine(strFilePath, "READERBOOTLOG");
                        filePrefix = "READERBOOTLOG_Download_";
                        break;
                }

                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }   

                // The name is built as folder + "\\" + prefix + MMddyyyy_hhmmss + .csv. The hh
                // part is a 12-hour hour with no AM/PM marker, so saves at 02:05:09 and 14:05:09
                // on the same day get the same name, as do two saves within one second.
                logPath = logPath + "\\" + filePrefix + DateTime.Now.ToString("MMddyyyy_hhmmss") + ".csv";
                // StreamWriter(path) creates or overwrites the file, so a colliding name replaces
                // the earlier log.
                using (StreamWriter sw = new StreamWriter(logPath))
                {
                    sw.Write(fileText);
                    sw.Close();
                }
                
            }
            catch(Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends fileText to a fixed file name inside logPath, creating the folder if needed.
        /// Because the writer opens in append mode, repeated calls add to the text rather than
        /// replacing it.
        /// </summary>
        public static void SaveReaderHistory(string fileText, string logPath, string readerhistoryFileName)
        {
            try
            {                
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                // The combined path is stored in the parameter itself. The caller's variable is
                // unaffected because the string is passed by value.
                logPath = logPath + "\\" + readerhistoryFileName;
                using (StreamWriter sw = new StreamWriter(logPath, true))
                {
                    sw.Write(fileText);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }
    }
} 
