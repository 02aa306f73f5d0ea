/*
 * Times of day numbered 1 to 7 in daily order, a pre and post period for each meal then sleep,
 * each with a LocalizationKey.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum TimePeriod
    {
        [LocalizationKey("Enum_TimePeriod_PreBreakfast")]
        PreBreakfast = 1,
        [LocalizationKey("Enum_TimePeriod_PostBreakfast")]
        PostBreakfast = 2,
        [LocalizationKey("Enum_TimePeriod_PreLunch")]
        PreLunch = 3,
        [LocalizationKey("Enum_TimePeriod_PostLunch")]
        PostLunch = 4,
        [LocalizationKey("Enum_TimePeriod_PreDinner")]
        PreDinner = 5,
        [LocalizationKey("Enum_TimePeriod_PostDinner")]
        PostDinner = 6,
        [LocalizationKey("Enum_TimePeriod_Sleep")]
        Sleep = 7
    }
}
