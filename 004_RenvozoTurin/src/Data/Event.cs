/*
 * Data class for a general event record, keyed by EventID. It carries the same fields as
 * AlertEvent and CalibrationEvent, with ConcurrencyID listed second.
 */
using System;

namespace Renvozo.Turin.Data
{
    public class Event
    {
        public System.Guid EventID { get; set; }
        public byte[] ConcurrencyID { get; set; }
        public int UserId { get; set; }
        public Nullable<int> RecordNumber { get; set; }
        public int EventTypeID { get; set; }
        public Nullable<int> EventSubTypeID { get; set; }
        public int Value { get; set; }
        /// <summary>
        /// Deleted and IsValid are separate flags, and Flags is a single byte, and this class
        /// checks none of them.
        /// </summary>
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
