/*
 * Model of one sensor: serial number, linked and unlinked IDs as strings, a Guid key, insertion
 * time, five SensorMEP strings, a double SensorMSP value and an active flag.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class SensorModel
    {
        public string SensorSerialNo { get; set; }

        public string LinkedSensorID { get; set; }

        public Guid SensorID { get; set; }

        public DateTime InsertionDateTime { get; set; }

        public string UnLinkedSensorID { get; set; }

        public string SensorMEP1 { get; set; }

        public string SensorMEP2 { get; set; }

        public string SensorMEP3 { get; set; }

        public string SensorMEP4 { get; set; }

        public string SensorMEP5 { get; set; }

        public double SensorMSP { get; set; }

        public bool Active { get; set; }
    }
}
