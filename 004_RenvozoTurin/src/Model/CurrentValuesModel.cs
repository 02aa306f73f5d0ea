/*
 * Model of a user's current reading: glucose value, time, trend, battery and signal strength, each
 * nullable so a missing value stays null.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class CurrentValuesModel
    {
        public int UserID { get; set; }

        public int? CurrentGlucose { get; set; }

        public DateTime? CGTime { get; set; }

        public int? GlucoseTrend { get; set; }

        public int? BatteryStrength { get; set; }

        public int? SignalStrength { get; set; }
        
    }
}
