using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored physician; PhysicianAddressID refers to its Address.
    /// </summary>
    public class Physician
    {
        public int PhysicianID { get; set; }
        public int PhysicianAddressID { get; set; }
        public Address Address { get; set; }
    }
}
