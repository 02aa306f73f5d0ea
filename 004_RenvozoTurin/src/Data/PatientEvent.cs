/*
 * Row shape for a patient event. It is keyed by a Guid, tied to a user through the integer UserId,
 * and reached through the PatientEvents set on both contexts.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class PatientEvent
    {
        public System.Guid PatientEventID { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// RecordNumber is a string here, while the stored procedure event result classes carry it
        /// as a nullable int. Copying between them needs an explicit conversion.
        /// </summary>
        public string RecordNumber { get; set; }
        public int EventTypeID { get; set; }
        /// <summary>
        /// EventSubTypeID and Intensity are the only optional event details; Value, EventTypeID and
        /// TimePeriodID must always hold a number.
        /// </summary>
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
