/*
 * Per-user settings: units as a string, integer glucose thresholds in three low/high pairs, a
 * PredectiveMins count and a double RateOfChange.
 */
namespace Renvozo.Turin.Model
{
    public class UserPreferences
    {

        public int UserID { get; set; }

        public string UserName { get; set; }

        public string Units { get; set; }

        public int GlucoseLowThreshold { get; set; }

        public int GlucoseHighThreshold { get; set; }

        public int GlucoseAlertLowThreshold { get; set; }

        public int GlucoseAlertHighThreshold { get; set; }

        public int GlucoseAlarmLowThreshold { get; set; }
  
        public int GlucoseAlarmHighThreshold { get; set; }

        public int PredectiveMins { get; set; }

        public double RateOfChange { get; set; }
    }
}
