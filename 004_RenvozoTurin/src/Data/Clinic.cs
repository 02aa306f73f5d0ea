using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored clinic; ClinicAddressID refers to its Address.
    /// </summary>
    public class Clinic
    {
        public int ClinicID { get; set; }
        public int ClinicAddressID { get; set; }
        public Address Address { get; set; }
    }
}
