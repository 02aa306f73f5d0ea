/*
 * Builds a shared table that maps flag-collection names to lists pairing raw register values with
 * display labels, and creates register control objects by class name through reflection. The
 * static constructor reads the firmware version once and passes it to the pass-thru and
 * patient-setting initializers, which add some entries only at or above 60401. Each initializer
 * first registers a list under its name in registerFlagMapping and then fills it, so the table
 * points at the same list objects this class holds. Hashtable.Add rejects a repeated key, so
 * calling a public initializer a second time throws before any list is touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

using CommunicationCommonLibrary.Util;
using Microsoft.Win32;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Holds only static state. The static constructor fills every flag list before any static
    /// member is first used, so code reading registerFlagMapping always sees complete lists.
    /// </summary>
    public class RegisterControlFactory
    {
        private static Hashtable controlClass = new Hashtable();

        private static Hashtable controlMapping = new Hashtable();

        // These are more along lines of generic register flags properties
        // which have their values customized
        public static Hashtable registerFlagMapping = new Hashtable();

        //EnableDisable flag mapping
        static List<KeyValuePair<ushort, string>> EnableDisableCollection = new List<KeyValuePair<ushort, string>>();
        /// <summary>
        /// Single-byte enable flag whose enabled value is 0xFF, where
        /// EnableDisableCollection1ByteEx1 and EnableDisableCollection1Byte use 0x55. Only the
        /// exact bytes 0x00 and 0xFF have labels, so a value such as 0x55 has no entry here.
        /// </summary>
        static List<KeyValuePair<BitSetting, string>> EnableDisableCollection1ByteEx = new List<KeyValuePair<BitSetting, string>>();

        //EnableDisable flag mapping for ONTIME (REG_ROW_INDEX_1_BYTE_EX_1_VALUE)
        static List<KeyValuePair<BitSetting, string>> EnableDisableCollection1ByteEx1 = new List<KeyValuePair<BitSetting, string>>();

        // The following flag collections are applicable to Pass Thru registers
        // GlucoseLevelAlarm flag mapping
        static List<KeyValuePair<BitSetting, string>> GlucoseLevelAlarmFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // GlucoseLevelAlert flag mapping
        static List<KeyValuePair<BitSetting, string>> GlucoseLevelAlertFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // RateAlert flag mapping
        static List<KeyValuePair<BitSetting, string>> RateAlertFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // PredictiveAlert flag mapping
        static List<KeyValuePair<BitSetting, string>> PredictiveAlertFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // SensorHardwareStatus flag mapping
        static List<KeyValuePair<BitSetting, string>> SensorHardwareStatusFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // SensorReadAlert flag mapping
        static List<KeyValuePair<BitSetting, string>> SensorReadAlertFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // SensorReplacementStatus flag mapping
        static List<KeyValuePair<BitSetting, string>> SensorReplacementStatusFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // SensorCalibrationStatus flag mapping
        static List<KeyValuePair<BitSetting, string>> SensorCalibrationStatusFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // Transmitter Status flag mapping
        static List<KeyValuePair<BitSetting, string>> TransmitterStatusCollection = new List<KeyValuePair<BitSetting, string>>();

        // Transmitter Battery Alert flag mapping
        static List<KeyValuePair<BitSetting, string>> TransmitterBatteryAlertFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // Tx EOL alert flag mapping
        static List<KeyValuePair<BitSetting, string>> TxEOLAlarmFlagsCollection = new List<KeyValuePair<BitSetting, string>>();

        // ReadyForCalibration flag mapping
        static List<KeyValuePair<BitSetting, string>> ReadyForCalibrationCollection = new List<KeyValuePair<BitSetting, string>>();

        // Critical Fault Details
        static List<KeyValuePair<BitSetting, string>> CriticalFaultDetailsCollection = new List<KeyValuePair<BitSetting, string>>();

        // The following flag collections are applicable to Patient Setting registers
        static List<KeyValuePair<BitSetting, string>> EnableDisableCollection1Byte = new List<KeyValuePair<BitSetting, string>>();
        /// <summary>
        /// Only 0x00 and 0x55 are listed, so a units byte of 0x01 has no label.
        /// </summary>
        static List<KeyValuePair<BitSetting, string>> GlucoseDisplayUnitsCollection = new List<KeyValuePair<BitSetting, string>>();
        /// <summary>
        /// Keyed by text rather than BitSetting. Each key is an hours:minutes:seconds string and
        /// its label drops the seconds, so "05:30:00" shows as "05:30". No key carries a sign; the
        /// direction of the offset is held separately in TimeZoneOffsetSignCollection.
        /// </summary>
        static List<KeyValuePair<string, string>> TimeZoneOffsetCollection = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// The sign is a whole byte: 0x00 is positive and 0xFF is negative. Any other byte has no
        /// label.
        /// </summary>
        static List<KeyValuePair<BitSetting, string>> TimeZoneOffsetSignCollection = new List<KeyValuePair<BitSetting, string>>();
        /// <summary>
        /// Holds sequential phase codes rather than bits, so each value names exactly one phase.
        /// </summary>
        static List<KeyValuePair<BitSetting, string>> CurrentCalibrationPhaseCollection = new List<KeyValuePair<BitSetting, string>>();
        /// <summary>
        /// Holds bit flags. The highest listed bit is present only on firmware at or above 60401.
        /// </summary>
        static List<KeyValuePair<BitSetting, string>> SensorRetiredStatusCollection = new List<KeyValuePair<BitSetting, string>>();

        /// <summary>
        /// GetRegisterControl searches only this assembly, the one that declares IRegisterControl,
        /// so every control class it creates must be compiled into it.
        /// </summary>
        static Assembly registersAssembly = typeof(IRegisterControl).Assembly;

        /// <summary>
        /// The CLR runs this once, before the first use of the class. If any initializer throws,
        /// for example on a duplicate key, the type fails to initialize, and every later access
        /// raises TypeInitializationException.
        /// </summary>
        static RegisterControlFactory()
        {
            // The version is read once here and shared by both version-aware initializers. If it
            // comes back as 0, each of them treats it as "not given" and reads it again. The
            // production-mode initializer has no version-dependent entries.
            int fwVersionMain = Helper.GetFullFirmwareVersion("");

            //Initialize Hashtable
            InitializeProdModeRegistersHashtable();
            // The three initializers add disjoint sets of keys, so their order does not change the
            // final table.
            InitializePassThruRegistersHashtable(fwVersionMain);
            InitializePatientSettingRegistersHashtable(fwVersionMain);
        }

        /// <summary>
        /// Turns a short class name into a full name inside the registers namespace and constructs
        /// that class with arg as its single constructor argument. For example, "SomeControl"
        /// becomes "CommunicationCommonLibrary.Registers.SomeControl". The lookup is
        /// case-sensitive, and it does not touch the flag tables.
        /// </summary>
        public static IRegisterControl GetRegisterControl(string registerControlName, object arg)
        {
            string registerControlClassname = "CommunicationCommonLibrary.Registers." + registerControlName;
            Debug.WriteLine("--RegisterControls.cs GetRegisterControl: registerControlClassname->" + registerControlClassname);
            // GetType returns null when the assembly has no class of that full name.
            // CreateInstance then throws ArgumentNullException, so an unknown name surfaces as an
            // exception rather than as a null result.
            Type type = registersAssembly.GetType(registerControlClassname);
            // CreateInstance needs a public constructor that accepts arg and throws
            // MissingMethodException when none matches. The as-cast yields null instead of
            // throwing when the created type does not implement IRegisterControl.
            IRegisterControl registerControl = Activator.CreateInstance(type, arg) as IRegisterControl;
            return registerControl;
        }


        #region Registers Hashtables

        /// <summary>
        /// Production-mode entries are fixed, so this method takes no firmware version. Each list
        /// is registered before it is filled. The table stores the list reference, so entries added
        /// afterwards are visible through registerFlagMapping.
        /// </summary>
        public static void InitializeProdModeRegistersHashtable()
        {
            #region Production mode flags
            // EnableDisable flag mapping
            registerFlagMapping.Add("EnableDisableCollection", EnableDisableCollection);
            // This list uses two-byte ushort keys. Only the exact values 0x0000 and 0x5555 have
            // labels, so a partly set word such as 0x5500 matches neither.
            EnableDisableCollection.Add(new KeyValuePair<ushort, string>(0x0000, "False"));
            // 0x5555 repeats the byte 0x55 in both halves of the word, the same byte used as the
            // "true" or "enabled" value in the one-byte lists.
            EnableDisableCollection.Add(new KeyValuePair<ushort, string>(0x5555, "True"));
            #endregion

            #region PROD_PIEZO_ENERGY

            #region PROD_PIEZO_ENERGY
            registerFlagMapping.Add("EnableDisableCollection1ByteEx1", EnableDisableCollection1ByteEx1);
                 // The literal 0 converts implicitly to any enum type such as BitSetting, so the
                 // zero keys need no cast. Every other constant needs an explicit cast.
                 EnableDisableCollection1ByteEx1.Add(new KeyValuePair<BitSetting, string>(0x00, "Disabled"));
                 // Enabled is 0x55 here but 0xFF in EnableDisableCollection1ByteEx. Callers must
                 // pick the list that matches the register's encoding.
                 EnableDisableCollection1ByteEx1.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x55, "Enabled"));
            #endregion

            // This list is registered under its own name, separate from
            // EnableDisableCollection1ByteEx1, so each key resolves to a list with a different
            // enabled byte.
            registerFlagMapping.Add("EnableDisableCollection1ByteEx", EnableDisableCollection1ByteEx);
                 EnableDisableCollection1ByteEx.Add(new KeyValuePair<BitSetting, string>(0x00, "Disabled"));
                 EnableDisableCollection1ByteEx.Add(new KeyValuePair<BitSetting, string>((BitSetting)0xFF, "Enabled"));
            #endregion
        }

        /// <summary>
        /// A firmware version of 0 means "not given", and the method then reads the version itself.
        /// The static constructor passes the value it already read, so the read is not repeated
        /// unless that value was 0.
        /// </summary>
        public static void InitializePassThruRegistersHashtable(int fwVersion=0)
        {
            //Get fwVersion
            if (fwVersion == 0)
                fwVersion = Helper.GetFullFirmwareVersion("");

            #region PassThru Mode flags
            // GlucoseLevelAlarm flag mapping
            registerFlagMapping.Add("GlucoseLevelAlarmFlagsCollection", GlucoseLevelAlarmFlagsCollection);
                 // From here on, most lists use 0x00 for "None" and give each other key a single
                 // distinct bit. A byte such as 0x03 therefore carries both the 0x01 and 0x02
                 // flags, and no single entry matches it as a whole.
                 GlucoseLevelAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 GlucoseLevelAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Low Glucose Alarm"));
                 GlucoseLevelAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "High Glucose Alarm"));
            

            // GlucoseLevelAlert flag mapping
            registerFlagMapping.Add("GlucoseLevelAlertFlagsCollection", GlucoseLevelAlertFlagsCollection);
                 GlucoseLevelAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 GlucoseLevelAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Low Glucose Alert"));
                 GlucoseLevelAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "High Glucose Alert"));

            // RateAlert flag mapping
            registerFlagMapping.Add("RateAlertFlagsCollection", RateAlertFlagsCollection);
                 RateAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 RateAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Falling Rate Alert"));
                 RateAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Rising Rate Alert"));
            

            // PredictiveAlert flag mapping
            registerFlagMapping.Add("PredictiveAlertFlagsCollection", PredictiveAlertFlagsCollection);
                 // The predictive flags use bits 0x01 and 0x04. Bit 0x02 has no label in this
                 // list.
                 PredictiveAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 PredictiveAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Predictive Low Glucose"));
                 PredictiveAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Predictive High Glucose"));
            

            // SensorHardwareStatus flag mapping
            registerFlagMapping.Add("SensorHardwareStatusFlagsCollection", SensorHardwareStatusFlagsCollection);
                 // Three hardware-status bits are labelled, 0x01 through 0x04. Higher bits have no
                 // label.
                 SensorHardwareStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 SensorHardwareStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Sensor Hardware Error (CRC)"));
                 SensorHardwareStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "No Sensor Detected"));
                 SensorHardwareStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Sensor Instability Alarm"));

            // SensorReadAlert flag mapping
            registerFlagMapping.Add("SensorReadAlertFlagsCollection", SensorReadAlertFlagsCollection);
                 // All eight bits of the byte are labelled, from 0x01 up to 0x80, besides the zero
                 // "None" entry.
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Out of Range High Glucose"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Out of Range Low Glucose"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Ambient Light Error"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "MEP Threshold Crossed"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x10, "Sensor Temp Too High"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x20, "Sensor Temp Too Low"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x40, "Transmitter Temp Too High"));
                 SensorReadAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x80, "Communication Failure"));

            // SensorReplacementStatus flag mapping
            registerFlagMapping.Add("SensorReplacementStatusFlagsCollection", SensorReplacementStatusFlagsCollection);
                 // All eight bits are labelled here too, so any non-zero byte decomposes fully
                 // into listed flags.
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Replacement Alarm"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Replacement Alert 1"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Replacement Alert 2"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "Replacement Alert 3"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x10, "Replacement Alert 4"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x20, "Replacement Alert 5"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x40, "Replacement Alert 6"));
                 SensorReplacementStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x80, "Replacement Prematurely 7"));

            // SensorCalibrationStatus flag mapping
            registerFlagMapping.Add("SensorCalibrationStatusFlagsCollection", SensorCalibrationStatusFlagsCollection);
                 // The base calibration flags use bits 0x01, 0x02 and 0x04. Bit 0x08 is never
                 // labelled, even on newer firmware.
                 SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Calibration Grace Alarm"));
                 SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Calibration Expiration Alarm"));
                 SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Calibration Notification"));
            // For firmware at or above 60401, bits 0x10, 0x20 and 0x40 are added. For example, at
            // version 60400 this list ends with four entries, and at 60401 it has seven.
            if (fwVersion >= 60401)
            {
                SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x10, "Calibration Failed"));
                SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x20, "Suspicious Calibration"));
                SensorCalibrationStatusFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x40, "Calibrate Now alert"));
            }
                 
            

            // TxStatus flag mapping
            registerFlagMapping.Add("TransmitterStatusCollection", TransmitterStatusCollection);
                 // The transmitter-status bits skip 0x02, so that bit has no label.
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Critial Fault Alarm"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "New Sensor Detected"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "Power Failure"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x10, "BLE Disconnected"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x20, "Vibrator Over-Current"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x40, "Sensor Aged-Out"));
                 TransmitterStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x80, "Sensor On Hold"));

            // TransmitterBatteryAlert flag mapping
            registerFlagMapping.Add("TransmitterBatteryAlertFlagsCollection", TransmitterBatteryAlertFlagsCollection);
                 // Four battery bits are labelled, 0x01 through 0x08.
                 TransmitterBatteryAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 TransmitterBatteryAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Battery Empty Alarm"));
                 TransmitterBatteryAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Battery Very Low Alert"));
                 TransmitterBatteryAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Battery Low Alert"));
                 TransmitterBatteryAlertFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "Battery Monitor Alert"));
            
            // TxEOLAlarm flag mapping
            registerFlagMapping.Add("TxEOLAlarmFlagsCollection", TxEOLAlarmFlagsCollection);
                 // Only two end-of-life bits are labelled, 0x01 and 0x02.
                 TxEOLAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 TxEOLAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Tx Replacement Alarm (395 days)"));
                 TxEOLAlarmFlagsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Tx Expiry Warning Alarm (365 days)"));

            //ReadyForCalibration flag mapping
            registerFlagMapping.Add("ReadyForCalibrationCollection", ReadyForCalibrationCollection);
                 // These keys are whole-byte reason codes, not bits. For example, 0x03 is its own
                 // reason, not a mix of 0x01 and 0x02. Here 0x00 means ready, and 0xFF is the
                 // catch-all for an unknown reason; values from 0x0A to 0xFE have no label.
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "Ready for Calibration"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Not enough sensor data points to accept calibration"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Glucose rate of change is too high to accept calibration"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x03, "Too soon for calibration"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Six hour dropout phase is in progress"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x05, "Sensor EOL (Sensor Replacement required)"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x06, "Not linked to a Sensor (Unable to accept a calibration)"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x07, "Auto Link Mode Enabled"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "Waiting for post-calibration sensor measurements"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x09, "LED disconnect detected"));
                 ReadyForCalibrationCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0xFF, "Not ready to Calibrate (reason unknown)"));

            // Critical Fault Details flag mapping
            registerFlagMapping.Add("CriticalFaultDetailsCollection", CriticalFaultDetailsCollection);
            // The list is built from every declared CriticalFaultCode value rather than a
            // hand-written table, so it grows when the enum gains members. Entries follow the
            // order that Enum.GetValues returns.
            foreach (CriticalFaultCode criticalFaultCode in Enum.GetValues(typeof(CriticalFaultCode)))
            {
                // The text lookup takes the code as a short, so the enum value is converted to
                // short first.
                short cFCode = (short)criticalFaultCode;
                // The label comes from CriticalFaultRetriever for each code, so this list holds no
                // fault text of its own.
                string cFString = CriticalFaultRetriever.getCriticalFaultString(cFCode);
                // The byte cast keeps only the low 8 bits in the default unchecked context. For
                // example, a code of 0x0105 would be stored under 0x05. A List accepts repeated
                // keys, so codes sharing a low byte each keep their own entry.
                CriticalFaultDetailsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)(byte)cFCode, cFString));
            }
            #endregion
        }

        /// <summary>
        /// Takes the same default-0 firmware rule as the pass-thru initializer. Only
        /// SensorRetiredStatusCollection depends on the version here.
        /// </summary>
        public static void InitializePatientSettingRegistersHashtable(int fwVersion=0)
        {
            //Get fwVersion
            if (fwVersion == 0)
                fwVersion = Helper.GetFullFirmwareVersion("");

            // The following flag collections are applicable to Patient Setting registers
            #region Patient Setting flags
            // EnableDisable flag mapping
            registerFlagMapping.Add("EnableDisableCollection1Byte", EnableDisableCollection1Byte);
                 // False is 0x00 and True is 0x55, the same bytes as the disabled and enabled
                 // values in EnableDisableCollection1ByteEx1.
                 EnableDisableCollection1Byte.Add(new KeyValuePair<BitSetting, string>(0x00, "False"));
                 EnableDisableCollection1Byte.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x55, "True"));

            // GlucoseDisplayUnits flag mapping
            registerFlagMapping.Add("GlucoseDisplayUnitsCollection", GlucoseDisplayUnitsCollection);
                 GlucoseDisplayUnitsCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "mg/dL"));
                 GlucoseDisplayUnitsCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x55, "tenths of mmol/L"));
            

            // TimeZoneOffset flag mapping
            registerFlagMapping.Add("TimeZoneOffsetCollection", TimeZoneOffsetCollection);
                 // Seven offsets are listed in insertion order, not sorted, so "00:00:00" comes
                 // fifth. An offset not in this list, such as "03:00:00", has no label.
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("04:00:00", "04:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("05:00:00", "05:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("06:00:00", "06:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("08:00:00", "08:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("00:00:00", "00:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("01:00:00", "01:00"));
                 TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("05:30:00", "05:30"));
            

            // TimeZoneOffsetSigns flag mapping
            registerFlagMapping.Add("TimeZoneOffsetSignCollection", TimeZoneOffsetSignCollection);
                 // A sign byte of 0x00 marks a positive offset and 0xFF a negative one. Combined
                 // with an offset key such as "05:00:00", 0xFF describes a negative five-hour
                 // offset.
                 TimeZoneOffsetSignCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "Positive"));
                 TimeZoneOffsetSignCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0xFF, "Negative"));
            #endregion

            #region Pass Thru Mode Patient Setting flags
            // (Pass Thru Mode) CurrentPhase flag mapping
            registerFlagMapping.Add("CurrentCalibrationPhaseCollection", CurrentCalibrationPhaseCollection);
                 // Codes 0x00 through 0x06 each name one phase, with 0x00 as the unknown phase.
                 // Any higher byte has no label.
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "Unknown Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "Warm Up Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "Initialization Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x03, "Daily Calibration Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Suspicious Fingerstick Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x05, "Dropout Phase"));
                 CurrentCalibrationPhaseCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x06, "Debug/Test Phase"));
            

            // (Pass Thru Mode) SensorRetiredStatus flag mapping
            registerFlagMapping.Add("SensorRetiredStatusCollection", SensorRetiredStatusCollection);
                 // The retirement reasons start as single bits from 0x01 up to 0x10, with 0x00
                 // meaning none.
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>(0x00, "None"));
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x01, "MSP failure"));
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x02, "LED Disconnect"));
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x04, "Sensor bad (MOP)"));
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x08, "Sensor bad (Diff Time Sec)"));
                 SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x10, "Sensor bad (Metric30by30)"));
                // Bit 0x20 is labelled only when the firmware version is 60401 or higher. On older
                // firmware that bit has no entry.
                if (fwVersion >= 60401)
                    SensorRetiredStatusCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)0x20, "Trend Permanent blinding"));

            #endregion
        }

        #endregion

    }
}
