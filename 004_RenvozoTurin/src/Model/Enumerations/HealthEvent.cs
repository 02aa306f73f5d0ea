/*
 * Health conditions numbered 1 to 18 with no gaps, each tagged with a LocalizationKey naming the
 * resource string for its display text.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum HealthEvent
    {
        /// <summary>
        /// Normal takes 1, so 0 is left free and matches no member.
        /// </summary>
        [LocalizationKey("Enum_HealthEvent_Normal")]
        Normal = 1,
        /// <summary>
        /// Keys do not always copy the member name: CoughCold uses Cough_Cold and NauseaVomiting
        /// uses Nausea_Vomiting, so keys cannot be built from member names.
        /// </summary>
        [LocalizationKey("Enum_HealthEvent_Cough_Cold")]
        CoughCold = 2,
        [LocalizationKey("Enum_HealthEvent_SoreThroat")]
        SoreThroat = 3,
        [LocalizationKey("Enum_HealthEvent_Tired")]
        Tired = 4,
        [LocalizationKey("Enum_HealthEvent_Stress")]
        Stress = 5,
        [LocalizationKey("Enum_HealthEvent_Fever")]
        Fever = 6,
        [LocalizationKey("Enum_HealthEvent_Flu")]
        Flu = 7,
        [LocalizationKey("Enum_HealthEvent_Period")]
        Period = 8,
        [LocalizationKey("Enum_HealthEvent_Nausea_Vomiting")]
        NauseaVomiting = 9,
        [LocalizationKey("Enum_HealthEvent_Diarrhea")]
        Diarrhea = 10,
        [LocalizationKey("Enum_HealthEvent_Allergy")]
        Allergy = 11,
        [LocalizationKey("Enum_HealthEvent_Earache")]
        Earache = 12,
        [LocalizationKey("Enum_HealthEvent_Infection")]
        Infection = 13,
        [LocalizationKey("Enum_HealthEvent_Dizzy")]
        Dizzy = 14,
        [LocalizationKey("Enum_HealthEvent_Alcohol")]
        Alcohol = 15,
        [LocalizationKey("Enum_HealthEvent_Low_Symptoms")]
        LowSymptoms = 16,
        [LocalizationKey("Enum_HealthEvent_High_Symptoms")]
        HighSymptoms = 17,
        /// <summary>
        /// Values are explicit, so a member inserted before Other must not take 18, or any value
        /// already stored as 18 would read back as the new member.
        /// </summary>
        [LocalizationKey("Enum_HealthEvent_Other")]
        Other = 18
    }

}
