using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    /// <summary>
    /// Values are stored in the EventTypeID column, so renumbering would misread existing rows.
    /// Glucose, control, insulin and meal events hold their measured amount in Value.
    /// </summary>
    public enum EventType
    {
        [LocalizationKey("Enum_EventType_GlucoseCGM")]
        GlucoseCGM = 1,      //Actual Glucose For inputs
        [LocalizationKey("Enum_EventType_GlucoseBG")]
        GlucoseBG = 2,       //Actual Glucose For inputs
        [LocalizationKey("Enum_EventType_GlucoseManual")]
        GlucoseManual = 3,   //Actual Glucose For inputs
        [LocalizationKey("Enum_EventType_Control")]
        Control = 4,         //Actual Glucose For inputs
        [LocalizationKey("Enum_EventType_Insulin")]
        Insulin = 5,         //Actual Insulin for inputs
        [LocalizationKey("Enum_EventType_Meals")]
        Meals = 6,           //Actual Carbohydrates for inputs
        [LocalizationKey("Enum_EventType_Exercise")]
        Exercise = 7,
        [LocalizationKey("Enum_EventType_Health")]
        Health = 8,
        [LocalizationKey("Enum_EventType_Alarms")]
        Alarms = 9,
        [LocalizationKey("Enum_EventType_Calibration")]
        Calibration = 10,
        [LocalizationKey("Enum_EventType_Note")]
        Note = 11
    }
}
