/*
 * Row shape for a sensor record, keyed by a Guid and tied to a user through UserId. It is reached
 * through the Sensors set on both contexts.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class Sensor
    {
        public System.Guid SensorID { get; set; }
        public int UserId { get; set; }
        public string SensorSerialNo { get; set; }
        public string LinkedSensorID { get; set; }
        public string UnlinkedSensorID { get; set; }
        /// <summary>
        /// InsertionDateTime may be null, so code that reads it must handle the missing case before
        /// doing any date arithmetic.
        /// </summary>
        public Nullable<System.DateTime> InsertionDateTime { get; set; }
        public string SensorMEP { get; set; }
        public Nullable<double> SensorMSP { get; set; }
        public string SensorReserveField1 { get; set; }
        public Nullable<int> SensorReserveField2 { get; set; }
        public Nullable<double> SensorReserveField3 { get; set; }
        /// <summary>
        /// Active is a nullable bool, so it has three states: null is distinct from false, and
        /// checks such as Active == true treat null as not active.
        /// </summary>
        public Nullable<bool> Active { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    
    }
}
