/*
 * Report options valued as distinct bits 1 and 2, though no Flags attribute is set.
 */
namespace Renvozo.Turin.Model.Enumerations
{
    public enum ReportFlag
    {
        ShowHiddenData      = 1,
        ShowGlucoseTargetZones = 2
    }
}
