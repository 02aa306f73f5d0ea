/*
 * Data record of a user's latest reading: glucose value and time, trend, signal and battery
 * strength, an optional graph image as raw bytes, and audit fields. Every reading field is
 * nullable.
 */
using System;

namespace Renvozo.Turin.Data
{
    public class CurrentValue
    {
        public System.Guid CGID { get; set; }
        public int UserId { get; set; }
        public Nullable<int> CurrentGlucose { get; set; }
        public Nullable<System.DateTime> CGTime { get; set; }
        public Nullable<int> GlucoseTrend { get; set; }
        public Nullable<int> SignalStrength { get; set; }
        public Nullable<int> BatteryStrength { get; set; }
        public byte[] GraphImage { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    }
}
