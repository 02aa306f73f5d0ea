using System;
using System.ComponentModel.DataAnnotations;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored profile of one user: the picture as a base64 string and two phone numbers.
    /// </summary>
    public class UserProfile
    {
        [Key]
        public System.Guid UserProfID { get; set; }
        public int UserId { get; set; }
        public string ProfilePic { get; set; }
        public string Home { get; set; }
        public string Mobile { get; set; }
    }
}
