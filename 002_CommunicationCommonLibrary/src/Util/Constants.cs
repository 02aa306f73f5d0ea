/*
 * Shared numeric codes for the command library: byte command identifiers, timeouts, processing and
 * result statuses, device error, fault and event codes, bit positions and bit values,
 * configuration keys and byte numbers inside an EEPROM block. Nothing here holds state; the
 * numbers themselves are the contract, so changing a value changes what every caller sends or
 * compares. Many enums number members implicitly from the previous member, so inserting or
 * reordering members renumbers everything after them. CommandFieldType is the tag that
 * ICommand.AddField takes with each value.
 */
using System;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Every member has an explicit byte, so members can sit in any order without changing values,
    /// and no two members share a code. Casting a byte that no member carries still succeeds, but
    /// it yields a nameless value whose ToString is just the number.
    /// </summary>
    public enum CommandID : byte
    {
        CMD_PING = 0x01,
        CMD_LINK_READER_TO_SENSOR_USB = 0x02,
        CMD_RESET_READER_USB = 0x03,
        CMD_CLEAR_ERROR_FLAGS_USB = 0x04,
        CMD_START_SELF_TEST_SEQUENCE_USB = 0x05,
        CMD_READ_ALL_AVAILABLE_SENSOR_IDS_USB = 0x06,
        CMD_SET_CURRENT_READER_DATE_TIME_USB = 0x07,
        CMD_GET_CURRENT_READER_DATE_TIME_USB = 0x19,
        CMD_SHUTDOWN = 0x33,
        CMD_RESTORE_FACTORY_DEFAULTS = 0x34,
        CMD_SYNC_GET = 0x37,
        CMD_SYNC_SET = 0x38,
        CMD_UNLOCK_TX = 0x39,

        /// <summary>
        /// The sensor glucose read codes fill 0x08 to 0x0F, between the general codes 0x07 and
        /// 0x19.
        /// </summary>
        CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT = 0x08,
        CMD_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD = 0x09,
        CMD_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT = 0x0A,
        CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT = 0x0B,
        CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT = 0x0C,
        CMD_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED = 0x0D,
        CMD_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE = 0x0E,
        CMD_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD = 0x0F,

        CMD_READ_GLUCOSE_ALERTS_AND_STATUS = 0x10,
        CMD_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD = 0x11,
        CMD_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS = 0x12,
        CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE = 0x13,

        CMD_ASSERT_SNOOZE_AGAINST_ALARMS = 0x14,

        CMD_SEND_BLOOD_GLUCOSE_VALUE_TO_READER = 0x15,
        CMD_READ_SINGLE_BLOOD_GLUCOSE_DATA_RECORD = 0x16,
        CMD_READ_FIRST_AND_LAST_BLOOD_GLUCOSE_DATA_RECORD_NOS = 0x17,
        /// <summary>
        /// 0x36 is listed with its blood glucose siblings, though its code falls outside their 0x15
        /// to 0x18 run.
        /// </summary>
        CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME = 0x36,
        CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME = 0x18,

        CMD_WRITE_PATIENT_EVENT_INTO_READER_LOG = 0x1A,
        CMD_READ_SINGLE_PATIENT_EVENT_RECORD = 0x1B,
        CMD_READ_FIRST_AND_LAST_PATIENT_EVENT_DATA_RECORD_NOS = 0x1C,
        CMD_MARK_PATIENT_EVENT_RECORD_AS_DELETED = 0x1D,
        CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE = 0x1E,

        CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE = 0x1F,
        CMD_SET_MATHEMATICAL_MODEL_PARAMETERS = 0x20,

        CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE = 0x21,

        CMD_READ_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0x22,
        CMD_READ_FIRST_AND_LAST_MISCELLANEOUS_EVENT_LOG_RECORD_NOS = 0x23,
        CMD_WRITE_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0x24,
        CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE = 0x25,

        CMD_READ_SINGLE_ERROR_LOG_RECORD = 0x26,
        CMD_READ_FIRST_AND_LAST_ERROR_LOG_RECORD_NOS = 0x27,
        CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE = 0x28,

        CMD_GET_LARGE_SEGMENT_DATA_MEMORY = 0x29,
        CMD_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0x2A,
        CMD_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0x2B,
        CMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER = 0x2C,
        CMD_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER = 0x2D,
        CMD_READ_FOURBYTE_SERIAL_FLASH_REGISTER = 0x2E,
        CMD_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER = 0x2F,
        CMD_READ_NBYTE_SERIAL_FLASH_REGISTER = 0x30,
        CMD_WRITE_NBYTE_SERIAL_FLASH_REGISTER = 0x31,

        CMD_BLOCK_ERASE_MEMORY = 0x32,

        CMD_ERASE_LOGS = 0x35,

        CMD_DFU_MODE = 0x3a,

        CMD_READ_HASHKEY = 0x3D,

        /// <summary>
        /// The test and EEPROM codes leave gaps at 0x64, 0x69 to 0x6F and 0x71 to 0x75. A byte in a
        /// gap matches no member.
        /// </summary>
        CMD_TEST = 0x60,
        CMD_TEST_READ_NBYTE_SERIAL_FLASH_REGISTER = 0x61,
        CMD_TEST_WRITE_NBYTE_SERIAL_FLASH_REGISTER = 0x62,
        CMD_TEST_GLUCOSE_VALIDATION_OUTPUT = 0x63,


        CMD_READ_ALL_EEPROM_BLOCKS = 0x65,
        CMD_READ_SINGLE_EEPROM_BLOCK = 0x66,
        CMD_WRITE_SINGLE_EEPROM_BLOCK = 0x67,
        CMD_MEASURE_SENSOR_RAW_VALUES = 0x68,

        CMD_CSR_PRODUCTION_MODE_REGISTERS=0x70,

        CMD_DIAGNOSTIC_MODE_ENTER=0x76,
        CMD_DIAGNOSTIC_MODE_EXIT = 0x77,
        CMD_CSR_PASS_THROUGH_REGISTERS = 0x78,
        CMD_CSR_PATIENT_SETTINGS_REGISTERS = 0x79,
        CMD_CSR_GLUCOSE_ALERT_ALARM_SETTINGS_REGISTERS = 0x7A,
        CMD_CSR_DATE_LOG_BUFFER = 0x7B,
        CMD_MATH_PARAMETERS = 0x7C,
        CMD_GLUCOSE_PARAMETERS = 0x7D,

        /// <summary>
        /// The download codes 0x7E to 0x87 and the erase codes 0x88 to 0x91 follow the same log
        /// order, so each erase code is its download code plus 10. For example, alert download 0x80
        /// pairs with alert erase 0x8A.
        /// </summary>
        CMD_DOWNLOAD_CSR_DATE_LOG_BUFFER = 0x7E,
        CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG = 0x7F,
        CMD_DOWNLOAD_ALERT_LOG = 0x80,
        CMD_DOWNLOAD_ERROR_LOG = 0x81,
        CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG = 0x82,
        CMD_DOWNLOAD_PATIENT_EVENT_LOG = 0x83,
        CMD_DOWNLOAD_BATTERY_LOG = 0x84,
        CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG = 0x85,
        CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG = 0x86,
        CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG = 0x87,

        CMD_ERASE_CSR_DATE_LOG_BUFFER = 0x88,
        CMD_ERASE_MATHEMATICAL_PARAMETER_LOG = 0x89,
        CMD_ERASE_ALERT_LOG = 0x8A,
        CMD_ERASE_ERROR_LOG = 0x8B,
        CMD_ERASE_BLOOD_GLUCOSE_DATA_LOG = 0x8C,
        CMD_ERASE_PATIENT_EVENT_LOG = 0x8D,
        CMD_ERASE_BATTERY_LOG = 0x8E,
        CMD_ERASE_MISCELLANEOUS_EVENT_LOG = 0x8F,
        CMD_ERASE_SENSOR_GLUCOSE_DATA_LOG = 0x90,
        CMD_ERASE_GLUCOSE_ALGO_LOG = 0x91,
        CMD_ERASE_ALL = 0x92,
        CMD_DOWNLOAD_ALL_REGISTERS = 0x93,

        /// <summary>
        /// The system test codes run without gaps from 0x94 to 0xA1.
        /// </summary>
        CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF_IDX = 0x94,
        CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO_IDX = 0x95,
        CMD_SYSTEM_TEST_ACTDEACT_ALARM_IDX = 0x96,
        CMD_SYSTEM_TEST_BLE_BOND_IDX = 0x97,
        CMD_SYSTEM_TEST_SIMU_DOCK_IDX = 0x98,
        CMD_SYSTEM_TEST_SIMU_UNDOCK_IDX = 0x99,
        CMD_SYSTEM_TEST_RESET_SENSOR_EEPROM_IDX = 0x9A,
        CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT_IDX = 0x9B,
        CMD_SYSTEM_TEST_LED_TEST_IDX = 0x9C,
        CMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS_IDX = 0x9D,
        CMD_SYSTEM_TEST_CHANGE_CLOCK_WITHOUT_RESET_CAL_IDX = 0x9E,
        CMD_SYSTEM_TEST_READ_WRITE_REGISTERS_IDX = 0x9F,
        CMD_SYSTEM_TEST_GET_BOOTLOADER_VERSION_IDX = 0xA0,
        CMD_SYSTEM_TEST_SELECTIVE_RESET_IDX = 0xA1,

        CMD_TX_CONFIG_DOWN_ERASE_RESTORE = 0xA2,
        CMD_TX_CONFIG_CSV_RESET_RENAME = 0xA3,
        CMD_TX_CONFIG_INTO_DAILY_PHASE = 0xA4,
        CMD_ERASE_BOOTLOADER_DATA_LOG = 0xA5,
        CMD_DOWNLOAD_BOOTLOADER_LOG = 0xA6,

        CMD_ERASE_EXTERNAL_FLASH_IMAGE = 0xA7,
        CMD_READ_EXTERNAL_FLASH_IMAGE_CRC = 0xA8
    }

    #region information codes

    /// <summary>
    /// Values are milliseconds, as the member comments say. The products evaluate at compile time
    /// to 20000, 40000 and 240000 (4 minutes). CMD_ERASE and CMD_RESTORE are both 40000, so they
    /// compare equal, and ToString on either may return either name.
    /// </summary>
    public enum CommandTimeout
    {
        CMD_ALL = 4000,   //commands that complete within 4 seconds
        CMD_READ_SENSOR = 8000,   //read sensor related commands. Sensor solicitation greater than wake up interval = 5s
        CMD_DOWNLOAD = 4 * 5000, //Commands that download all the logs
        CMD_ERASE = 4 * 10000, //Commands that erase all the logs
        CMD_LONG_RESPONSE = 60000 * 4, //command which takes longer to respond. upgrade firmware, self test abort
        CMD_RESTORE = 40000 //Restore Factory Defaults
    }


    /// <summary>
    /// Members have no explicit values, so they number 0 to 13 in declaration order:
    /// COMMAND_SENT_TO_READER is 0, RESPONSE_BYTES_RECVD is 5 and EMPTY_STRING is 13.
    /// default(CommandProcessingStatus) is COMMAND_SENT_TO_READER.
    /// </summary>
    public enum CommandProcessingStatus : int
    {
        COMMAND_SENT_TO_READER,
        ERROR,
        TIMEOUT,
        USER_CANCELLING,
        USER_CANCELLED,
        RESPONSE_BYTES_RECVD,
        COMMAND_PROCESSED,
        UNKNOWN,
        NO_COMMAND_SENT,
        INVALID_RESPONSE,
        READER_RETURNED_ERROR,
        PROCESSING,
        NO_DATA,
        EMPTY_STRING
    }

    /// <summary>
    /// Every member except SUCCESS is negative, so a value below zero covers all failures.
    /// GLUCOSE_PARAM_CANNOT_CONNECT_SERVER reuses -2 from CANNOT_CONNECT_SERVER, so the two cannot
    /// be told apart once assigned.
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

    #endregion

    #region error codes

    /// <summary>
    /// No member has 0 or 2, so those raw codes cast to unnamed values, and Enum.IsDefined reports
    /// false for them.
    /// </summary>
    public enum CommandErrorCode : ushort
    {
        COMMAND_NOT_SUPPORTED = 1,
        INVALID_COMMAND = 3,
        INVALID_CRC = 4,
        INVALID_MSG_LENGTH = 5,
        BUFFER_OVERFLOW = 6,
        INVALID_COMMAND_ARG = 7,
        SENSOR_READ_ERROR = 8,
        LOW_BATTERY_ERROR = 9,
        SENSOR_HARDWARE_FAILURE = 10,
        READER_HARDWARE_FAILURE = 11,
        SENSOR_UNABLE_TO_LINK_READER = 12,
        READER_IS_BUSY = 13,
        INVALID_RECORD_NUMBER_RANGE = 14,
        INVALID_RECORD = 15,
        CORRUPT_RECORD = 16,
        CRITICAL_FAULT_ERROR = 17,
        CRC_ERROR_IN_LOGICAL_BLOCK = 18,
        ACCESS_DENIED = 19,
        COMMAND_OR_REGISTER_FOR_USB_ONLY = 20,
        NO_DATA_AVAILABLE = 21,
        UNAVAILABLE_DUE_TO_GLUCOSE_BEING_BLINDED = 22
    }

    /// <summary>
    /// Codes run from 0 to 37 without gaps, so a range check of 0 to 37 matches exactly the defined
    /// members. UNKNOWN_CODE is also the default value.
    /// </summary>
    public enum CriticalFaultCode : short
    {
        UNKNOWN_CODE = 0,
        POWER_UP_RESTART = 1,
        EXTERNAL_RESTART = 2,
        WATCHDOG_TEST_RESTART = 3,
        SOFTWARE_RESTART = 4,
        BENIGN_FAULT = 5,
        BROWNOUT_RESTART = 6,
        WATCHDOG_TIMEOUT_RESTART = 7,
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
        LOG_WRITE_FAULT = 31,
        LOG_READ_FAULT = 32,
        ASSERT_FAULT = 33,
        INVALID_CAL_STATE_FAULT = 34,
        SENSOR_WRITE_FAULT = 35,
        VIBRATION_CURRENT_FAULT = 36,
        LOW_LEVEL_PLATFORM_FAULT = 37
    }

    /// <summary>
    /// Only the first member has an explicit value; each later member is one more than the
    /// previous, so changing 240 moves all three after it.
    /// </summary>
    public enum BootloaderCode : ushort
    {
        FW_UPDATE_SUCCESS = 240, // 0xF0
        FW_UPDATE_ERROR, //0xF1
        FW_UPDATE_FAIL_CRC, //0xF2
        FW_UPDATE_FAIL_HMAC //0xF3
    }

    #endregion

    #region bitSettings

    /// <summary>
    /// INFO is 0 and DEBUG follows as 1.
    /// </summary>
    public enum DebugLevel : ushort
    {
        INFO = 0x0,
        DEBUG
    }

    /// <summary>
    /// Implicit numbering from 0 gives BATTERY_LOG_TYPE_CHARGE_MODE_CHANGED the value 7.
    /// </summary>
    public enum BateryChargingEventCode : byte
    {
        PERIODIC_BATTERY_VOL_ENTRY = 0x0,
        BATTERY_CHARGING_INIT,
        BATTERY_CHARGING_COMPLETED,
        BATTERY_LOW_ALERT,
        BATTERY_CHARGING_INTERRUPTED,
        BATTERY_VERY_LOW_ALERT,
        EMPTY_BATTERY_ALARM_ASSERTED,
        BATTERY_LOG_TYPE_CHARGE_MODE_CHANGED
    }

    /// <summary>
    /// Assert codes run 0x00 to 0x0E and cleared codes 0xF0 to 0xFE in the same order, so each
    /// cleared code is its assert code plus 0xF0. For example, CALIBRATION_NOW_ALARM_ASSERTED at
    /// 0x09 pairs with CALIBRATION_NOW_ALARM_CLEARED at 0xF9. Both lists must keep the same order
    /// for that pairing to hold, and values 0x0F to 0xEF have no member.
    /// </summary>
    public enum AlarmEventCode : ushort
    {
        LOW_GLUCOSE_ALARM_ASSERTED = 0x00,
        HIGH_GLUCOSE_ALARM_ASSERTED,
        LOW_GLUCOSE_ALERT_ASSERTED,
        HIGH_GLUCOSE_ALERT_ASSERTED,
        FALLING_RATE_ALERT_ASSERTED,
        RISING_RATE_ALERT_ASSERTED,
        PREDICTIVE_FALLING_RATE_ALERT_ASSERTED,
        PREDICTIVE_RISING_RATE_ALERT_ASSERTED,
        CALIBRATION_60_MINS_ALARM_ASSERTED,
        CALIBRATION_NOW_ALARM_ASSERTED,
        CALIBRATION_GRACE_ALARM_ASSERTED,
        CALIBRATION_EXPIRED_ALARM_ASSERTED,
        INVALID_LOW_GLUCOSE_ASSERTED,
        INVALID_HIGH_GLUCOSE_ASSERTED,
        SENSOR_AGED_OUT_ASSERTED,
        LOW_GLUCOSE_ALARM_CLEARED = 0xF0,
        HIGH_GLUCOSE_ALARM_CLEARED,
        LOW_GLUCOSE_ALERT_CLEARED,
        HIGH_GLUCOSE_ALERT_CLEARED,
        FALLING_RATE_ALERT_CLEARED,
        RISING_RATE_ALERT_CLEARED,
        PREDICTIVE_FALLING_RATE_ALERT_CLEARED,
        PREDICTIVE_RISING_RATE_ALERT_CLEARED,
        CALIBRATION_60_MINS_ALARM_CLEARED,
        CALIBRATION_NOW_ALARM_CLEARED,
        CALIBRATION_GRACE_ALARM_CLEARED,
        CALIBRATION_EXPIRED_ALARM_CLEARED,
        INVALID_LOW_GLUCOSE_CLEARED,
        INVALID_HIGH_GLUCOSE_CLEARED,
        SENSOR_AGED_OUT_CLEARED,
    }

    /// <summary>
    /// Numbered exactly as AlarmEventCode; only positions 8 and 9 have different names. So a raw
    /// 0x08 reads as CALIBRATION_60_MINS_ALARM_ASSERTED in one enum and as
    /// SENSOR_CALIBRATION_DUE_ALARM_ASSERTED in this one.
    /// </summary>
    public enum AlarmEventCode60207 : ushort
    {
        LOW_GLUCOSE_ALARM_ASSERTED = 0x00,
        HIGH_GLUCOSE_ALARM_ASSERTED,
        LOW_GLUCOSE_ALERT_ASSERTED,
        HIGH_GLUCOSE_ALERT_ASSERTED,
        FALLING_RATE_ALERT_ASSERTED,
        RISING_RATE_ALERT_ASSERTED,
        PREDICTIVE_FALLING_RATE_ALERT_ASSERTED,
        PREDICTIVE_RISING_RATE_ALERT_ASSERTED,
        SENSOR_CALIBRATION_DUE_ALARM_ASSERTED,
        SENSOR_CALIBRATION_NOTIFICATION_ASSERTED,
        CALIBRATION_GRACE_ALARM_ASSERTED,
        CALIBRATION_EXPIRED_ALARM_ASSERTED,
        INVALID_LOW_GLUCOSE_ASSERTED,
        INVALID_HIGH_GLUCOSE_ASSERTED,
        SENSOR_AGED_OUT_ASSERTED,
        LOW_GLUCOSE_ALARM_CLEARED = 0xF0,
        HIGH_GLUCOSE_ALARM_CLEARED,
        LOW_GLUCOSE_ALERT_CLEARED,
        HIGH_GLUCOSE_ALERT_CLEARED,
        FALLING_RATE_ALERT_CLEARED,
        RISING_RATE_ALERT_CLEARED,
        PREDICTIVE_FALLING_RATE_ALERT_CLEARED,
        PREDICTIVE_RISING_RATE_ALERT_CLEARED,
        SENSOR_CALIBRATION_DUE_ALARM_CLEARED,
        SENSOR_CALIBRATION_NOTIFICATION_CLEARED,
        CALIBRATION_GRACE_ALARM_CLEARED,
        CALIBRATION_EXPIRED_ALARM_CLEARED,
        INVALID_LOW_GLUCOSE_CLEARED,
        INVALID_HIGH_GLUCOSE_CLEARED,
        SENSOR_AGED_OUT_CLEARED,
    }

    /// <summary>
    /// All values are explicit and distinct, so the listing order has no effect: 0x00 comes after
    /// 0x01, and 0x29 comes last. 0X018 is the same literal as 0x18, since neither the case of the
    /// hex prefix nor a leading zero changes it.
    /// </summary>
    public enum CommandTest : byte
    {
        CMD_SYSTEM_TEST_SIMU_PUSH_NOTIF = 0x01,
        OVERWRITE_CRC_ONLY_RESET_TYPE_ZERO = 0x00,
        CMD_SYSTEM_TEST_WRITE_SENSOR = 0x03,
        CMD_SYSTEM_TEST_WRITE_ALERT = 0x04,
        CMD_SYSTEM_TEST_WRITE_BATTERY = 0x05,
        CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO = 0x06,
        CMD_SYSTEM_TEST_READ_NBYTE = 0x07,
        CMD_SYSTEM_TEST_WRITE_NBYTE = 0x08,
        CMD_SYSTEM_TEST_ACTIVATE_ALARM = 0x09,
        CMD_SYSTEM_TEST_DEACTIVATE_ALARM = 0x0A,
        CMD_SYSTEM_TEST_BLE_BOND = 0x0B, // 11
        CMD_SYSTEM_TEST_BLE_ADVERTISE_TO_CONNECT = 0x0C, // 12
        CMD_SYSTEM_TEST_SIMU_DOCK = 0x11, // 17
        CMD_SYSTEM_TEST_SIMU_UNDOCK = 0x12, // 18
        CMD_SYSTEM_TEST_RESET_SENSOR_EEPROM = 0x14,//20
        CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT = 0X018,//24
        CMD_SYSTEM_TEST_LED_TEST_START = 0x1D,//29
        CMD_SYSTEM_TEST_LED_TEST_GET_COUNT = 0x1E,//30
        CMD_SYSTEM_TEST_TRANSMITTER_PERIPHERALS = 0x20,//32,
        CMD_SYSTEM_TEST_WRITE_BLOOD_GLUCOSE = 0x21,//33
        CMD_SYSTEM_TEST_WRITE_ERROR_LOG = 0x22,
        CMD_SYSTEM_TEST_WRITE_MATH_LOG = 0x23,
        CMD_SYSTEM_TEST_SELECTIVE_RESET = 0x27,
        CMD_SYSTEM_TEST_BATTERY_MONITOR_ALERT = 0x47,
        CMD_SYSTEM_TEST_TXEOL_ALERTS = 0x4A,
        CMD_SYSTEM_TEST_WRITE_GLU_ALGO = 0x29,
    }

    /// <summary>
    /// WINDOWS is 1 and CUSTOM is 2, so default(AuthenticationType), which is 0, is not a named
    /// member.
    /// </summary>
    public enum AuthenticationType
    {
        WINDOWS = 1,
        CUSTOM
    }

    /// <summary>
    /// Passed with each value to ICommand.AddField as the field's type tag; members are numbered
    /// from 0 (DateField) to 7 (QuadByteField).
    /// </summary>
    public enum CommandFieldType
    {
        DateField,
        TimeField,
        AsciiField,
        SingleByteField,
        DoubleByteField,
        ThreeByteAddressField,
        ThreeByteField,
        QuadByteField
    }

    /// <summary>
    /// Members share values: six of them are 0, and UID_BYTE1 and NUMBER_OF_MEASUREMENTS are both
    /// 8. So BitShifter.LED_CURRENT == BitShifter.MEASUREMENT_VALUE is true, and ToString may
    /// return any name carrying that value.
    /// </summary>
    public enum BitShifter : int
    {
        UID_BYTE1 = 8,
        UID_BYTE2 = 0,
        GAIN = 10,
        TIMESLOT = 5,
        MEASUREMENT_TYPE = 0,
        LED_ON_TIMESLOT = 9,
        LED_OFF_TIMESLOT = 4,
        LED_CURRENT = 0,
        NUMBER_OF_MEASUREMENTS = 8,
        ADC_CLOCK = 1,
        INTERNAL_EXTERNAL_PHOTODIODE = 0,
        LOCK_BIT = 15,
        CUSTOMER_DATA = 0x00, // lowest 4 bits
        LED_FLAG = 11,
        MEASUREMENT_VALUE = 0
    }

    /// <summary>
    /// SET_BIT_n is 1 shifted left by n, so SET_BIT_3 is 8 and SET_BIT_7 is 128, the top bit of a
    /// byte. Many names alias one value: CLEAR_BIT and VALUE_0 are 0, and SET_BIT_4 and VALUE_16
    /// are 16. OR-ing members gives a byte-backed BitSetting: SET_BIT_0 | SET_BIT_2 is 5, equal to
    /// VALUE_5.
    /// </summary>
    public enum BitSetting : byte
    {
        CLEAR_BIT = 0x0,
        SET_BIT_0 = 1 << 0,
        SET_BIT_1 = 1 << 1,
        SET_BIT_2 = 1 << 2,
        SET_BIT_3 = 1 << 3,
        SET_BIT_4 = 1 << 4,
        SET_BIT_5 = 1 << 5,
        SET_BIT_6 = 1 << 6,
        SET_BIT_7 = 1 << 7,
        ENABLED_1 = 0x55,
        FF = 0xFF,
        /// <summary>
        /// 99 lies outside the VALUE_0 to VALUE_38 run, so VALUE_NA does not collide with any
        /// numbered value.
        /// </summary>
        VALUE_NA = 99,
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
        VALUE_38 = 38
    }
    #endregion

    #region data
    /// <summary>
    /// Implicit numbering runs from ConStatus at 0 to LedCurrent at 19; inserting a key shifts
    /// every key after it.
    /// </summary>
    public enum ConfigData : int
    {
        ConStatus,
        StudyKey,
        SiteNoKey,
        logFilePath,
        EraseReader,
        PortName,
        BaudRate,
        SerialNumberBegin,
        SerialNumberEnd,
        LastLotNumber,
        LastSerialNumber,
        LastSensorType,
        LastProgramDateTime,
        LastSynchDateTime,
        NextSerialNumber,
        VendorName,
        VendorId,
        LotNumberAvailable,
        TimeSlotType,
        LedCurrent
    };
    #endregion

    /// <summary>
    /// The first five members are implicit 0 to 4, so byte number 5 has no member. Manufacture_Code
    /// must therefore stay explicit at 6, or it would become 5. Each measurement group takes three
    /// consecutive numbers, with the MTYPE for group n at 5 + 3n: 8, 11 and 14.
    /// </summary>
    public enum EEPROMBlockByteNo : int
    {
        Serial_Number_Byte0,
        Serial_Number_Byte1,
        Serial_Number_Byte2,
        ImplantDate_Delta_From_Grafting,
        Grafting_Date,
        Manufacture_Code = 6,
        Version=7,
        MTYPE1=8,
        TimeSlot_Meas1=9,
        GainSetMeas1=10,
        MTYPE2=11,
        TimeSlot_Meas2=12,
        GainSetMeas2=13,
        MTYPE3=14,
        TimeSlot_Meas3=15,
    }
}
