namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// The enum class for the EEPROM Blocks
    /// </summary>
    public enum EEPROMBlocks{
           /// <summary>
           /// Block numbers come from position, BLOCK0 = 0 through BLOCK25 = 25. Inserting or
           /// reordering a name shifts every later block and every alias built on it.
           /// </summary>
           BLOCK0,BLOCK1,BLOCK2,BLOCK3,BLOCK4,BLOCK5,BLOCK6,BLOCK7,BLOCK8,BLOCK9,
            BLOCK10, BLOCK11, BLOCK12, BLOCK13, BLOCK14, BLOCK15, BLOCK16, BLOCK17, BLOCK18,BLOCK19,
            BLOCK20, BLOCK21, BLOCK22, BLOCK23,BLOCK24,BLOCK25,
            /// <summary>
            /// MfgCode and FormatVersion both equal BLOCK3, so they are the same enum value.
            /// ToString or Enum.GetName on that value may return either name, or BLOCK3. A switch
            /// cannot list both as separate cases.
            /// </summary>
            MfgCode = EEPROMBlocks.BLOCK3, 
            FormatVersion = EEPROMBlocks.BLOCK3,
            Temperature = EEPROMBlocks.BLOCK4, SignalOn = EEPROMBlocks.BLOCK5,
            ReferenceOn = EEPROMBlocks.BLOCK6, Led = EEPROMBlocks.BLOCK7,
            FieldCurrent = EEPROMBlocks.BLOCK8, Diagnostic = EEPROMBlocks.BLOCK9,
            SignalOff = EEPROMBlocks.BLOCK10, ReferenceOff = EEPROMBlocks.BLOCK11,
            /// <summary>
            /// SensorType is another name for LedCurrent (BLOCK12), so the two are the same value
            /// and cannot be told apart at run time.
            /// </summary>
            LedCurrent = EEPROMBlocks.BLOCK12,SensorType=LedCurrent, Photodiode = EEPROMBlocks.BLOCK13, 
            MfgLotNumber = EEPROMBlocks.BLOCK17, Crc = EEPROMBlocks.BLOCK23
            }

    /// <summary>
    /// Class to handle bit masks in the reader
    /// </summary>
    public enum Masks
    {
        /// <summary>
        /// GAIN, TIMESLOT and MEASUREMENT_TYPE together cover the whole 16-bit word (0xFC00 |
        /// 0x03E0 | 0x001F = 0xFFFF). After masking, shift right by 10, 5 and 0 to get each field.
        /// For example, 0x8443 gives gain (0x8400 &gt;&gt; 10) = 33, timeslot (0x0040 &gt;&gt; 5) =
        /// 2 and measurement type 3. UID_BYTE1 needs a shift of 8 to get a byte value.
        /// </summary>
        UID_BYTE1 = 0xFF00, UID_BYTE2 = 0x00FF, GAIN = 0xFC00, TIMESLOT = 0x03E0,
        /// <summary>
        /// LED_ON_TIMESLOT (bits 9 to 13, shift 9), LED_OFF_TIMESLOT (bits 4 to 8, shift 4) and
        /// LED_CURRENT (bits 0 to 3) do not overlap, and together they make 0x3FFF.
        /// </summary>
        MEASUREMENT_TYPE = 0x001F, LED_ON_TIMESLOT = 0x3E00, LED_OFF_TIMESLOT = 0x01F0,
        /// <summary>
        /// NUMBER_OF_MEASUREMENTS is bits 8 to 10, so after a shift of 8 it holds 0 to 7. ADC_CLOCK
        /// is bits 1 and 2 and needs a shift of 1.
        /// </summary>
        LED_CURRENT = 0x000F, NUMBER_OF_MEASUREMENTS = 0x0700, ADC_CLOCK = 0x0006, 
        /// <summary>
        /// LOCK_BIT and CUSTOMER_DATA split one word: the top bit, and the 15 bits below it (0 to
        /// 32767).
        /// </summary>
        INTERNAL_EXTERNAL_PHOTODIODE = 0x0001, LOCK_BIT = 0x8000,CUSTOMER_DATA = 0x7fff, 
        /// <summary>
        /// LOT_NUMBER has the same value as GAIN, so these two names are aliases as well.
        /// MEASUREMENT_VALUE holds 11 bits (0 to 2047), and LED_FLAG is the bit just above it.
        /// </summary>
        LOT_NUMBER = 0xFC00, LED_FLAG = 0x0800, MEASUREMENT_VALUE = 0x7FF
            
    };
    /// <summary>
    /// Class to handle different responses of the reader
    /// </summary>
    public enum ResponseID : byte
    {
       RSP_ERROR=0x80, RSP_PING = 0x81, RSP_LINK_READER_TO_SENSOR_USB = 0x82, RSP_RESET_READER_USB = 0x83,
        RSP_CLEAR_ERROR_FLAGS_USB = 0x84, RSP_START_SELF_TEST_SEQUENCE_USB = 0x85,
        RSP_READ_ALL_AVAILABLE_SENSOR_IDS_USB = 0x86, RSP_SET_CURRENT_READER_DATE_TIME_USB = 0x87,
        /// <summary>
        /// 0x99 sits apart from its neighbours in the list, which is why the patient-event replies
        /// start at 0x9A. Every reply code is 0x80 or higher.
        /// </summary>
        RSP_GET_CURRENT_READER_DATE_TIME_USB = 0x99,
        /// <summary>
        /// The trailing numbers are the decimal forms of the hex codes.
        /// </summary>
        RSP_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_SHORT_FORMAT = 0x88, RSP_READ_SINGLE_SENSOR_GLUCOSE_DATA_RECORD = 0x89, //136,137
        RSP_READ_MOST_RECENT_SENSOR_GLUCOSE_MEASUREMENT_LONG_FORMAT = 0x8A, //138
        RSP_READ_ALL_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT = 0x8B, //139
        RSP_READ_ALL_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT = 0x8C, //140
        RSP_READ_LOG_OF_DATES_FOR_WHICH_SENSOR_GLUCOSE_VALUES_ARE_STORED = 0x8D, //141
        RSP_READ_FIRST_AND_LAST_SENSOR_GLUCOSE_RECORD_ON_GIVEN_DATE = 0x8E, //142
        RSP_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD = 0x8F, //143
        RSP_READ_GLUCOSE_ALERTS_AND_STATUS = 0x90, //144
        RSP_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD = 0x91, //145
        RSP_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS = 0x92, // 146
        RSP_READ_SENSOR_GLUCOSE_ALERT_LOG_IN_RECORD_NO_RANGE = 0x93, //147
        RSP_ASSERT_SNOOZE_AGAINST_ALARMS = 0x94, //148
        RSP_SEND_BLOOD_GLUCOSE_VALUE_TO_READER = 0x95, //149
        RSP_READ_SINGLE_BLOOD_GLUCOSE_DATA_RECORD = 0x96, //150
        RSP_READ_FIRST_AND_LAST_BLOOD_GLUCOSE_DATA_RECORD_NOS = 0x97, //151
        RSP_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE = 0x98, //152
        RSP_WRITE_PATIENT_EVENT_INTO_READER_LOG = 0x9A, //154
        RSP_READ_SINGLE_PATIENT_EVENT_RECORD = 0x9B, //155
        RSP_READ_FIRST_AND_LAST_PATIENT_EVENT_DATA_RECORD_NOS = 0x9C, //156
        RSP_MARK_PATIENT_EVENT_RECORD_AS_DELETED = 0x9D, //157
        RSP_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE = 0x9E, //158
        RSP_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE = 0x9F, //159
        RSP_SET_MATHEMATICAL_MODEL_PARAMETERS = 0xA0, //160
        RSP_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE = 0xA1, //161
        RSP_READ_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0xA2, //162
        RSP_READ_FIRST_AND_LAST_MISCELLANEOUS_EVENT_LOG_RECORD_NOS = 0xA3, //163
        RSP_WRITE_SINGLE_MISCELLANEOUS_EVENT_LOG_RECORD = 0xA4, //164
        RSP_READ_MISCELLANEOUS_EVENT_LOG_IN_RECORD_NO_RANGE = 0xA5, //165
        RSP_READ_SINGLE_ERROR_LOG_RECORD = 0xA6, //166
        RSP_READ_FIRST_AND_LAST_ERROR_LOG_RECORD_NOS = 0xA7,  //167
        RSP_READ_ERROR_LOG_IN_RECORD_NO_RANGE = 0xA8, //168
        RSP_GET_LARGE_SEGMENT_DATA_MEMORY=0xA9, //169
        RSP_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0xAA, //170
        RSP_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER = 0xAB, // 171
        RSP_READ_TWOBYTE_SERIAL_FLASH_REGISTER = 0xAC, //172
        RSP_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER = 0xAD, //173
        RSP_READ_FOURBYTE_SERIAL_FLASH_REGISTER = 0xAE, //174
        RSP_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER = 0xAF, //175
        RSP_READ_NBYTE_SERIAL_FLASH_REGISTER = 0xB0, //176
        RSP_WRITE_NBYTE_SERIAL_FLASH_REGISTER = 0xB1, //177
        RSP_BLOCK_ERASE_MEMORY = 0xB2, //178
        RSP_SHUTDOWN_READER = 0xB3, //179
        RSP_RESTORE_FACTORY_DEFAULTS = 0xB4,
        RSP_ERASE_LOGS = 0xB5,
        RSP_TEST = 0xE0,
        RSP_MEASURE_SENSOR_RAW_VALUES = 0xE8
    }
    /// <summary>
    /// Firmware version numbers encoded as major * 10000 + minor * 100 + build.
    /// </summary>
    public static class FW_Version
    {
        /// <summary>
        /// For example, V6_02_05 is 6 * 10000 + 2 * 100 + 5 = 60205. Comparing these ints orders
        /// versions correctly only while minor and build stay below 100. The leading zeros do not
        /// matter, since C# has no octal literals and 08 and 09 are plain decimals.
        /// </summary>
        public const int V5_12_00 = 05 * 10000 + 12 * 100 + 00;
        public const int V5_40_00 = 05 * 10000 + 40 * 100 + 00;
        public const int V5_45_54 = 05 * 10000 + 45 * 100 + 54;
        public const int V5_45_99 = 05 * 10000 + 45 * 100 + 99;
        public const int V6_02_05 = 06 * 10000 + 02 * 100 + 05;
        public const int V6_02_07 = 06 * 10000 + 02 * 100 + 07;
        public const int V6_02_10 = 06 * 10000 + 02 * 100 + 10;
        public const int V6_03_00 = 06 * 10000 + 03 * 100 + 00;
        public const int V6_03_99 = 06 * 10000 + 03 * 100 + 99;
        public const int V6_04_01 = 06 * 10000 + 04 * 100 + 01;
        public const int V6_04_99 = 06 * 10000 + 04 * 100 + 99;
        public const int V7_00_01 = 07 * 10000 + 00 * 100 + 01;
        public const int V7_00_99 = 07 * 10000 + 00 * 100 + 99;        
        /// <summary>
        /// These constants are listed out of numeric order. Compare them by value, not by where
        /// they appear.
        /// </summary>
        public const int V6_02_04 = 06 * 10000 + 02 * 100 + 04;
        public const int V6_02_09 = 06 * 10000 + 02 * 100 + 09;
        public const int V7_00_03 = 07 * 10000 + 00 * 100 + 03;
    }
    /// <summary>
    /// Class to handle different Errors that occur while data transfer
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// OK is 0, so default(ResponseStatus) and an uninitialised field read as OK.
        /// </summary>
        OK, NO_DATA, INVALID_RESPONSE, ERROR, TIMEOUT, USER_CANCELLED, NAK, CRC_ERROR,
        PORT_NOT_OPEN,UNKNOWN_COMMAND,READER_RETURNED_ERROR,
        FIELD_CURRENT_FAIL,
    }
    /// <summary>
    /// Class to handle different peripherals used by reader.
    /// </summary>
    public enum Peripherals
    {
        /// <summary>
        /// The values run 1, 2 and 3. 0 has no name.
        /// </summary>
        Green_LED=0x01,Amber_LED, Vibration_Motor
    }
    /// <summary>
    /// Class to handle Error Events occurred in Reader
    /// </summary>
    public enum ErrorEventCode : ushort
    {
        /// <summary>
        /// The codes have gaps (2 and 5 to 12). A raw ushort cast to this type is not checked, and
        /// an unnamed code prints as its number.
        /// </summary>
        LEDOK_FLAT_ZERO=0,
        SENSOR_CRC_ERRONEOUS=1,
        FIELD_CURRENT_BELOW_THRESHOLD=3,
        DIAGNOSTIC_BYTES_ERROR=4,
        AMBIENT_LIGHT_WARNING=13,
        STATE_FLAG_ERROR=14,
        SIGNAL_SATURATION=15,
        SIGOFF_FILTER_ACTIVATED = 16,
        SIGEQUAL_DETECTED = 17,
        LED_FLAG_REPEATED = 18,
        LED_DISCONNECT_FLAG = 19,
        ERROR_LOG_SENSOR_READING1 = 20,
        ERROR_LOG_SENSOR_READING2 = 21
    }
   /// <summary>
    /// Class to handle power-on self test failures of the Reader
   /// </summary>
    public enum PostFailureCode : ushort
    {
        /// <summary>
        /// The codes run 1 to 8 in order. Adding a name in the middle renumbers every code after
        /// it.
        /// </summary>
        BATTERY_TEST = 1,
        RAM_TEST,
        ROM_TEST,
        BLE_TEST,
        FLASH_TEST,
        EEPROM_TEST,
        A2D_TEST,
        ACCELEROMETER_TEST
    }
    /// <summary>
    /// Class to handle Miscellaneous Events occurred in Reader
    /// </summary>
    public enum MiscEventCode:ushort
    {   
        /// <summary>
        /// 14, 15, 83, 85 and 86 have no name. The values must match the event numbers in the
        /// trailing comments; MISC_LOG_SUSPICIOUS_FINGERSTICK_CALIBRATION_ALERT is 0x0050.
        /// </summary>
        LINKED_SENSORID_CHANGE_EVENT = 0, // Event #0x0000
        TIME_ZONE_CHANGE_EVENT = 1, // Event #0x0001
        SENSOR_EEPROM_CHANGE_EVENT = 2, // Event #0x0002
        SENSOR_INSERT_DATE_CHANGE = 3, // Event #0x0003
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_1 = 4, // Event #0x0004
        SENSOR_EEPROM_NO_OF_BLINKS = 5, // Event #0x0005
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_2 = 6, // Event #0x0006
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_3 = 7, // Event #0x0007
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_4 =8, // Event #0x0008
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_5 = 9, // Event #0x0009
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_6 = 10, // Event #0x000A
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_7 = 11, // Event #0x000B
        SENSOR_EEPROM_GAIN_CHANGE_MEAS_8 = 12, // Event #0x000C
        POST_FAILURE = 13, // Event #0x000D
        SENSOR_LOW_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT = 16, // Event #0x0010
        SENSOR_HIGH_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT = 17, // Event #0x0011
        SENSOR_LOW_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT = 18, // Event #0x0012
        SENSOR_HIGH_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT = 19, // Event #0x0013
        FALLING_RATE_ALERT_THRESHOLD_CHANGE_EVENT = 20, // Event #0x0014
        RISING_RATE_ALERT_THRESHOLD_CHANGE_EVENT = 21, // Event #0x0015
        FALLING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT = 22, // Event #0x0016
        RISING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT = 23, // Event #0x0017
        SENSOR_LOW_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT = 24, // Event #0x0018
        SENSOR_HIGH_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT = 25, // Event #0x0019
        INVALID_SENSOR = 26, // Event #0x001A Removal
        SENSOR_ERROR = 27, // Event #0x001B Removal
        HIGH_SENSOR_TEMP = 28, // Event #0x001C Removal
        HIGH_TX_TEMP = 29, // Event #0x001D Removal
        CRITICAL_FAULT = 30, // Event #0x001E Removal
        SENSOR_RETIRED = 31, // Event #0x001F Removal
        SENSOR_STABILITY_ALARM_ACTIVATED = 32, // Event #0x0020
        SENSOR_FIELD_CURRENT_LOG = 33, // Event #0x0021
        SENSOR_DIAGNOSTIC_BYTES_LOG = 34, // Event #0x0022
        SYSTEM_RESTART = 35, // Event #0x0023
        LOW_SENSOR_TEMP = 36, // Event #0x0024 Removal
        CALIBRATION_PHASE = 37, // Event #0x0025
        READY_FOR_CALIBRATION_REGISTER_CHANGE = 38, // Event #0x0026
        TIME_CHANGE = 39, // Event #0x0027
        TX_NAME_CHANGE = 40, // Event #0x0028
        BLE_KEY_CHANGE = 41, // Event #0x0029 Removal
        MODE_CHANGE = 42, // Event #0x002A
        MOST_RECENT_SENSOR_ID = 43, // Event #0x002B
        BLE_DISCONNECT_EVENT = 44, // Event #0x002C
        ALGO_PARAMETER_UPDATE = 45, // Event #0x002D
        BLE_ERROR = 46, // Event #0x002E Removal
        LOG_ERASED = 47, // Event #0x002F
        SENSOR_MSP_UPDATED = 48, // Event #0x0030
        LOG_BLE_CONFIG_ID = 49, // Event #0x0031 Removal
        USB_DRIVER_INITIALIZED = 50, // Event #0x0032
        BLE_DRIVER_INITIALIZED = 51, // Event #0x0033
        FW_UPGRADED = 52, // Event #0x0034 
        VIBRATION_OVER_CURRENT_DETECTED = 53, // Event# 0x0035
        LED_DISCONNECT_DETECTED = 54, // Event# 0x0036
        MEP_PERIODIC_LOGGING = 55, // Event# 0x0037
        MEP_ALARM = 56, // Event# 0x0038
        SENSOR_DAYS_0 = 57, // Event# 0x0039
        SENSOR_DAYS_1 = 58, // Event# 0x003A
        SENSOR_DAYS_2 = 59, // Event# 0x003B
        SENSOR_DAYS_3 = 60, // Event# 0x003C
        BLE_REBOOT = 61, // Event# 0x003D
        BUZZER_ACTIVE = 62, // Event# 0x003E
        BLE_RECONNECT = 63, // Event#0x003F
        SENSOR_DAYS_4 = 64, // Event#0x0040  
        MISC_LOG_RATE_ENABLE = 65, // Event#0x0041
        MISC_LOG_PREDICTIVE_ENABLE = 66, // Event#0x0042
        MISC_LOG_FALLING_RATE_ENABLE = 67, // Event#0x0043
        MISC_LOG_RISING_RATE_ENABLE = 68, // Event#0x0044
        MISC_LOG_FALLING_PREDICTIVE_ENABLE = 69, // Event#0x0045
        MISC_LOG_RISING_PREDICTIVE_ENABLE = 70, // Event#0x0046
        MISC_LOG_HIGH_GLUCOSE_ALARM_ENABLE = 71, // Event#0x0047
        MISC_LOG_MSP_SENSOR_RETIRED = 72, // Event#0x0048
        MISC_LOG_EOL_MOP = 73, // Event#0x0049
        MISC_LOG_EOL_DIFF_SEC = 74, // Event#0x004A
        MISC_LOG_EOL_30BY30 = 75, // Event#0x004B
        MISC_LOG_DELAM_DETECT = 76, // Event#0x004C
        MISC_LOG_SUSP_FS_REMOVAL = 77, // Event#0x004D
        MISC_LOG_SENSOR_FAILURE_ALGORITHM = 78, // Event#0x004E
        MISC_LOG_CALIBRATION_FAILED_ALERT = 79, // Event#0x004F
        MISC_LOG_SUSPICIOUS_FINGERSTICK_CALIBRATION_ALERT = 80,
        MISC_LOG_EVENT_MANAGER_DIED = 81, // Event#0x0051
        MISC_LOG_GLUCOSE_MANAGER_DIED = 82, // Event#0x0052
        MISC_INVALID_ALGORITHM_PARAMETERS = 84, // Event#0x0054
        MISC_LOG_FWUPGRADE_START_STATUS = 87, // Event#0x0057
        MISC_LOG_MISSING_REV_INFO = 88, //Event#0X0058 Removal
        MISC_LOG_TX_OPERATION_DATE = 89, //Event#0X0059
        MISC_LOG_TX_EXPIRED = 90, //Event#0X005A
        MISC_LOG_BATT_MON_CHARGEMODE_CHANGED_BATTERYWARN = 91, // Event#0X005B
        MISC_LOG_CALIBRATION_PER_DAY = 92, //Event0X005C
        MISC_LOG_EOL_TREND = 93, // Event#0X005D
        MISC_LOG_EOL_DROPOUTPHASE = 94 // Event#0X005E

    }
    /// <summary>
    /// Class to handle Log Header values
    /// </summary>
    public enum LogHeaderType
    {
        /// <summary>
        /// Names after VERSION count up from 1. EEPROMVALUES_O is 6, EEPROMVALUES is 7 and
        /// ATCCALVALUES is 8, so the order is part of the numbering.
        /// </summary>
        VERSION = 1, 
        SENSORID, IMPLANTDATE, READERINFO, READERSTATUS, EEPROMVALUES_O,
        EEPROMVALUES, ATCCALVALUES        
    }
    /// <summary>
    /// Class to handle Log types
    /// </summary>
    public enum LogType{
        /// <summary>
        /// The values run 1 (SENSORLONG) to 12 (GLUCOSEALGO) by position. 0 has no name.
        /// </summary>
        SENSORLONG=1,ALARM,BATTERY,BATTERYAVGVOLT,BLOODGLUCOSE,PATIENT,MATH,MISC,ERROR,SENSORSHORT,BOOTLOADER,GLUCOSEALGO
    }
    /// <summary>
    /// Patient Event type 
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// The values are distinct single bits, so they can be ORed together, for example
        /// INSULIN_EVENT | MEAL_EVENT = 0x3. The type has no [Flags] attribute, so such a
        /// combination prints as its number.
        /// </summary>
        INSULIN_EVENT = 0x1, MEAL_EVENT = 0x2, EXERCISE_EVENT = 0x4, HEALTH_EVENT = 0x8
    }
    /// <summary>
    /// Class to track progress
    /// </summary>
    public enum ProgressStatus
    {
        NOT_STARTED, ERROR, SUCCESS, IN_PROGRESS
    }
    /// <summary>
    /// Available Glucose Meters name
    /// </summary>
    public enum MeterIdentifierCode : ushort
    {
        /// <summary>
        /// The values 0x0001 to 0x0004 use only the low byte, while the named meters are multiples
        /// of 0x100 and use only the high byte. A code not listed here prints as its number.
        /// </summary>
        UNKNOWN_OTHER = 0x0000, YSI = 0x0001, HEMOCUE = 0x0002, HEXOKINASE = 0x0003, GLUCOSCOUT = 0x0004, ROCHE_ACCU_CHEK_AVIVA = 0x100,
        J_J = 0x200, BAYER = 0x300, ABBOTT = 0x400, IBGSTAR = 0x500
    }
    /// <summary>
    /// Names of months
    /// </summary>
    public enum Month
    {
        /// <summary>
        /// The months count from 1, matching DateTime.Month, so a month number casts directly.
        /// </summary>
        January=1,February,March,April,May,June,July,August,September,October,November,December
    }
    public enum VendorModeEvents
    {
        ReadEeprom,LedTest,FormatSensor
    }
    public enum PortStatus : byte
    {
        /// <summary>
        /// PORT_OPEN_OK is 0 and is also the default value.
        /// </summary>
        PORT_OPEN_OK,PORT_OPEN_FAILED,PORT_NOT_READER
    }
    public enum RegisterFlag : byte
    {
        GlucoseAlertFlag,GlucoseAlarmFlag,RateAlertFlag,PredictiveAlertFlag
    }
    /// <summary>
    /// <para> ResisterTextBox - Allows multi line editing</para>
    /// <para> RegisterDate - Third Party Control(Telek Date Control)</para>
    /// <para> RegisterTime - Third Party Control(Telek Time Control)</para>
    /// </summary>
    public enum RegisterControlType
    {
        RegisterTextBox,RegisterDate,RegisterTime,
        RegisterAscii,RegisterComboBox,RegisterNumericUpDown,
        RegisterDateTime
    }
    public enum SelectiveResets
    {
        Reset_BLE,Reset_USB,Reset_Calibration
    }
    /// <summary>
    /// Sensor Information stored in EEPROM over several bytes.
    /// The below informations provides what bits have the meaning of that particular class
    /// </summary>
    public enum EEPROMParameterType
    {
        type_hex, type_integer, type_days, type_mtype, type_date,
        type_time, type_gain, type_led_current, type_sensortype,
        type_photo_diode, type_adc_clock,type_minutes,
        type_blinks,type_crc, type_insertion_date,type_no_of_meas
    }
    public enum EEPROMFileType
    {
        /// <summary>
        /// CSV is 1 and EEP is 2. 0 has no name, so default(EEPROMFileType) matches neither.
        /// </summary>
        CSV=1,
        EEP
    }
    /// <summary>
    /// NO_RECORD - > return codes for delete record operations
    /// </summary>
    public enum NoRecord : uint
    {
        /// <summary>
        /// Each value is all ones for a field that is one to four bytes wide. FOUR_BYTES_MAX needs
        /// the uint base type.
        /// </summary>
        ONE_BYTE_MAX = 0xFF,TWO_BYTES_MAX =0xFFFF,THREE_BYTES_MAX=0xFFFFFF,FOUR_BYTES_MAX=0xFFFFFFFF
    }   
    /// <summary>
    /// States of the receiver while a message from the reader is assembled
    /// </summary>
    public enum TransportState
    {
        /// <summary>
        /// The states are listed in the order the parts of a message arrive: sync, then length,
        /// then body, then CRC.
        /// </summary>
        WaitingForSync, WaitingForMessageLength, WaitingForMessage, WaitingForCrc
    }
}
