/*
 * Data record of one follower link for a user: who was invited (email, reference name, follower
 * code), the invitation, acceptance and removal dates, the follower's own user ID and an integer
 * status.
 */
using System;

namespace Renvozo.Turin.Data
{
    public class Care_Followers
    {
        public System.Guid FollowerID { get; set; }
        public int UserId { get; set; }
        public System.Guid FollowerCode { get; set; }
        public string FollowerEmail { get; set; }
        public string ReferenceName { get; set; }
        /// <summary>
        /// The three lifecycle dates are nullable, and a null date means that step has not been
        /// recorded.
        /// </summary>
        public Nullable<System.DateTime> AcceptedDate { get; set; }
        public Nullable<System.DateTime> InvitationDate { get; set; }
        public Nullable<System.DateTime> RemovedDate { get; set; }
        public int FollowerUserID { get; set; }
        public int Status { get; set; }
        public string OtherInfo { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    }
}
