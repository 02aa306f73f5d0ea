/*
 * Alarm codes numbered from 0 upward; value 10 has no member, so the list jumps from 9 to 11 and a
 * cast of 10 yields an unnamed value.
 */
namespace Renvozo.Turin.Model.Enumerations
{
    public enum SyncAlarms
    {
        CriticalFaultAlarm = 0,
        SensorRetiredAlarm = 1,
        EmptyBatteryAlarm = 2,
        SensorTemperatureAlarm = 3,
        SensorLowTemperatureAlarm = 4,
        ReaderTemperatureAlarm = 5,
        SensorAwolAlarm = 6,
        SensorErrorAlarm = 7,
        InvalidSensorAlarm = 8,
        HighAmbientLightAlarm = 9,
        CalibrationRequiredAlarm = 11,
        SeriouslyLowAlarm = 12,
        SeriouslyHighAlarm = 13,
        LowGlucoseAlarm = 14,
        HighGlucoseAlarm = 15,
        LowGlucoseAlert = 16,
        HighGlucoseAlert = 17,
        PredictiveLowAlarm = 18,
        PredictiveHighAlarm = 19,
        RateFallingAlarm = 20,
        RateRisingAlarm = 21,
        CalibrationGracePeriodAlarm = 22,
        CalibrationExpiredAlarm = 23,
        /// <summary>
        /// The seven retiring-soon members take consecutive values 24 to 30, one per step.
        /// </summary>
        SensorRetiringSoon1Alarm = 24,
        SensorRetiringSoon2Alarm = 25,
        SensorRetiringSoon3Alarm = 26,
        SensorRetiringSoon4Alarm = 27,
        SensorRetiringSoon5Alarm = 28,
        SensorRetiringSoon6Alarm = 29,
        SensorRetiringSoon7Alarm = 30,
        VeryLowBatteryAlarm = 31,
        LowBatteryAlarm = 32,
        InvalidClockAlarm = 33,
        SensorStablity = 34,
        TransmitterDisconnected = 35,
        VibrationCurrentAlarm = 36,
        SensorAgedOutAlarm = 37,
        SensorOnHoldAlarm = 38,
        MEPAlarm = 39,
        /// <summary>
        /// NoAlarmActive is 40 rather than 0; 0 is CriticalFaultAlarm, so a default-initialised
        /// SyncAlarms value reads as a critical fault.
        /// </summary>
        NoAlarmActive = 40
    }
}
