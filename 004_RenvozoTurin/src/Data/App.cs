using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored app installation of a user; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class App
    {
        public int AppID { get; set; }
    }
}
