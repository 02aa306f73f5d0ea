using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored audit entry; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class Audit
    {
        public int AuditID { get; set; }
    }
}
