using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored user account. TransmitterID and SensorID hold the serial numbers of the user's
    /// current devices, not the Guid keys of the Transmitter and Sensor rows.
    /// </summary>
    public class User
    {
        public int UserID { get; set; }
        /// <summary>
        /// Row version bytes; IsFixedLength in OnModelCreating does not make it a concurrency token.
        /// </summary>
        public byte[] ConcurrencyID { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public bool PasswordChanged { get; set; }
        public bool Active { get; set; }
        public System.Guid LookupURL { get; set; }
        public string TransmitterID { get; set; }
        public string SensorID { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public System.Collections.Generic.ICollection<UserClaim> UserClaims { get; set; }
        public System.Collections.Generic.ICollection<UserLogin> UserLogins { get; set; }
    }
}
