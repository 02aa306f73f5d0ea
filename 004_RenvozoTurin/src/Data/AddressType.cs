using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Kind of an Address.
    /// </summary>
    public class AddressType
    {
        public int AddressTypeID { get; set; }
        public System.Collections.Generic.ICollection<Address> Addresses { get; set; }
    }
}
