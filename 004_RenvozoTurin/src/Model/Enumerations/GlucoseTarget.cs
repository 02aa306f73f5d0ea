/*
 * Position relative to a glucose target: negative, zero, positive, plus two between-states.
 */
namespace Renvozo.Turin.Model.Enumerations
{
    public enum GlucoseTarget
    {
        Below = -1,
        Normal = 0,
        Above = 1,
        BelowBetween = 2,
        AboveBetween = 3
    }
}
