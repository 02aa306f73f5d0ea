using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored external login of a User.
    /// </summary>
    public class UserLogin
    {
        public int Id { get; set; }
        public User User { get; set; }
    }
}
