using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored address of clinics and physicians; each has one AddressType.
    /// </summary>
    public class Address
    {
        public int AddressID { get; set; }
        public AddressType AddressType { get; set; }
        public System.Collections.Generic.ICollection<Clinic> Clinics { get; set; }
        public System.Collections.Generic.ICollection<Physician> Physicians { get; set; }
    }
}
