/*
 * Row model for an admin dashboard listing: user email and ID, transmitter and sensor identifiers,
 * event date, a TxFW string, app version and app type.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class AdminDashboard
    {
        public string Email { get; set; }

        public int UserID { get; set; }

        public string TransmitterID { get; set; }

        public string SensorID { get; set; }

        public DateTime EventDate { get; set; }

        public string TxFW { get; set; }


        public string AppVersion { get; set; }

        /// <summary>
        /// Application Type
        /// </summary>
        public string AppType { get; set; }        

    }
}
