/*
 * Meal kinds numbered 1 to 4, each tagged with a LocalizationKey; 0 matches no member.
 */
using Renvozo.Turin.Model.Attributes;

namespace Renvozo.Turin.Model.Enumerations
{
    public enum Meal
    {
        [LocalizationKey("Enum_Meal_Breakfast")]
        Breakfast = 1,
        [LocalizationKey("Enum_Meal_Lunch")]
        Lunch = 2,
        [LocalizationKey("Enum_Meal_Dinner")]
        Dinner = 3,
        [LocalizationKey("Enum_Meal_Snack")]
        Snack = 4
    }
}
