using System;
using System.ComponentModel.DataAnnotations;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Push registration key of one device (UniqueSNo) of a user; UserID is matched against
    /// Care_Followers.FollowerUserID to reach a patient's followers.
    /// </summary>
    public class GCMRegistration
    {
        [Key]
        public System.Guid GCMRegID { get; set; }
        public int UserID { get; set; }
        public string UniqueSNo { get; set; }
        public string GCMRegKey { get; set; }
    }
}
