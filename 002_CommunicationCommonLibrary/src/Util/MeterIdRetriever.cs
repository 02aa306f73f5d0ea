using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Meter name for a meter code: the inverse of CommonBloodGlucose.GetMeterIdentifier.
    /// </summary>
    public static class MeterIdRetriever
    {
        /// <summary>
        /// The names CommonBloodGlucose offers in its meter list, "Unknown / Other" (code 0) first.
        /// </summary>
        private static readonly string[] MeterNames =
        {
            "Unknown / Other", "YSI", "Hemocue", "Hexokinase", "GlucoseScout",
            "Roche Accu-Chek Aviva", "J&J", "Bayer", "Abbott", "iBGStart"
        };

        /// <summary>
        /// Returns "N/A" for a code no meter has.
        /// </summary>
        public static string GetMeterIdentifierDetails(ushort meterCode)
        {
            foreach (string meterName in MeterNames)
            {
                if (CommonBloodGlucose.GetMeterIdentifier(meterName) == meterCode)
                {
                    return meterName;
                }
            }
            return "N/A";
        }
    }
}
