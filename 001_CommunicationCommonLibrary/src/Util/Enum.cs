/*
 * Declares the numeric codes the communication library shares: one-byte command codes and test
 * sub-codes; event, alarm, fault, error and status codes; EEPROM block and byte positions; and
 * masks with shift amounts for unpacking fields from 16-bit words. The enums hold no logic. Every
 * member is given an explicit value, so moving members around never renumbers them, while editing
 * a value changes the number every caller sends or compares. Several enums give two names to one
 * value. In .NET, Enum.ToString or Enum.GetName on such a value may return either name, so compare
 * values, not names.
 */
namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Backed by byte, so every code fits in one byte, from 0x01 to 0xA2. Members are grouped by
    /// topic, not sorted by value: 0x19, 0x33, 0x34 and 0x37–0x39 sit in the first group, and 0x36
    /// sits among the blood glucose codes. To find a free code, scan the whole list, not the
    /// neighbours. Values such as 0x64, 0x69–0x6F and 0x71–0x75 have no name: casting such a byte
    /// still succeeds, but Enum.IsDefined returns false.
    /// </summary>
    public enum CommandID : byte
    {
        CMD_PING = 0x01,//Same as CMD_PING
        CMD_LINK_READER_TO_SENSOR_USB = 0x02,//Same as SCMD_LINK_READER_TO_SENSOR
        CMD_RESET_READER_USB = 0x03,//Same as SCMD_READER_RESET
        CMD_CLEAR_ERROR_FLAGS_USB = 0x04,//Same as SCMD_CLEAR_ERROR_FLAGS
        CMD_START_SELF_TEST_SEQUENCE_USB = 0x05,//Same as SCMD_START_SELF_TEST_SEQUENCE
        CMD_READ_ALL_AVAILABLE_SENSOR_IDS_USB = 0x06,//Same as SCMD_READ_ALL_AVAILABLE_SENSOR_IDS
        CMD_SET_CURRENT_READER_DATE_TIME_USB = 0x07,//Same as SCMD_SET_CURRENT_READER_DATE_TIME
        /// <summary>
        /// By value this code comes right after 0x18, the last blood glucose log code. The range
        /// 0x08–0x18 belongs to the data-reading groups further down.
        /// </summary>
        CMD_GET_CURRENT_READER_DATE_TIME_USB = 0x19,//Same as SCMD_GET_CURRENT_READER_DATE_TIME
        CMD_SHUTDOWN = 0x33,//Same as SCMD_SHUTDOWN_READER
        CMD_RESTORE_FACTORY_DEFAULTS = 0x34,//Same as SCMD_RESTORE_READER_FACTORY_DEFAULT_SETTINGS
        CMD_SYNC_GET = 0x37,//Same as SCMD_SYNC_GET
        CMD_SYNC_SET = 0x38,//Same as SCMD_SYNC_SET
        CMD_UNLOCK_TX = 0x39,//Same as SCMD_UNLOCK_TX

        CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT = 0x08,//Same as SCMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT
        CMD_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD = 0x09,//Same as SCMD_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD
        CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT = 0x0A,//Same as SCMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT
        CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT = 0x0B,//Same as SCMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT
        CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT = 0x0C,//Same as SCMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT
        CMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED = 0x0D,//Same as SCMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED
        CMD_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE = 0x0E,//Same as SCMD_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE
        CMD_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD = 0x0F,//Same as SCMD_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD

        CMD_READ_GLUCOSE_ALERTS_AND_STATUS = 0x10,//Same as SCMD_READ_GLUCOSE_ALERTS_AND_STATUS
        CMD_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD = 0x11,//Same as SCMD_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD
        CMD_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS = 0x12,//Same as SCMD_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS
        CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE = 0x13,//Same as SCMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE
        CMD_ASSERT_SNOOZE_AGAINST_ALARMS = 0x14,//Same as SCMD_ASSERT_SNOOZE_AGAINST_ALARMS

        CMD_SEND_BLOOD_GLUCOSE_VALUE_TO_READER = 0x15,//Same as SCMD_SEND_BLOOD_GLUCOSE_VALUE_TO_READER
        CMD_READ_SINGLE_BLOOD_GLUCOSE_DATA_RECORD = 0x16,//Same as SCMD_READ_SINGLE_BLOOD_GLUCOSE_DATA_RECORD
        CMD_READ_FIRST_AND_LAST_BLOOD_GLUCOSE_DATA_RECORD_NOS = 0x17,//Same as SCMD_READ_FIRST_AND_LAST_BLOOD_GLUCOSE_DATA_RECORD_NOS -
        /// <summary>
        /// 0x36 is out of sequence between 0x17 and 0x18. Together with CMD_ERASE_LOGS at 0x35, it
        /// fills the gap between 0x34 and 0x37 left by the first group.
        /// </summary>
        CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME = 0x36,//Same as SCMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME-- 
        CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME = 0x18,//Same as SCMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME

        CMD_WRITE_PATIENT_EVENT_INTO_READER_LOG = 0x1A,//Same as SCMD_WRITE_PATIENT_EVENT_INTO_READER_LOG -
        CMD_READ_SINGLE_PATIENT_EVENT_RECORD = 0x1B,//Same as SCMD_READ_SINGLE_PATIENT_EVENT_RECORD -
        CMD_READ_FIRST_AND_LAST_PATIENT_EVENT_DATA_RECORD_NOS = 0x1C,//Same as SCMD_READ_FIRST_AND_LAST_PATIENT_EVENT_DATA_RECORD_NOS -
        CMD_MARK_PATIENT_EVENT_RECORD_AS_DELETED = 0x1D,//Same as SCMD_MARK_PATIENT_EVENT_RECORD_AS_DELETED -
        CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE = 0x1E,//Same as SCMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE -

        CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE = 0x1F,//same as SCMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE
        CMD_SET_MATHEMATICAL_MODEL_PARAMETERS = 0x20,//Same as SCMD_SET_MATHEMATICAL_MODEL_PARAMETERS

        CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE = 0x21,//Same as SCMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE

        CMD_READ_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0x22,//Same as SCMD_READ_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD -
        CMD_READ_FIRST_AND_LAST_MISCELLANEOUS_EVENT_LOG_RECORD_NOS = 0x23,//Same as SCMD_READ_FIRST_AND_LAST_MISCELLANEOUS_EVENT_LOG_RECORD_NOS -
        CMD_WRITE_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0x24,//Same as SCMD_WRITE_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD -
        CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE = 0x25,//Same as SCMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE -

        CMD_READ_SINGLE_ERROR_LOG_RECORD = 0x26,//Same as SCMD_READ_SINGLE_ERROR_LOG_RECORD -
        CMD_READ_FIRST_AND_LAST_ERROR_LOG_RECORD_NOS = 0x27,//Same as SCMD_READ_FIRST_AND_LAST_ERROR_LOG_RECORD_NOS -
        CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE = 0x28,//Same as SCMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE -

        CMD_GET_LARGE_SEGMENT_DATA_MEMORY = 0x29,//Same as SCMD_GET_LARGE_SEGMENT_DATA_MEMORY
        CMD_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0x2A,//Same as SCMD_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER
        CMD_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0x2B,//Same as SCMD_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER
        CMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER = 0x2C,//Same as SCMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER
        CMD_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER = 0x2D,//Same as SCMD_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER
        CMD_READ_FOURBYTE_SERIAL_FLASH_REGISTER = 0x2E,//Same as SCMD_READ_FOURBYTE_SERIAL_FLASH_REGISTER
        CMD_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER = 0x2F,//Same as SCMD_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER
        CMD_READ_NBYTE_SERIAL_FLASH_REGISTER = 0x30,//Same as SCMD_READ_NBYTE_SERIAL_FLASH_REGISTER
        CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER = 0x31,//Same as SCMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER
        CMD_BLOCK_ERASE_MEMORY = 0x32,//same as SCMD_BLOCK_ERASE_MEMORY

        CMD_ERASE_LOGS = 0x35,//Same as SCMD_ERASE_LOGS

        /// <summary>
        /// The range from 0x60 up holds the test, EEPROM, register and diagnostic codes. 0x60–0x63
        /// are contiguous, and 0x64 is skipped before 0x65.
        /// </summary>
        CMD_TEST = 0x60,//Test
        CMD_TEST_READ_NBYTE_SERIAL_FLASH_REGISTER = 0x61,//Same as SCMD_TEST_READ_NBYTE_SERIAL_FLASH_REGISTER 
        CMD_TEST_WRITE_NBYTE_SERIAL_FLASH_REGISTER = 0x62,//Same as SCMD_TEST_WRITE_NBYTE_SERIAL_FLASH_REGISTER
        CMD_TEST_GLUCOSE_VALIDATION_OUTPUT = 0x63,//Same as SCMD_TEST_GLUCOSE_VALIDATION_OUTPUT

        CMD_READ_ALL_EEPROM_BLOCKS = 0x65,//Same as SCMD_READ_ALL_EEPROM_BLOCKS
        CMD_READ_SINGLE_EEPROM_BLOCK = 0x66,//Same as SCMD_READ_SINGLE_EEPROM_BLOCK
        CMD_WRITE_SINGLE_EEPROM_BLOCK = 0x67,//Same as SCMD_WRITE_SINGLE_EEPROM_BLOCK
        CMD_MEASURE_SENSOR_RAW_VALUES = 0x68,//Same as SCMD_MEASURE_SENSOR_RAW_VALUES

        CMD_CSR_PRODUCTION_MODE_REGISTERS = 0x70,//Same as SCMD_CSR_PRODUCTION_MODE_REGISTERS - Download,Read,write

        CMD_DIAGNOSTIC_MODE_ENTER = 0x76,//Same as SCMD_DIAGNOSTIC_MODE_ENTER
        CMD_DIAGNOSTIC_MODE_EXIT = 0x77,//Same as SCMD_DIAGNOSTIC_MODE_EXIT
        CMD_CSR_PASS_THROUGH_REGISTERS = 0x78,//Same as SCMD_CSR_PASS_THROUGH_REGISTERS - Download,Read,write
        CMD_CSR_PATIENT_SETTINGS_REGISTERS = 0x79,//Same as SCMD_CSR_PATIENT_SETTINGS_REGISTERS - Download,Read,write
        CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS = 0x7A,//Same as SCMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS - Download,Read,write
        CMD_CSR_DATE_LOG_BUFFER = 0x7B,//Same as SCMD_CSR_DATE_LOG_BUFFER - Download,Read,write
        CMD_MATH_PARAMETERS = 0x7C,//Same as SCMD_MATH_PARAMETERS - Download,Read,write
        CMD_GLUCOSE_PARAMETERS = 0x7D,//Same as SCMD_GLUCOSE_PARAMETERS - Download,Read,write

        /// <summary>
        /// The download codes 0x7E–0x86 and the erase codes 0x87–0x8F list the same nine logs in
        /// the same order. Each erase code is therefore its download code plus 9: the alert log
        /// downloads with 0x80 and erases with 0x89.
        /// </summary>
        CMD_DOWNLOAD_CSR_DATE_LOG_BUFFER = 0x7E,//Same as SCMD_DOWNLOAD_CSR_DATE_LOG_BUFFER
        CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG = 0x7F,//Same as SCMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG
        CMD_DOWNLOAD_ALERT_LOG = 0x80,//Same as SCMD_DOWNLOAD_ALERT_LOG
        CMD_DOWNLOAD_ERROR_LOG = 0x81,//Same as SCMD_DOWNLOAD_ERROR_LOG
        CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG = 0x82,//Same as SCMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG
        CMD_DOWNLOAD_PATIENT_EVENT_LOG = 0x83,//Same as SCMD_DOWNLOAD_PATIENT_EVENT_LOG
        CMD_DOWNLOAD_BATTERY_LOG = 0x84,//Same as SCMD_DOWNLOAD_BATTERY_LOG
        CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG = 0x85,//Same as SCMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG
        CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG = 0x86,//Same as SCMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG


        CMD_ERASE_CSR_DATE_LOG_BUFFER = 0x87,//Same as SCMD_ERASE_CSR_DATE_LOG_BUFFER
        CMD_ERASE_MATHEMATICAL_PARAMETER_LOG = 0x88,//Same as SCMD_ERASE_MATHEMATICAL_PARAMETER_LOG
        CMD_ERASE_ALERT_LOG = 0x89,//Same as SCMD_ERASE_ALERT_LOG
        CMD_ERASE_ERROR_LOG = 0x8A,//Same as SCMD_ERASE_ERROR_LOG
        CMD_ERASE_BLOOD_GLUCOSE_DATA_LOG = 0x8B,//Same as SCMD_ERASE_BLOOD_GLUCOSE_DATA_LOG
        CMD_ERASE_PATIENT_EVENT_LOG = 0x8C,//Same as SCMD_ERASE_PATIENT_EVENT_LOG
        CMD_ERASE_BATTERY_LOG = 0x8D,//Same as SCMD_ERASE_BATTERY_LOG
        CMD_ERASE_MISCELLANEOUS_EVENT_LOG = 0x8E,//Same as SCMD_ERASE_MISCELLANEOUS_EVENT_LOG
        CMD_ERASE_SENSOR_GLUCOSE_DATA_LOG = 0x8F,//Same as SCMD_ERASE_SENSOR_GLUCOSE_DATA_LOG
        /// <summary>
        /// CMD_ERASE_ALL directly follows the last single-log erase code, 0x8F.
        /// </summary>
        CMD_ERASE_ALL = 0x90,//Same as SCMD_ERASE_ALL
        CMD_DOWNLOAD_ALL_REGISTERS = 0x91,//Same as SCMD_DOWNLOAD_ALL_REGISTERS 
        /// <summary>
        /// These _IDX members are command codes 0x92–0x9F. They are a separate numbering from the
        /// sub-codes in CommandTest, where for example CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF is 0x01.
        /// Casting a value from one enum to the other does not give the matching name.
        /// </summary>
        CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF_IDX = 0x92,//Same as SCMD_SYSTEM_TEST_SIMU_PUSH_NOTIF
        CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO_IDX = 0x93,//Same as SCMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO
        CMD_SYSTEM_TEST_ACTDEACT_ALARM_IDX = 0x94,//Same as SCMD_SYSTEM_TEST_ACTDEACT_ALARM
        CMD_SYSTEM_TEST_BLE_BOND_IDX = 0x95,//Same as SCMD_SYSTEM_TEST_BLE_BOND
        CMD_SYSTEM_TEST_SIMU_DOCK_IDX = 0x96,//Same as SCMD_SYSTEM_TEST_SIMU_DOCK
        CMD_SYSTEM_TEST_SIMU_UNDOCK_IDX = 0x97,//Same as SCMD_SYSTEM_TEST_SIMU_UNDOCK
        CMD_SYSTEM_TEST_RESET_SENSOR_EEPROM_IDX = 0x98,//Same as SCMD_SYSTEM_TEST_RESET_SENSOR_EEPROM
        CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT_IDX = 0x99,//Same as SCMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT
        CMD_SYSTEM_TEST_LED_TEST_IDX = 0x9A,//Same as SCMD_SYSTEM_TEST_LED_TEST
        CMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS_IDX = 0x9B,//Same as SCMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS
        CMD_SYSTEM_TEST_CHANGE_CLOCK_WITHOUT_RESET_CAL_IDX = 0x9C,//Same as SCMD_SYSTEM_TEST_CHANGE_CLOCK_WITHOUT_RESET_CAL
        CMD_SYSTEM_TEST_READ_WRITE_REGISTERS_IDX = 0x9D,//Same as SCMD_SYSTEM_TEST_READ_WRITE_REGISTERS
        CMD_SYSTEM_TEST_GET_BOOTLOADER_VERSION_IDX = 0x9E,//Same as SCMD_SYSTEM_TEST_GET_BOOTLOADER_VERSION
        CMD_SYSTEM_TEST_SELECTIVE_RESET_IDX = 0x9F,//Same as SCMD_SYSTEM_TEST_SELECTIVE_RESET
        /// <summary>
        /// 0xA0–0xA2 follow the system-test range directly and are the highest codes in this enum.
        /// </summary>
        CMD_TX_CONFIG_DOWN_ERASE_RESTORE = 0xA0,
        CMD_TX_CONFIG_CSV_RESET_RENAME = 0xA1,
        CMD_TX_CONFIG_INTO_DAILY_PHASE = 0xA2,
    }

    /// <summary>
    /// Each value is a single distinct bit, so values can be OR-ed together: MEAL_EVENT |
    /// EXERCISE_EVENT is 0x06. The enum has no Flags attribute. ToString on such a combination
    /// therefore prints 6 rather than the two names, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum EventType
    {
        INSULIN_EVENT = 0x01,
        MEAL_EVENT = 0x02,
        EXERCISE_EVENT = 0x04,
        HEALTH_EVENT = 0x08,
    }

    /// <summary>
    /// Backed by ushort. Codes 2 and 5 through 12 have no member, so a logged code in that range
    /// casts without error but has no name. LEDOK_FLAT_ZERO is 0, so a zero-initialised field of
    /// this type reads as that code.
    /// </summary>
    public enum ErrorEventCode : ushort
    {
        LEDOK_FLAT_ZERO = 0,
        SENSOR_CRC_ERRONEOUS = 1,
        FIELD_CURRENT_BELOW_THRESHOLD = 3,
        DIAGNOSTIC_BYTES_ERROR = 4,
        AMBIENT_LIGHT_WARNING = 13,
        STATE_FLAG_ERROR = 14,
        SIGNAL_SATURATION = 15,
        SIGOFF_FILTER_ACTIVATED = 16,
        SIGEQUAL_DETECTED = 17,
        LED_FLAG_REPEATED = 18,
        LED_DISCONNECT_FLAG = 19,
    }

    /// <summary>
    /// Codes run from 0 to 60, and only 14 and 15 are unused. Any value above 60 has no name.
    /// </summary>
    public enum MiscEventCode : ushort
    {
        LINKED_SENSORID_CHANGE_EVENT = 0,
        TIME_ZONE_CHANGE_EVENT = 1,
        SENSOR_EEPROM_CHANGE_EVENT = 2,
        SENSOR_INSERT_DATE_CHANGE = 3,
        /// <summary>
        /// The gain-change entries are not contiguous. MEAS_1 is 4, SENSOR_EEPROM_NO_OF_BLINKS
        /// takes 5, and MEAS_2 to MEAS_8 are 6 to 12. From MEAS_2 on the value is n + 4, but MEAS_1
        /// is n + 3, so a formula based on the measurement number has to treat MEAS_1 separately.
        /// </summary>
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_1 = 4,
        SENSOR_EEPROM_NO_OF_BLINKS = 5,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_2 = 6,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_3 = 7,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_4 = 8,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_5 = 9,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_6 = 10,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_7 = 11,
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_8 = 12,
        POST_FAILURE = 13,
        /// <summary>
        /// The threshold-change events run from 16 to 25, after the unused 14 and 15.
        /// </summary>
        SENSOR_LOW_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT = 16,
        SENSOR_HIGH_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT = 17,
        SENSOR_LOW_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT = 18,
        SENSOR_HIGH_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT = 19,
        FALLING_RATE_ALERT_THRESHOLD_CHANGE_EVENT = 20,
        RISING_RATE_ALERT_THRESHOLD_CHANGE_EVENT = 21,
        FALLING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT = 22,
        RISING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT = 23,
        SENSOR_LOW_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT = 24,
        SENSOR_HIGH_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT = 25,
        INVALID_SENSOR = 26,
        SENSOR_ERROR = 27,
        HIGH_SENSOR_TEMP = 28,
        HIGH_TX_TEMP = 29,
        CRITICAL_FAULT = 30,
        SENSOR_RETIRED = 31,
        SENSOR_STABILITY_ALARM_ACTIVATED = 32,
        SENSOR_FIELD_CURRENT_LOG = 33,
        SENSOR_DIAGNOSTIC_BYTES_LOG = 34,
        SYSTEM_RESTART = 35,
        LOW_SENSOR_TEMP = 36,
        CALIBRATION_PHASE = 37,
        READY_FOR_CALIBRATION_REGISTER_CHANGE = 38,
        TIME_CHANGE = 39,
        TX_NAME_CHANGE = 40,
        BLE_KEY_CHANGE = 41,
        MODE_CHANGE = 42,
        MOST_RECENT_SENSOR_ID = 43,
        BLE_DISCONNECT_EVENT = 44,
        ALGO_PARAMETER_UPDATE = 45,
        BLE_ERROR = 46,
        LOG_ERASED = 47,
        SENSOR_MSP_UPDATED = 48,
        LOG_BLE_CONFIG_ID = 49,
        USB_DRIVER_INITIALIZED = 50,
        BLE_DRIVER_INITIALIZED = 51,
        FW_UPGRADED = 52,
        VIBRATION_OVER_CURRENT_DETECTED = 53,
        LED_DISCONNECT_DETECTED = 54,
        MEP_PERIODIC_LOGGING = 55,
        MEP_ALARM = 56,
        /// <summary>
        /// SENSOR_DAYS_0 to SENSOR_DAYS_3 are 57 to 60, so SENSOR_DAYS_k is 57 + k.
        /// </summary>
        SENSOR_DAYS_0 = 57,
        SENSOR_DAYS_1 = 58,
        SENSOR_DAYS_2 = 59,
        SENSOR_DAYS_3 = 60,
    }

    /// <summary>
    /// Backed by byte, with contiguous codes 0 to 6, so any value above 6 has no name.
    /// PERIODIC_BATTERY_VOL_ENTRY is 0 and is also the default value.
    /// </summary>
    public enum BateryChargingEventCode : byte
    {
        /// <summary>
        /// Log this event when battery voltage changes by more than a
        /// specific delta (50mV), but not closer than 6 hours
        /// </summary>
        PERIODIC_BATTERY_VOL_ENTRY = 0,
        BATTERY_CHARGING_INIT = 1,
        BATTERY_CHARGING_COMPLETED = 2,
        BATTERY_LOW_ALERT = 3,
        BATTERY_CHARGING_INTERRUPTED = 4,
        BATTERY_VERY_LOW_ALERT = 5,
        EMPTY_BATTERY_ALARM_ASSERTED = 6,
    }
    /// <summary>
    /// Each CLEARED code is its ASSERTED code plus 240 (0xF0): HIGH_GLUCOSE_ALERT_ASSERTED is 3 and
    /// HIGH_GLUCOSE_ALERT_CLEARED is 243. Asserted codes use 0 to 14 and cleared codes use 240 to
    /// 254. A value v is therefore a cleared event when v &gt;= 240, and its asserted partner is v
    /// - 240. A leading zero does not mean octal in C#, so 010 is ten.
    /// </summary>
    public enum AlarmEventCode : ushort
    {
        LOW_GLUCOSE_ALARM_ASSERTED = 000,
        HIGH_GLUCOSE_ALARM_ASSERTED = 001,
        LOW_GLUCOSE_ALERT_ASSERTED = 002,
        HIGH_GLUCOSE_ALERT_ASSERTED = 003,
        FALLING_RATE_ALERT_ASSERTED = 004,
        RISING_RATE_ALERT_ASSERTED = 005,
        PREDICTIVE_FALLING_RATE_ALERT_ASSERTED = 006,
        PREDICTIVE_RISING_RATE_ALERT_ASSERTED = 007,
        CALIBRATION_60_MINS_ALARM_ASSERTED = 008,
        CALIBRATION_NOW_ALARM_ASSERTED = 009,
        CALIBRATION_GRACE_ALARM_ASSERTED = 010,
        CALIBRATION_EXPIRED_ALARM_ASSERTED = 011,
        INVALID_LOW_GLUCOSE_ASSERTED = 012,
        INVALID_HIGH_GLUCOSE_ASSERTED = 013,
        SENSOR_AGED_OUT_ASSERTED = 014,

        LOW_GLUCOSE_ALARM_CLEARED = 240,
        HIGH_GLUCOSE_ALARM_CLEARED = 241,
        LOW_GLUCOSE_ALERT_CLEARED = 242,
        HIGH_GLUCOSE_ALERT_CLEARED = 243,
        FALLING_RATE_ALERT_CLEARED = 244,
        RISING_RATE_ALERT_CLEARED = 245,
        PREDICTIVE_FALLING_RATE_ALERT_CLEARED = 246,
        PREDICTIVE_RISING_RATE_ALERT_CLEARED = 247,
        CALIBRATION_60_MINS_ALARM_CLEARED = 248,
        CALIBRATION_NOW_ALARM_CLEARED = 249,
        CALIBRATION_GRACE_ALARM_CLEARED = 250,
        CALIBRATION_EXPIRED_ALARM_CLEARED = 251,
        INVALID_LOW_GLUCOSE_CLEARED = 252,
        INVALID_HIGH_GLUCOSE_CLEARED = 253,
        SENSOR_AGED_OUT_CLEARED = 254,
    }
    /// <summary>
    /// Backed by short, with contiguous values 0 to 36. Any value outside that range has no name,
    /// and UNKNOWN_CODE is 0 and is also the default value.
    /// </summary>
    public enum CriticalFaultCode : short
    {
        UNKNOWN_CODE = 0,
        /// <sumamry>
        /// <para>Reset Cause</para>
        /// </sumamry>
        POWER_UP_RESTART = 1,
        EXTERNAL_RESTART = 2,
        /// <summary>
        /// 3
        /// </summary>
        WATCHDOG_TEST_RESTART = 3,
        SOFTWARE_RESTART = 4,
        /// <summary>
        /// 5
        /// </summary>
        BENIGN_FAULT = 5,
        /// <summary>
        /// 6
        /// </summary>
        BROWNOUT_RESTART = 6,
        WATCHDOG_TIMEOUT_RESTART = 7,
        /// <summary>
        /// 8
        /// </summary>
        CONFIG_MISMATCH_RESTART = 8,
        ILLEGALOP_CODE_RESTART = 9,
        TRAP_RESTART = 10,
        UNKNOWN_RESTART = 11,
        MATH_ERROR_FAULT = 12,
        STACK_ERROR_FAULT = 13,
        OSCILLATOR_FAILURE_FAULT = 14,
        ADDRESS_ERROR_FAULT = 15,
        ATOD_FAULT = 16,
        RAM_FAULT = 17,
        ROM_FAULT = 18,
        ACCELEROMETER_FAULT = 19,
        CRITICAL_POST_FAILURE = 20,
        CRITICAL_PARA_FAULT = 21,
        BLE_ERROR_FAULT = 22,
        LONG_TERM_TIMER_SHORTAGE_FAULT = 23,
        SHORT_TERM_TIMER_SHORTAGE_FAULT = 24,
        INVALID_LONG_TERM_TIMER_FAULT = 25,
        INVALID_SHORT_TERM_TIMER_FAULT = 26,
        INVALID_STATUS_FAULT = 27,
        INVALID_MOTION_FAULT = 28,
        UNKNOWN_STATUS_FAULT = 29,
        EE_CRC_FAULT = 30,
        /// <summary>
        /// Reserved
        /// </summary>
        LOG_WRITE_FAULT = 31,
        /// <summary>
        /// Reserved
        /// </summary>
        LOG_READ_FAULT = 32,
        /// <summary>
        /// Reserved
        /// </summary>
        ASSERT_FAULT = 33,
        INVALID_CAL_STATE_FAULT = 34,
        /// <summary>
        /// Reserved
        /// </summary>
        SENSOR_WRITE_FAULT = 35,
        VIBRATION_CURRENT_FAULT = 36,
    }
    /// <summary>
    /// The eight tests take 1 to 8 and there is no zero member. default(PostFailureCode) is
    /// therefore 0, which has no name.
    /// </summary>
    public enum PostFailureCode : ushort
    {
        BATTERY_TEST = 0x1,
        RAM_TEST = 0x2,
        ROM_TEST = 0x3,
        BLE_TEST = 0x4,
        FLASH_TEST = 0x5,
        EEPROM_TEST = 0x6,
        A2D_TEST = 0x7,
        ACCELEROMETER_TEST = 0x8,
    }
    /// <summary>
    /// Contiguous codes 0 to 13. Leading zeros are decimal in C#, which is why 008 and 009 compile
    /// and 011 equals eleven. COMMAND_SENT_TO_READER is 0, so a status field that has never been
    /// assigned reads as that value.
    /// </summary>
    public enum CommandProcessingStatus : int
    {
        COMMAND_SENT_TO_READER = 000,
        ERROR = 001,
        TIMEOUT = 002,
        USER_CANCELLING = 003,
        USER_CANCELLED = 004,
        RESPONSE_BYTES_RECVD = 005,
        COMMAND_PROCESSED = 006,
        UNKNOWN = 007,
        NO_COMMAND_SENT = 008,
        INVALID_RESPONSE = 009,
        READER_RETURNED_ERROR = 10,
        PROCESSING = 011,
        NO_DATA = 012,
        EMPTY_STRING = 013,
    }

    /// <summary>
    /// Numbered 1 to 12 like DateTime.Month, so (Month)date.Month gives the matching name. The
    /// default value, 0, has no name.
    /// </summary>
    public enum Month : int
    {
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12,
    }
    /// <summary>
    /// EEPROM Blocks from 0 - 25
    /// </summary>
    public enum EEPROMBlocks : int
    {
        /// <summary>
        /// BLOCK0 to BLOCK25 are plain indices 0 to 25. The leading zeros are decimal, so BLOCK10
        /// is ten.
        /// </summary>
        BLOCK0 = 000,
        BLOCK1 = 001,
        BLOCK2 = 002,
        BLOCK3 = 003,
        BLOCK4 = 004,
        BLOCK5 = 005,
        BLOCK6 = 006,
        BLOCK7 = 007,
        BLOCK8 = 008,
        BLOCK9 = 009,
        BLOCK10 = 010,
        BLOCK11 = 011,
        BLOCK12 = 012,
        BLOCK13 = 013,
        BLOCK14 = 014,
        BLOCK15 = 015,
        BLOCK16 = 016,
        BLOCK17 = 017,
        BLOCK18 = 018,
        BLOCK19 = 019,
        BLOCK20 = 020,
        BLOCK21 = 021,
        BLOCK22 = 022,
        BLOCK23 = 023,
        BLOCK24 = 024,
        BLOCK25 = 025,

        /// <summary>
        /// The named entries below reuse block numbers rather than adding new ones: MfgCode and
        /// FormatVersion are both 3, the same as BLOCK3, and Crc is 23, like BLOCK23. Because
        /// several names share a value, ToString on such a value may return any of them.
        /// </summary>
        MfgCode = 3,
        FormatVersion = 3,
        Temperature = 4,
        SignalOn = 5,
        ReferenceOn = 6,
        Led = 7,
        FieldCurrent = 8,
        Diagnostic = 9,
        SignalOff = 10,
        ReferenceOff = 11,
        LedCurrent = 12,
        SensorType=12,//LedCurrent and SensorType are same
        Photodiode = 13,
        MfgLotNumber = 17,
        Crc = 23,
    }

    /// <summary>
    /// Named positions 0 to 15, with 5 unnamed. From 8 on the names repeat in steps of three
    /// (MTYPE, TimeSlot, GainSet), so measurement n starts at 8 + 3(n - 1). For example,
    /// measurement 3 starts at 14, which is MTYPE3.
    /// </summary>
    public enum EEPROMBlockByteNo : int
    {
        Serial_Number_Byte0 = 0,
        Serial_Number_Byte1 = 1,
        Serial_Number_Byte2 = 2,
        ImplantDate_Delta_From_Grafting = 3,
        Grafting_Date = 4,
        Manufacture_Code = 6,
        Version = 7,
        MTYPE1 = 8,
        TimeSlot_Meas1 = 9,
        GainSetMeas1 = 10,
        MTYPE2 = 11,
        TimeSlot_Meas2 = 12,
        GainSetMeas2 = 13,
        MTYPE3 = 14,
        TimeSlot_Meas3 = 15,
    }
    /// <summary>
    /// Bit Settings
    /// </summary>
    public enum BitSetting : byte
    {
        /// <summary>
        /// 0
        /// </summary>
        CLEAR_BIT = 0,
        /// <summary>
        /// SET_BIT_n equals 1 &lt;&lt; n, so SET_BIT_5 is 32. OR-ing it into a byte sets bit n, and
        /// AND-ing with its complement clears that bit.
        /// </summary>
        SET_BIT_0 = 1,
        SET_BIT_1 = 2,
        SET_BIT_2 = 4,
        SET_BIT_3 = 8,
        SET_BIT_4 = 16,
        SET_BIT_5 = 32,
        SET_BIT_6 = 64,
        SET_BIT_7 = 128,
        /// <summary>
        /// 0x55
        /// </summary>
        ENABLED_1 = 85,
        /// <summary>
        /// 0xFF
        /// </summary>
        FF = 255,

        /// <summary>
        /// NA: 99
        /// </summary>
        VALUE_NA = 99,

        /// <summary>
        /// VALUE_0 to VALUE_38 overlap the names above. VALUE_0 equals CLEAR_BIT, VALUE_1 equals
        /// SET_BIT_0, VALUE_4 equals SET_BIT_2, VALUE_8 equals SET_BIT_3, VALUE_16 equals SET_BIT_4
        /// and VALUE_32 equals SET_BIT_5, so ToString on 8 may print either name. VALUE_NA at 99,
        /// SET_BIT_6, ENABLED_1, SET_BIT_7 and FF all lie above 38, so none of them collides with a
        /// VALUE_n.
        /// </summary>
        VALUE_0 = 0,
        VALUE_1 = 1,
        VALUE_2 = 2,
        VALUE_3 = 3,
        VALUE_4 = 4,
        VALUE_5 = 5,
        VALUE_6 = 6,
        VALUE_7 = 7,
        VALUE_8 = 8,
        VALUE_9 = 9,
        VALUE_10 = 10,
        VALUE_11 = 11,
        VALUE_12 = 12,
        VALUE_13 = 13,
        VALUE_14 = 14,
        VALUE_15 = 15,
        VALUE_16 = 16,
        VALUE_17 = 17,
        VALUE_18 = 18,
        VALUE_19 = 19,
        VALUE_20 = 20,
        VALUE_21 = 21,
        VALUE_22 = 22,
        VALUE_23 = 23,
        VALUE_24 = 24,
        VALUE_25 = 25,
        VALUE_26 = 26,
        VALUE_27 = 27,
        VALUE_28 = 28,
        VALUE_29 = 29,
        VALUE_30 = 30,
        VALUE_31 = 31,
        VALUE_32 = 32,
        VALUE_33 = 33,
        VALUE_34 = 34,
        VALUE_35 = 35,
        VALUE_36 = 36,
        VALUE_37 = 37,
        VALUE_38 = 38,
    }

    /// <summary>
    /// Each value is the lowest set bit of the Masks entry with the same name, so (word &amp; mask)
    /// &gt;&gt; shift leaves that field right-aligned. Fields whose mask starts at bit 0 have shift
    /// 0.
    /// </summary>
    public enum BitShifter : int
    {
        UID_BYTE1 = 8,
        UID_BYTE2 = 00,
        GAIN = 10,
        TIMESLOT = 5,
        MEASUREMENT_TYPE = 00,
        LED_ON_TIMESLOT = 9,
        LED_OFF_TIMESLOT = 4,
        LED_CURRENT = 00,
        NUMBER_OF_MEASUREMENTS = 8,
        ADC_CLOCK = 1,
        INTERNAL_EXTERNAL_PHOTODIODE = 00,
        LOCK_BIT = 15,
        CUSTOMER_DATA = 00,
        LED_FLAG = 11,
        MEASUREMENT_VALUE = 00,
    }
    /// <summary>
    /// Masks over 16-bit words. GAIN (0xFC00, bits 10–15), TIMESLOT (0x3E0, bits 5–9) and
    /// MEASUREMENT_TYPE (0x1F, bits 0–4) split one word into 6 + 5 + 5 bits. For 0xA5C3, gain is
    /// 0xA400 &gt;&gt; 10 = 41, time slot is 0x1C0 &gt;&gt; 5 = 14, and type is 0xA5C3 &amp; 0x1F =
    /// 3.
    /// </summary>
    public enum Masks : int
    {
        UID_BYTE1 = 0xFF00,
        UID_BYTE2 = 0xFF,
        GAIN = 0xFC00,
        TIMESLOT = 0x3E0,
        MEASUREMENT_TYPE = 0x1F,
        /// <summary>
        /// LED_ON_TIMESLOT (bits 9–13) and LED_OFF_TIMESLOT (bits 4–8) are each five bits wide,
        /// matching shifts of 9 and 4. LED_CURRENT takes bits 0–3, so its value ranges from 0 to
        /// 15.
        /// </summary>
        LED_ON_TIMESLOT = 0x3E00,
        LED_OFF_TIMESLOT = 0x1F0,
        LED_CURRENT = 0x0F,
        /// <summary>
        /// NUMBER_OF_MEASUREMENTS covers bits 8–10, giving 0 to 7 after a shift of 8. ADC_CLOCK
        /// covers bits 1–2, giving 0 to 3 after a shift of 1.
        /// </summary>
        NUMBER_OF_MEASUREMENTS = 0x700,
        ADC_CLOCK = 0x06,
        INTERNAL_EXTERNAL_PHOTODIODE = 0x01,
        /// <summary>
        /// LOCK_BIT and CUSTOMER_DATA split a word into the top bit and the low 15 bits. For
        /// example, 0x8005 has the lock bit set and customer data 5.
        /// </summary>
        LOCK_BIT = 0x8000,
        CUSTOMER_DATA = 0x7FFF,
        /// <summary>
        /// LOT_NUMBER uses the same bits as GAIN (10–15) and has no same-named entry in BitShifter.
        /// Right-aligning it takes a shift of 10.
        /// </summary>
        LOT_NUMBER = 0xFC00,
        /// <summary>
        /// LED_FLAG is bit 11 and MEASUREMENT_VALUE is the low 11 bits, so a measurement is at most
        /// 2047. For example, 0x0A10 has the flag set and the value 0x210, which is 528.
        /// </summary>
        LED_FLAG = 0x800,
        MEASUREMENT_VALUE = 0x7FF,
    }
    /// <summary>
    /// Contiguous values 0 to 15, with type_hex as the zero and default value.
    /// </summary>
    public enum EEPROMParameterType : int
    {
        /// <sumamry>
        /// <para>Reserved Addresses</para>
        /// </sumamry>
        type_hex = 0,
        type_integer = 1,
        type_days = 2,
        type_mtype = 3,
        type_date = 4,
        type_time = 5,
        type_gain = 6,
        type_led_current = 7,
        type_sensortype = 8, // New for XL5125 FW sensor type
        type_photo_diode = 9,
        type_adc_clock = 10,

        type_minutes = 11,
        type_blinks = 12,

        type_crc = 13,
        type_insertion_date = 14, // special xlxs file for accelerated aging
        type_no_of_meas = 15,
    }

    /// <summary>
    /// These values are kinds, not lengths: ThreeByteField is 6 although its summary gives three
    /// bytes. A field's length has to come from a mapping, not from the enum value.
    /// </summary>
    public enum CommandFieldType : int
    {
        /// <summary>
        /// Length: 4 Bytes
        /// </summary>
        DateField = 0,
        /// <summary>
        /// Length: 4 Bytes
        /// </summary>
        TimeField = 1,
        /// <summary>
        /// Length: 1 Byte
        /// </summary>
        AsciiField = 2,
        /// <summary>
        /// Length: 1 Byte
        /// </summary>
        SingleByteField = 3,
        /// <summary>
        /// Length: 2 Byte
        /// </summary>
        DoubleByteField = 4,
        /// <summary>
        /// Length: 3 Byte
        /// </summary>
        ThreeByteAddressField = 5,
        /// <summary>
        /// Length: 3 Byte
        /// </summary>
        ThreeByteField = 6,
        /// <summary>
        /// Length: 4 Byte
        /// </summary>
        QuadByteField = 7,
    }

    /// <summary>
    /// Codes 0x01 and 0x03–0x16 are named. 0x02 has no name, so an error code of 2 casts to an
    /// unnamed value.
    /// </summary>
    public enum CommandErrorCode : ushort
    {
        COMMAND_NOT_SUPPORTED = 0x01,
        INVALID_COMMAND = 0x03,
        INVALID_CRC = 0x04,
        INVALID_MSG_LENGTH = 0x05,
        BUFFER_OVERFLOW = 0x06,
        INVALID_COMMAND_ARG = 0x07,
        SENSOR_READ_ERROR = 0x08,
        LOW_BATTERY_ERROR = 0x09,
        SENSOR_HARDWARE_FAILURE = 0x0A,
        READER_HARDWARE_FAILURE = 0x0B,
        SENSOR_UNABLE_TO_LINK_READER = 0x0C,
        READER_IS_BUSY = 0x0D,
        INVALID_RECORD_NUMBER_RANGE = 0x0E,
        INVALID_RECORD = 0x0F,
        CORRUPT_RECORD = 0x10,
        CRITICAL_FAULT_ERROR = 0x11,
        CRC_ERROR_IN_LOGICAL_BLOCK = 0x12,
        ACCESS_DENIED = 0x13,
        COMMAND_OR_REGISTER_FOR_USB_ONLY = 0x14,
        NO_DATA_AVAILABLE = 0x15,
        UNAVAILABLE_DUE_TO_GLUCOSE_BEING_BLINDED = 0x16,
    }

    /// <summary>
    /// PORT_OPEN_OK is 0, so a PortStatus that has never been set reads as success. The two failure
    /// codes are 0x01 and 0x02.
    /// </summary>
    public enum PortStatus : byte
    {
        PORT_OPEN_OK = 0x00,
        PORT_OPEN_FAILED = 0x01,
        PORT_NOT_READER = 0x02,
    }

    /// <summary>
    /// Members are not in value order and leave gaps at 0x02, 0x0D–0x10, 0x13, 0x15–0x17,
    /// 0x19–0x1C, 0x1F and 0x24–0x26. OVERWRITE_CRC_ONLY_RESET_TYPE_ZERO is listed last, but at
    /// 0x00 it is the zero and default value.
    /// </summary>
    public enum CommandTest : byte
    {
        CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF = 0x01,
        CMD_SYSTEM_TEST_WRITE_SENSOR = 0x03,
        CMD_SYSTEM_TEST_WRITE_ALERT = 0x04,
        CMD_SYSTEM_TEST_WRITE_BATTERY = 0x05,
        CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO = 0x06,
        CMD_SYSTEM_TEST_READ_NBYTE = 0x07,
        CMD_SYSTEM_TEST_WRITE_NBYTE = 0x08,
        CMD_SYSTEM_TEST_ACTIVATE_ALARM = 0x09,
        CMD_SYSTEM_TEST_DEACTIVATE_ALARM = 0x0A,
        CMD_SYSTEM_TEST_BLE_BOND = 0x0B,
        CMD_SYSTEM_TEST_BLE_ADVERTISE_TO_CONNECT = 0x0C,
        CMD_SYSTEM_TEST_SIMU_DOCK = 0x11,
        CMD_SYSTEM_TEST_SIMU_UNDOCK = 0x12,
        CMD_SYSTEM_TEST_RESET_SENSOR_EEPROM = 0x14,
        CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT = 0x18,
        CMD_SYSTEM_TEST_LED_TEST_START = 0x1D,
        CMD_SYSTEM_TEST_LED_TEST_GET_COUNT = 0x1E,
        CMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS = 0x20,
        CMD_SYSTEM_TEST_WRITE_BLOOD_GLUCOSE = 0x21,

        CMD_SYSTEM_TEST_WRITE_ERROR_LOG = 0x22,

        CMD_SYSTEM_TEST_WRITE_MATH_LOG = 0x23,
        CMD_SYSTEM_TEST_SELECTIVE_RESET = 0x27,
        OVERWRITE_CRC_ONLY_RESET_TYPE_ZERO = 0x00,
    }

    /// <summary>
    /// CMD_DOWNLOAD and CMD_ERASE share 20000, which is five times CMD_ALL, so ToString on 20000
    /// may return either name. CMD_LONG_RESPONSE is sixty times CMD_ALL and twelve times
    /// CMD_DOWNLOAD.
    /// </summary>
    public enum CommandTimeout : int
    {
        CMD_ALL = 4000,
        CMD_READ_SENSOR = 8000,
        CMD_DOWNLOAD = 20000,
        CMD_ERASE = 20000,
        CMD_LONG_RESPONSE = 240000
    }

    /// <summary>
    /// Contiguous values 1 to 8 with no zero member, so default(LogHeaderType) has no name.
    /// EEPROMVALUES_O (6) and EEPROMVALUES (7) are distinct values.
    /// </summary>
    public enum LogHeaderType : int
    {
        VERSION = 1,
        SENSORID = 2,
        IMPLANTDATE = 3,
        READERINFO = 4,
        READERSTATUS = 5,
        EEPROMVALUES_O = 6,
        EEPROMVALUES = 7,
        ATCCALVALUES = 8
    }

    /// <summary>
    /// CSV is 1 and EEP is 2, so a zero-initialised field of this type holds no named value.
    /// </summary>
    public enum EEPROMFileType : int
    {
        CSV = 1,
        EEP = 2,
    }

    /// <summary>
    /// The values start at 1, so 0, the default, names neither kind.
    /// </summary>
    public enum AuthenticationType : int
    {
        WINDOWS = 1,
        CUSTOM = 2
    }

    /// <summary>
    /// INFO is 0 and is therefore the default level. DEBUG is 1.
    /// </summary>
    public enum DebugLevel : ushort
    {
        INFO = 0,
        DEBUG = 1
    }

    /// <summary>
    /// Each value is the largest unsigned number that fits in one to four bytes, that is 2^(8n) -
    /// 1. FOUR_BYTES_MAX is 0xFFFFFFFF, which exceeds int, hence the uint backing.
    /// </summary>
    public enum NoRecord : uint
    {
        ONE_BYTE_MAX = 0xFF,
        TWO_BYTES_MAX = 0xFFFF,
        THREE_BYTES_MAX = 0xFFFFFF,
        FOUR_BYTES_MAX = 0xFFFFFFFF
    }

    /// <summary>
    /// There are two ranges. The first uses 0 to 4 in the low byte. The second runs from 0x100 to
    /// 0x500 in steps of 0x100, leaving the low byte zero, so its high byte is 1 to 5: 0x300
    /// &gt;&gt; 8 is 3.
    /// </summary>
    public enum MeterIdentifierCode : ushort
    {
        UNKNOWN_OTHER = 0,
        YSI = 1,
        HEMOCUE = 2,
        HEXOKINASE = 3,
        GLUCOSCOUT = 4,
        ROCHE_ACCU_CHEK_AVIVA = 0x100,
        J_J = 0x200,
        BAYER = 0x300,
        ABBOTT = 0x400,
        IBGSTAR = 0x500
    }

    /// <summary>
    /// Values 1 to 3. 0, the default, names no peripheral.
    /// </summary>
    public enum Peripherals : int
    {
        Green_LED = 1,
        Amber_LED = 2,
        Vibration_Motor = 3,
    }

    /// <summary>
    /// SUCCESS is 0 and every other member is negative, so result &lt; 0 covers any failure, and
    /// result == 0 is the only success.
    /// </summary>
    public enum DownloadCalibrationFileStatus : int
    {
        FILE_NOT_FOUND = -1,
        CANNOT_CONNECT_SERVER = -2,
        OTHER_ERROR = -3,
        CRC_ERROR = -4,
        GLUCOSE_PARAM_FILE_NOT_FOUND = -5,
        GLUCOSE_PARAM_CANNOT_CONNECT_SERVER = -2,
        GLUCOSE_PARAM_OTHER_ERROR = -6,
        GLUCOSE_PARAM_CRC_ERROR = -7,
        AUTH_ERROR = -8,
        SUCCESS = 0
    }
    /// <summary>
    /// Contiguous keys 0 to 19, so a 20-slot array can be indexed by (int)key, with ConStatus at
    /// slot 0.
    /// </summary>
    public enum ConfigData : int
    {
        ConStatus = 0,
        StudyKey = 1,
        SiteNoKey = 2,
        logFilePath = 3,
        EraseReader = 4,
        PortName = 5,
        BaudRate = 6,
        SerialNumberBegin = 7,
        SerialNumberEnd = 8,
        LastLotNumber = 9,
        LastSerialNumber = 10,
        LastSensorType = 11,
        LastProgramDateTime = 12,
        LastSynchDateTime = 13,
        NextSerialNumber = 14,
        VendorName = 15,
        VendorId = 16,
        LotNumberAvailable = 17,
        TimeSlotType = 18,
        LedCurrent = 19,
    }
}
