namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Named only by the EDMX-based HarmonyContainer, which brings its own mapping; no member is used.
    /// </summary>
    public class Master_MealEventType
    {
    }
}
