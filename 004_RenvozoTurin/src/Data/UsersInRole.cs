using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Links a user to a role. UserId is the user's int key written as a string.
    /// </summary>
    public class UsersInRole
    {
        [Key, Column(Order = 0)]
        public string UserId { get; set; }
        [Key, Column(Order = 1)]
        public string RoleId { get; set; }
    }
}
