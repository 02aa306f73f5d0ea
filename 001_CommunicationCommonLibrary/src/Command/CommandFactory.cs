/*
 * Turns a CommandID into a command object by looking up a class name in a static table and
 * instantiating it by reflection. The static constructor fills the table once, before the first
 * GetCommand call, and lookups only read it afterwards. IDs with no entry fall back to the
 * CommandBase class name. Every class named in the table must live in the same assembly as
 * ICommand and have a public constructor taking a single CommandID. Otherwise GetCommand fails at
 * run time rather than at compile time.
 */
using System;
using System.Collections;
using System.Reflection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Only static members are used; no instance state is ever needed to create a command.
    /// </summary>
    public class CommandFactory
    {
        /// <summary>
        /// Keys are boxed CommandID values and values are full class names, not types. The names
        /// are resolved again on every GetCommand call.
        /// </summary>
        private static Hashtable hashtable = new Hashtable();
        /// <summary>
        /// Confines name resolution to the assembly that defines ICommand. A class name from
        /// another assembly makes assembly.GetType return null.
        /// </summary>
        private static Assembly assembly = typeof(ICommand).Assembly;

        #region constructors
        /// <summary>
        /// Static field initializers run before this body, so hashtable already exists when
        /// InitializeHashtable adds to it. An exception here, such as a duplicate key, surfaces as
        /// TypeInitializationException on first use of the class.
        /// </summary>
        static CommandFactory()
        {
            InitializeHashtable();
        }

        #endregion

        #region methods
        /// <summary>
        /// Creates a new instance on every call, so the body bytes of one command are never shared
        /// with another. Callers add fields to the returned object and then call GetCommandBytes.
        /// </summary>
        public static ICommand GetCommand(CommandID commandNumber)
        {
            // A missing key makes the Hashtable indexer return null, which the cast passes through
            // as a null string.
            string commandClass = (string)hashtable[commandNumber];

            // The empty check also covers an entry mapped to an empty name, sending both cases to
            // the CommandBase fallback.
            if (string.IsNullOrEmpty(commandClass))
            {
                commandClass = typeof(CommandBase).FullName;
            }

            // The lookup is by full name including namespace, so renaming or moving a mapped class
            // breaks this only at run time.
            Type type = assembly.GetType(commandClass);
            // Activator picks the constructor that takes one CommandID. The `as` cast yields null,
            // not an exception, for any created type that does not implement ICommand.
            ICommand cmd = Activator.CreateInstance(type, new object[] { commandNumber }) as ICommand;

            return cmd;
        }

        //Initializing hashtable with CommandId and Class
        public static void InitializeHashtable()
        {
            //ACPCommunication
            hashtable.Add(CommandID.CMD_PING, typeof(PingReaderCommand).FullName);
            // Hashtable.Add throws ArgumentException on a repeated key. Mapping one CommandID
            // twice, or calling this public method again after the static constructor has run,
            // fails on the first repeat.
            hashtable.Add(CommandID.CMD_LINK_READER_TO_SENSOR_USB, typeof(LinkReaderToSensorCommand).FullName);
            hashtable.Add(CommandID.CMD_RESET_READER_USB, typeof(ResetReaderCommand).FullName);
            hashtable.Add(CommandID.CMD_CLEAR_ERROR_FLAGS_USB, typeof(ClearErrorFlagsCommand).FullName);
            hashtable.Add(CommandID.CMD_START_SELF_TEST_SEQUENCE_USB, typeof(StartSelfTestSequenceCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_ALL_AVAILABLE_SENSOR_IDS_USB, typeof(ReadAllAvailableSensorIdsCommand).FullName);
            hashtable.Add(CommandID.CMD_SET_CURRENT_READER_DATE_TIME_USB, typeof(SetCurrentReaderDateTimeUsbCommand).FullName);
            // Class names do not always mirror ID names; this GET ID maps to
            // ReadCurrentDateTimeCommand. Search the table by ID, not by class name.
            hashtable.Add(CommandID.CMD_GET_CURRENT_READER_DATE_TIME_USB, typeof(ReadCurrentDateTimeCommand).FullName);
            hashtable.Add(CommandID.CMD_SHUTDOWN, typeof(ShutdownCommand).FullName);
            hashtable.Add(CommandID.CMD_RESTORE_FACTORY_DEFAULTS, typeof(RestoreFactoryDefaultsCommand).FullName);
            hashtable.Add(CommandID.CMD_ERASE_LOGS, typeof(EraseLogsCommand).FullName);
            hashtable.Add(CommandID.CMD_SYNC_GET, typeof(SyncTransmitterGetCommand).FullName);
            hashtable.Add(CommandID.CMD_SYNC_SET, typeof(SyncTransmitterSetCommand).FullName);
            hashtable.Add(CommandID.CMD_UNLOCK_TX, typeof(UnlockTransmitterCommand).FullName);
            hashtable.Add(CommandID.CMD_DIAGNOSTIC_MODE_ENTER, typeof(DiagnosticModeEnterCommand).FullName);
            hashtable.Add(CommandID.CMD_DIAGNOSTIC_MODE_EXIT, typeof(DiagnosticModeExitCommand).FullName);

            //GlucoseManager
            hashtable.Add(CommandID.CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT, typeof(ReadMostRecentSensorGluMeasShortCommand).FullName);
            // The grouping comments only organize the table; lookup order and results do not
            // depend on them.
            hashtable.Add(CommandID.CMD_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD, typeof(ReadSingleSensorGluDataRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT, typeof(ReadMostRecentSensorGluMeasLongCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT, typeof(ReadAllSensorGluMeasInARecordNumberRangeCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT, typeof(ReadAllSensorGluMeasInARecordNumberRangeLongCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED, typeof(ReadLogSensorGluValuesStoredDatesCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE, typeof(ReadFirstandLastSensorGluRecordNumbersByDateCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD, typeof(ReadEarliestandMostRecentDatesSensorGluRecordCommand).FullName);

            //Alerts
            hashtable.Add(CommandID.CMD_READ_GLUCOSE_ALERTS_AND_STATUS, typeof(ReadAlarmAlertStatusCommand).FullName);
            // The alert IDs map to classes named with AlarmAlert rather than the ID's wording.
            hashtable.Add(CommandID.CMD_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD, typeof(ReadSingleAlarmAlertRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS, typeof(ReadFirstandLastAlarmAlertRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE, typeof(ReadLogAlarmAlertInRecordNumberRangeCommand).FullName);
            hashtable.Add(CommandID.CMD_ASSERT_SNOOZE_AGAINST_ALARMS, typeof(AssertSnoozeAgainstAlarmsCommand).FullName);

            //BGLogs/CalibrationManager
            hashtable.Add(CommandID.CMD_SEND_BLOOD_GLUCOSE_VALUE_TO_READER, typeof(SendBloodGlucoseValueToReaderCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_SINGLE_BLOOD_GLUCOSE_DATA_RECORD, typeof(ReadSingleBloodGlucoseDataRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_BLOOD_GLUCOSE_DATA_RECORD_NOS, typeof(ReadFirstandLastBloodGluDataRecordNumbersCommand).FullName);
            // The ONE_DATETIME ID maps to the class ending in OldCommand, and the TWO_DATETIME ID
            // on the next line maps to the one without it.
            hashtable.Add(CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME, typeof(ReadLogBloodGluDataInRecordNumberRangeOldCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME, typeof(ReadLogBloodGluDataInRecordNumberRangeCommand).FullName);

            //Event
            hashtable.Add(CommandID.CMD_WRITE_PATIENT_EVENT_INTO_READER_LOG, typeof(WritePatientEventintoReaderLogCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_SINGLE_PATIENT_EVENT_RECORD, typeof(ReadSinglePatientEventRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_PATIENT_EVENT_DATA_RECORD_NOS, typeof(ReadFirstandLastPatientEventDataRecordNumbersCommand).FullName);
            hashtable.Add(CommandID.CMD_MARK_PATIENT_EVENT_RECORD_AS_DELETED, typeof(MarkPatientEventRecordasDeletedCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE, typeof(ReadLogPatientEventsCommand).FullName);

            //Startup and Programming
            hashtable.Add(CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE, typeof(ReadLogMathModelParamInRecordNumberRangeCommand).FullName);
            hashtable.Add(CommandID.CMD_SET_MATHEMATICAL_MODEL_PARAMETERS, typeof(SetMathematicalModelParametersCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE, typeof(ReadLogReaderBatteryEventsInRecordNumberRangeCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD, typeof(ReadSingleMiscEventRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_MISCELLANEOUS_EVENT_LOG_RECORD_NOS, typeof(ReadFirstandLastMiscEventRecordNumbersCommand).FullName);
            hashtable.Add(CommandID.CMD_WRITE_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD, typeof(WriteSingleMiscEventRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE, typeof(ReadLogMiscEventInRecordNumberRangeCommand).FullName);

            //ErrorLog
            hashtable.Add(CommandID.CMD_READ_SINGLE_ERROR_LOG_RECORD, typeof(ReadSingleErrorRecordCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FIRST_AND_LAST_ERROR_LOG_RECORD_NOS, typeof(ReadFirstandLastErrorRecordNumbersCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE, typeof(ReadLogErrorInRecordNumberRangeCommand).FullName);

            //EEPROM and CAlibrationsStorage
            hashtable.Add(CommandID.CMD_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER, typeof(ReadSingleByteSerialFlashRegisterCommand).FullName);
            // Each read and write pair of register IDs gets its own class, even when the byte
            // widths match.
            hashtable.Add(CommandID.CMD_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER, typeof(WriteSingleByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER, typeof(ReadTwoByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER, typeof(WriteTwoByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_FOURBYTE_SERIAL_FLASH_REGISTER, typeof(ReadFourByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER, typeof(WriteFourByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_NBYTE_SERIAL_FLASH_REGISTER, typeof(ReadNByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER, typeof(WriteNByteSerialFlashRegisterCommand).FullName);
            hashtable.Add(CommandID.CMD_GET_LARGE_SEGMENT_DATA_MEMORY, typeof(GetLargeSegmentDataMemoryCommand).FullName);
            hashtable.Add(CommandID.CMD_BLOCK_ERASE_MEMORY, typeof(BlockEraseMemoryCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_ALL_EEPROM_BLOCKS, typeof(ReadAllEEPROMBlocksCommand).FullName);
            hashtable.Add(CommandID.CMD_READ_SINGLE_EEPROM_BLOCK, typeof(ReadSingleEEPROMBlockCommand).FullName);
            hashtable.Add(CommandID.CMD_WRITE_SINGLE_EEPROM_BLOCK, typeof(WriteSingleEEPROMBlockCommand).FullName);

            //ASIC
            hashtable.Add(CommandID.CMD_MEASURE_SENSOR_RAW_VALUES, typeof(MeasureSensorRawValuesCommand).FullName);



            //System Test
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF_IDX, typeof(SimulatePushNotification).FullName);
            // Only the full name matters to the lookup, so class names without the Command suffix
            // work the same way.
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO_IDX, typeof(ProcessDataBeginGlucoseAlgo).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_SIMU_DOCK_IDX, typeof(DockCommand).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_SIMU_UNDOCK_IDX, typeof(UndockCommand).FullName);
            // The ID and class names differ here: RESET_SENSOR_EEPROM maps to
            // OverwriteCRCOnlyCommand.
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_RESET_SENSOR_EEPROM_IDX, typeof(OverwriteCRCOnlyCommand).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_BLE_BOND_IDX, typeof(BLEBondCommand).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_LED_TEST_IDX, typeof(LEDTestStartCommand).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS_IDX, typeof(PeripheralTestCommand).FullName);
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT_IDX, typeof(ForceGlucoseMeasurementCommand).FullName);
            // This is the last entry; any CommandID not listed above falls back to CommandBase in
            // GetCommand.
            hashtable.Add(CommandID.CMD_SYSTEM_TEST_SELECTIVE_RESET_IDX, typeof(SelectiveResetTestCommand).FullName);
        }
        #endregion
    }
}
