/*
 * Three intensity levels numbered 1 to 3 in rising order, each with a LocalizationKey.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum Intensity
    {
        [LocalizationKey("Enum_Intensity_Low")]
        Low = 1,
        [LocalizationKey("Enum_Intensity_Medium")]
        Medium = 2,
        [LocalizationKey("Enum_Intensity_High")]
        High = 3
    }
}
