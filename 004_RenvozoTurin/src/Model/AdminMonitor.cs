/*
 * Row model for admin monitoring: the user, transmitter and sensor identifiers, an event date and
 * several integer counts.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class AdminMonitor
    {
        public int UserID { get; set; }

        public string Email { get; set; }

        public string TransmitterID { get; set; }

        public string SensorID { get; set; }

        public DateTime EventDate { get; set; }

        public int TotalCnt { get; set; }

        public int ThreeDayCnt { get; set; }

        public int DailyCnt_Susp { get; set; }

        public int DailyCnt { get; set; }

        public int WeeklyCnt { get; set; }

        /// <summary>
        /// Unlike EventDate, this is nullable, so a user with no recorded sync can be represented.
        /// </summary>
        public DateTime? LastSyncDate { get; set; }     
        
    }
}
