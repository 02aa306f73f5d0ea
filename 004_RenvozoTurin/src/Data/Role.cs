using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored role; Id is a string key, joined to UsersInRole.RoleId.
    /// </summary>
    public class Role
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
