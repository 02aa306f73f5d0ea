/*
 * Stores a user's profile picture as an upsert on UserProfiles keyed by user ID.
 * UploadUserProfilePic builds a new UserProfile and passes it to InsertUpdateUserProfile. If a row
 * already exists for that user, its key and phone fields are copied over and UpdateUserProfile
 * saves it in a separate context. Otherwise a new row with a fresh Guid key is added. Exceptions
 * reaching the static entry point become false.
 */
using Renvozo.Turin.Data;
using System;
using System.Linq;

namespace Renvozo.Turin.BLL
{
    public class UserProfileManager : EntityManager
    {
        //sample UserProfile object KEYS for use in any method
        protected const int UserID = 0;
        protected const string HomePhone = "";
        protected const string MobilePhone = "";

        public static bool UploadUserProfilePic(int UserID, string Base64ProfilePic)
        {
            UserProfileManager upm = new UserProfileManager();
            try
            {
                UserProfile up = new UserProfile();
                up.UserId = UserID;
                up.ProfilePic = Base64ProfilePic;
                return upm.InsertUpdateUserProfile(up);
            }
            catch (Exception) { return false; }
        }
        
        public bool InsertUpdateUserProfile(UserProfile up)
        {
            using (EversenseHarmony context = GetContext())
            {
                // SingleOrDefault throws when more than one profile has this user ID.
                var un = context.UserProfiles.Where(upx => up.UserId == upx.UserId).SingleOrDefault();
                if (un != null)
                {
                    // Carrying over the stored key and phones makes the update overwrite the
                    // existing row without blanking Home and Mobile.
                    up.UserId = un.UserId;
                    up.UserProfID = un.UserProfID;
                    up.Home = un.Home;
                    up.Mobile = un.Mobile;
                    // Attaching up in this context would clash with un, which is already tracked
                    // under the same key.
                    UpdateUserProfile(up);
                    return true;
                }
                else
                {
                    up.UserProfID = Guid.NewGuid();
                    context.UserProfiles.Add(up);
                    context.SaveChanges();
                    return true;
                }
            }
        }

        public void UpdateUserProfile(UserProfile up)
        {
            using (EversenseHarmony context = GetContext())
            {
                try
                {
                    context.UserProfiles.Attach(up);
                    context.Entry<UserProfile>(up).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                }

                catch (System.Data.Entity.Core.OptimisticConcurrencyException)
                {
                    context.Entry<UserProfile>(up).Reload();
                    context.SaveChanges();
                }
            }
        }
    }
}
