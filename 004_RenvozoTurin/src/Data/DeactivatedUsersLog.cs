using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored log entry of a deactivated user; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class DeactivatedUsersLog
    {
        public int DeactivatedUsersLogID { get; set; }
    }
}
