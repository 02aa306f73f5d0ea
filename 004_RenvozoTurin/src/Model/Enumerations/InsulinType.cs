/*
 * Insulin kinds numbered 1 to 8, each tagged with a LocalizationKey for its display text.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum InsulinType
    {
        [LocalizationKey("Enum_InsulinType_Rapid_Acting")]
        RapidActing = 1,
        [LocalizationKey("Enum_InsulinType_Short_Acting")]
        ShortActing = 2,
        [LocalizationKey("Enum_InsulinType_Intermediate_Acting")]
        IntermediateActing = 3,
        [LocalizationKey("Enum_InsulinType_Long_Acting")]
        LongActing = 4,
        /// <summary>
        /// The ratios live only in the names and keys; the enum values are just 5, 6 and 7, so
        /// nothing can compute a mix from them.
        /// </summary>
        [LocalizationKey("Enum_InsulinType_Mixed_70_30")]
        Mixed_70_30 = 5,
        [LocalizationKey("Enum_InsulinType_Mixed_50_50")]
        Mixed_50_50 = 6,
        [LocalizationKey("Enum_InsulinType_Mixed_75_25")]
        Mixed_75_25 = 7,
        [LocalizationKey("Enum_InsulinType_Other")]
        Other = 8
    }
}
