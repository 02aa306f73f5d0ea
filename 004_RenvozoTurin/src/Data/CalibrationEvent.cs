/*
 * Plain data class for a calibration event record, with the same fields as AlertEvent under a
 * CalibrationEventID key.
 */
using System;

namespace Renvozo.Turin.Data
{
    public class CalibrationEvent
    {
        public System.Guid CalibrationEventID { get; set; }
        public int UserId { get; set; }
        public byte[] ConcurrencyID { get; set; }
        /// <summary>
        /// Nullable columns such as RecordNumber, EventSubTypeID, Intensity and the audit dates
        /// hold null when no value was stored, so readers must check HasValue before use.
        /// </summary>
        public Nullable<int> RecordNumber { get; set; }
        public int EventTypeID { get; set; }
        public Nullable<int> EventSubTypeID { get; set; }
        public int Value { get; set; }
        public bool Deleted { get; set; }
        public string DeviceID { get; set; }
        public string SensorID { get; set; }
        public string Comments { get; set; }
        public System.DateTime EventDate { get; set; }
        public int TimePeriodID { get; set; }
        public Nullable<int> Intensity { get; set; }
        public byte Flags { get; set; }
        public bool IsValid { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    }
}
