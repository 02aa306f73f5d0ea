using System;
using System.ComponentModel.DataAnnotations;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored glucose units, thresholds and report preferences of one user; UserSettingsID is
    /// the Guid key.
    /// </summary>
    public class UserSetting
    {
        [Key]
        public System.Guid UserSettingsID { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// 1 is mg/dl; any other value is shown as mmol/l.
        /// </summary>
        public int GlucoseUnitOfMeasureID { get; set; }
        public int GlucoseLowThreshold { get; set; }
        public int GlucoseHighThreshold { get; set; }
        public int GlucoseAlertLowThreshold { get; set; }
        public int GlucoseAlertHighThreshold { get; set; }
        public int GlucoseAlarmLowThreshold { get; set; }
        public int GlucoseAlarmHighThreshold { get; set; }
        public Nullable<double> RateOfChange { get; set; }
        public Nullable<int> PredectiveMins { get; set; }
        public bool PreferencesUserSet { get; set; }
        /// <summary>
        /// Bit mask of ReportFlag values.
        /// </summary>
        public byte ReportFlags { get; set; }
        /// <summary>
        /// Bit mask of the event types shown in reports.
        /// </summary>
        public short ReportEventTypes { get; set; }
        public bool ShowBanner { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    }
}
