/*
 * Static helpers for report statistics: an interpolated percentile over integer readings, and two
 * classifiers that place a glucose event's Value into bands. The bands come from the threshold
 * preferences loaded through UserManager. Both classifiers query preferences on every call and
 * take the first row, so an empty result makes First throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renvozo.Turin.Data;
using Renvozo.Turin.Model;

namespace Renvozo.Turin.BLL
{
    // Class that holds all our statistical functions. 
    public static class Statistics
    {
        /// <summary>
        /// Interpolates between neighbouring sorted values at rank percentile*(n+1)/100; without
        /// skipSort the caller's list is sorted in place.
        /// </summary>
        public static decimal Percentile(List<int> values, int percentile, bool skipSort = false)
        {
            if (values.Count < 1)
                return 0;
            if (!skipSort)
                values.Sort();

            // Example: {10,20,30,40} at 50 gives pos 2.5, so the result is 20 + 0.5*(30-20) = 25.
            var pos = (decimal)percentile * (values.Count + 1) / 100;
            // Ranks before the first value or at or past the last one clamp to the minimum or
            // maximum.
            if (pos < 1)
                return values[0];
            if (pos >= values.Count)
                return values[values.Count - 1];
            var pos1 = (int)Math.Truncate(pos);
            return values[pos1 - 1] + ((decimal)pos - pos1) * (values[pos1] - values[pos1 - 1]);
        }
        
        public static Renvozo.Turin.Model.Enumerations.GlucoseTarget GetGlucoseTarget(Renvozo.Turin.Data.Event turinEvent, User user, User patient)
        {
            // Thresholds are those stored for the patient, or for the user when no patient is given.
            UserPreferences setting = new UserManager().GetUserPrefsByID((patient ?? user).UserID).First();

            // Three bands with inclusive lower bounds: below GlucoseLowThreshold, from it up to
            // but excluding GlucoseHighThreshold, and everything from the high threshold up.
            if (turinEvent.Value < setting.GlucoseLowThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Below;
            }
            else if (turinEvent.Value < setting.GlucoseHighThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Normal;
            }
            else
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Above;
            }
        }
        public static Renvozo.Turin.Model.Enumerations.GlucoseTarget GetGlucoseTargetForDistributionRpt(Renvozo.Turin.Data.Event turinEvent, User user, User patient)
        {
            UserPreferences setting = new UserManager().GetUserPrefsByID((patient ?? user).UserID).First();

            // Five bands split at the alarm-low, low, high and alarm-high thresholds, each lower
            // bound inclusive. The checks run in order, so they assume the four thresholds ascend.
            if (turinEvent.Value < setting.GlucoseAlarmLowThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Below;
            }
            if (turinEvent.Value >= setting.GlucoseAlarmLowThreshold && turinEvent.Value < setting.GlucoseLowThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.BelowBetween;
            }
            else if (turinEvent.Value >= setting.GlucoseLowThreshold && turinEvent.Value < setting.GlucoseHighThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Normal;
            }
            else if (turinEvent.Value >= setting.GlucoseHighThreshold && turinEvent.Value < setting.GlucoseAlarmHighThreshold)
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.AboveBetween;
            }
            else
            {
                return Renvozo.Turin.Model.Enumerations.GlucoseTarget.Above;
            }
        }
    }
}
