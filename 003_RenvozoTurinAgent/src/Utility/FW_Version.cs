/*
 * Firmware versions are encoded as major×10000 + minor×100 + patch: V6_04_01 is 60401, so integer
 * comparison orders versions.
 */
namespace Renvozo.Turin.Agent.Utility
{
    public static class FW_Version
    {
        #region [FW Versions]

        public const int V7_00_0X = 70000;
        public const int V6_04_01 = 60401;
        public const int V6_03_00 = 60300;
        public const int V6_02_07 = 60207;
        public const int V6_02_05 = 60205;
        public const int V5_45_99 = 54599;
        public const int V5_45_54 = 54554;
        public const int V5_40_00 = 54000;

        #endregion
    }
}
