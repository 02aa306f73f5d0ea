/*
 * Plain data class for an alert event record: a Guid key, the owning user, an event type with an
 * optional subtype, an integer value, device and sensor identifiers, the event date, a time period
 * ID and audit fields. It holds no logic, so any rules on these values are applied elsewhere.
 */
using System;

namespace Renvozo.Turin.Data
{
    public class AlertEvent
    {
        public System.Guid AlertEventID { get; set; }
        public int UserId { get; set; }
        public byte[] ConcurrencyID { get; set; }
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
