/*
 * Lists alarm and alert conditions numbered 1 to 11 with no gaps, each tagged with a
 * LocalizationKey that names the resource string for its display text.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum AlarmCondition
    {
        /// <summary>
        /// Values start at 1, so a default-initialised AlarmCondition (0) matches no member and
        /// needs handling before lookup.
        /// </summary>
        [LocalizationKey("Enum_AlarmCondition_Low_Glucose_Alarm")]
        AlarmGlucoseLow = 1,
        [LocalizationKey("Enum_AlarmCondition_High_Glucose_Alarm")]
        AlarmGlucoseHigh = 2,
        /// <summary>
        /// Alarm members (1, 2) and alert members (3 onward) differ only by value and key here; the
        /// enum itself carries no severity.
        /// </summary>
        [LocalizationKey("Enum_AlarmCondition_Low_Glucose_Alert")]
        AlertGlucoseLow = 3,
        [LocalizationKey("Enum_AlarmCondition_High_Glucose_Alert")]
        AlertGlucoseHigh = 4,
        [LocalizationKey("Enum_AlarmCondition_GlucosePredictiveFalling")]
        AlertGlucosePredictiveFalling = 5,
        [LocalizationKey("Enum_AlarmCondition_GlucosePredictiveRising")]
        AlertGlucosePredictiveRising = 6,
        [LocalizationKey("Enum_AlarmCondition_GlucoseRateFalling")]
        AlertGlucoseRateFalling = 7,
        [LocalizationKey("Enum_AlarmCondition_GlucoseRateRising")]
        AlertGlucoseRateRising = 8,
        [LocalizationKey("Enum_AlarmCondition_GlucoseOutOfRangeLow")]
        AlertGlucoseOutOfRangeLow = 9,
        [LocalizationKey("Enum_AlarmCondition_GlucoseOutOfRangeHigh")]
        AlertGlucoseOutOfRangeHigh = 10,
        [LocalizationKey("Enum_AlarmCondition_GlucoseSensorOutOfTemperatureRange")]
        AlertGlucoseSensorOutOfTemperatureRange = 11
    }
}
