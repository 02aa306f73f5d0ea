/*
 * Days numbered Sunday=1 to Saturday=7, one above System.DayOfWeek's values.
 */
namespace Renvozo.Turin.Model.Enumerations
{
    public enum DayOfTheWeek
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7
    }
}
