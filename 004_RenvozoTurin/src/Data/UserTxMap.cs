using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored user-to-transmitter link; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class UserTxMap
    {
        public int UserTxMapID { get; set; }
    }
}
