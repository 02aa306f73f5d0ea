/*
 * View model for a follower link joined with the follower's name, profile image and latest glucose
 * reading, plus units.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class CareFollowerModel
    {
        public int UserID { get; set; }

        public Guid FollowerID { get; set; }
        
        public Guid FollowerCode { get; set; }

        public string FollowerEmail { get; set; }

        public string ReferenceName { get; set; }

        /// <summary>
        /// Unlike Care_Followers, these three dates are not nullable, so an unset date reads as
        /// DateTime.MinValue. FollowerUserId and Status are nullable here instead.
        /// </summary>
        public DateTime RemovedDate { get; set; }

        public DateTime InvitationDate { get; set; }

        public DateTime AcceptedDate { get; set; }

        public string OtherInfo { get; set; }

        public int? FollowerUserId { get; set; }

        public int? Status { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string ProfileImage { get; set; }

        public int CurrentGlucose { get; set; }

        public int GlucoseTrend { get; set; }

        public DateTime CGTime { get; set; }

        public int Units { get; set; }
    }
}
