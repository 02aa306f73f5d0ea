using System.Collections;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Connection
{
    /// <summary>
    /// First and last flash address (inclusive) of one log.
    /// </summary>
    public class MemoryAddressSpan
    {
        public uint StartAddress;
        public uint EndAddress;

        public MemoryAddressSpan(uint startAddress, uint endAddress)
        {
            StartAddress = startAddress;
            EndAddress = endAddress;
        }
    }

    /// <summary>
    /// Flash ranges of the logs, keyed by the commands that read them.
    /// </summary>
    public static class MemoryAddressMap
    {
        public static Hashtable memoryAddressMapping = new Hashtable();

        static MemoryAddressMap()
        {
            InitializeMemoryAddressMapping(0);
        }

        /// <summary>
        /// Fills memoryAddressMapping for the given firmware (e.g. 60401). Firmware 6.04.01 and
        /// later, the first with the glucose algorithm log, use the second ("_1") layout; it has no
        /// sensor glucose range of its own, so that log takes GlucoseEssentialLogAddress_1, the one
        /// range of that layout no other log uses.
        /// </summary>
        public static void InitializeMemoryAddressMapping(int fwFullVersion)
        {
            memoryAddressMapping.Clear();
            Add(new MemoryAddressSpan((uint)DateLogAddress.Start, (uint)DateLogAddress.End), CommandID.CMD_DOWNLOAD_CSR_DATE_LOG_BUFFER);
            Add(new MemoryAddressSpan((uint)BootLoaderLogAddress.Start, (uint)BootLoaderLogAddress.End), CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG);

            if (fwFullVersion >= FW_Version.V6_04_01)
            {
                Add(new MemoryAddressSpan((uint)MathLogAddress_1.Start, (uint)MathLogAddress_1.End), CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG, CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)AlertLogAddress_1.Start, (uint)AlertLogAddress_1.End), CommandID.CMD_DOWNLOAD_ALERT_LOG, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)ErrorLogAddress_1.Start, (uint)ErrorLogAddress_1.End), CommandID.CMD_DOWNLOAD_ERROR_LOG, CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)BloodGlucoseLogAddress_1.Start, (uint)BloodGlucoseLogAddress_1.End), CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME, CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME);
                Add(new MemoryAddressSpan((uint)PatientEventLogAddress_1.Start, (uint)PatientEventLogAddress_1.End), CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG, CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)BatteryLogAddress_1.Start, (uint)BatteryLogAddress_1.End), CommandID.CMD_DOWNLOAD_BATTERY_LOG, CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)MiscEventLogAddress_1.Start, (uint)MiscEventLogAddress_1.End), CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG, CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)GlucoseEssentialLogAddress_1.Start, (uint)GlucoseEssentialLogAddress_1.End), CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT);
                Add(new MemoryAddressSpan((uint)GlucoseAlgoLogAddress_1.Start, (uint)GlucoseAlgoLogAddress_1.End), CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG);
            }
            else
            {
                Add(new MemoryAddressSpan((uint)MathLogAddress.Start, (uint)MathLogAddress.End), CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG, CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)AlertLogAddress.Start, (uint)AlertLogAddress.End), CommandID.CMD_DOWNLOAD_ALERT_LOG, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)ErrorLogAddress.Start, (uint)ErrorLogAddress.End), CommandID.CMD_DOWNLOAD_ERROR_LOG, CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)BloodGlucoseLogAddress.Start, (uint)BloodGlucoseLogAddress.End), CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG, CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME, CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME);
                Add(new MemoryAddressSpan((uint)PatientEventLogAddress.Start, (uint)PatientEventLogAddress.End), CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG, CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)BatteryLogAddress.Start, (uint)BatteryLogAddress.End), CommandID.CMD_DOWNLOAD_BATTERY_LOG, CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)MiscEventLogAddress.Start, (uint)MiscEventLogAddress.End), CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG, CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE);
                Add(new MemoryAddressSpan((uint)SensorGlucoseLogAddress.Start, (uint)SensorGlucoseLogAddress.End), CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT, CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT);
            }
        }

        /// <summary>
        /// Flash range of a log type, or null when the current layout has none.
        /// </summary>
        public static MemoryAddressSpan GetMemoryMap(LogType logType)
        {
            switch (logType)
            {
                case LogType.SENSORLONG:
                case LogType.SENSORSHORT:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG];
                case LogType.ALARM:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_ALERT_LOG];
                case LogType.BATTERY:
                case LogType.BATTERYAVGVOLT:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_BATTERY_LOG];
                case LogType.BLOODGLUCOSE:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG];
                case LogType.PATIENT:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG];
                case LogType.MATH:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG];
                case LogType.MISC:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG];
                case LogType.ERROR:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_ERROR_LOG];
                case LogType.BOOTLOADER:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG];
                case LogType.GLUCOSEALGO:
                    return (MemoryAddressSpan)memoryAddressMapping[CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG];
                default:
                    return null;
            }
        }

        private static void Add(MemoryAddressSpan span, params CommandID[] commandIDs)
        {
            foreach (CommandID commandID in commandIDs)
            {
                memoryAddressMapping[commandID] = span;
            }
        }
    }
}
