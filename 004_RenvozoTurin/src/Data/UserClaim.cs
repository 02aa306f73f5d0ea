using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored claim of a User.
    /// </summary>
    public class UserClaim
    {
        public int Id { get; set; }
        public User User { get; set; }
    }
}
