namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Record type codes of the error and bootloader logs, as switch labels for the 16-bit type
    /// field. The error codes are the ErrorEventCode values.
    /// </summary>
    public static class ErrorEventSpec
    {
        public const ushort NoLEDSensorFieldCurrentTimeStamp = (ushort)ErrorEventCode.LEDOK_FLAT_ZERO;
        public const ushort SensorSampleCRCErrorTimeStamp = (ushort)ErrorEventCode.SENSOR_CRC_ERRONEOUS;
        public const ushort SensorFieldCurrentBelowThresholdTimeStamp = (ushort)ErrorEventCode.FIELD_CURRENT_BELOW_THRESHOLD;
        public const ushort SensorDiagnosticBytesErrorTimeStamp = (ushort)ErrorEventCode.DIAGNOSTIC_BYTES_ERROR;
        public const ushort AmbientLightWarningTimeStamp = (ushort)ErrorEventCode.AMBIENT_LIGHT_WARNING;
        public const ushort StateFlagErrorTimeStamp = (ushort)ErrorEventCode.STATE_FLAG_ERROR;
        public const ushort SignalSaturationTimeStamp = (ushort)ErrorEventCode.SIGNAL_SATURATION;
        public const ushort SigOffFilterActivatedTimeStamp = (ushort)ErrorEventCode.SIGOFF_FILTER_ACTIVATED;
        public const ushort SigEqualDetectedTimeStamp = (ushort)ErrorEventCode.SIGEQUAL_DETECTED;
        public const ushort RepeatLED = (ushort)ErrorEventCode.LED_FLAG_REPEATED;
        public const ushort LEDDisconnectTimeStamp = (ushort)ErrorEventCode.LED_DISCONNECT_FLAG;
        public const ushort LEDOKFlag1BitTimeStamp = (ushort)ErrorEventCode.ERROR_LOG_SENSOR_READING1;
        public const ushort LEDOKFlag0BitTimeStamp = (ushort)ErrorEventCode.ERROR_LOG_SENSOR_READING2;

        /// <summary>
        /// The sources give no bootloader-log codes under these names; they take the BootloaderCode
        /// values 0xF0-0xF3 (success, error, CRC, HMAC), which no error or misc event code uses.
        /// </summary>
        public const ushort FwUpdateSuccessTimeStamp = (ushort)BootloaderCode.FW_UPDATE_SUCCESS;
        public const ushort FwUpdateFailedERRORTimeStamp = (ushort)BootloaderCode.FW_UPDATE_ERROR;
        public const ushort FwUpdateFailedCRCTimeStamp = (ushort)BootloaderCode.FW_UPDATE_FAIL_CRC;
        public const ushort FwUpdateAuthTimeStamp = (ushort)BootloaderCode.FW_UPDATE_FAIL_HMAC;
    }
}
