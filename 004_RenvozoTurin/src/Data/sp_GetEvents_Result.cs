/*
 * Row returned by HarmonyContainer.sp_GetEvents, which takes no parameters. Its fields match
 * sp_GetEvent_Result one for one, but it remains a distinct type, so shared handling has to map
 * each class separately.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class sp_GetEvents_Result
    {
        public System.Guid EventID { get; set; }
        public byte[] ConcurrencyID { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// RecordNumber is a nullable int here, unlike the string on PatientEvent.
        /// </summary>
        public Nullable<int> RecordNumber { get; set; }
        public int EventTypeID { get; set; }
        public Nullable<int> EventSubTypeID { get; set; }
        public int Value { get; set; }
        public bool Deleted { get; set; }
        public string DeviceID { get; set; }
        public string DeviceModel { get; set; }
        public string SensorID { get; set; }
        public string Comments { get; set; }
        public System.DateTime EventDate { get; set; }
        public int TimePeriodID { get; set; }
        public Nullable<int> Intensity { get; set; }
        /// <summary>
        /// RawData may be null, and ConcurrencyID is a byte array that is compared by reference
        /// unless its contents are checked element by element.
        /// </summary>
        public byte[] RawData { get; set; }
        public byte Flags { get; set; }
        public bool IsValid { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    }
}
