/*
 * Units of measure numbered 1 to 5, each tagged with a LocalizationKey; no member is 0.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum UOM
    {
        [LocalizationKey("Enum_UOM_mgdL")]
        UOMmgdL = 1,
        [LocalizationKey("Enum_UOM_mmolL")]
        UOMmmolL = 2,
        [LocalizationKey("Enum_UOM_units")]
        UOMunits = 3,
        [LocalizationKey("Enum_UOM_g")]
        UOMg = 4,
        [LocalizationKey("Enum_UOM_min")]
        UOMmin = 5
    }
}
