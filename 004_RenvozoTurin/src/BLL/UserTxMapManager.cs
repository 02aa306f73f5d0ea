/*
 * Reads and writes GCMRegistrations, which hold device registration keys per user and device
 * serial number. Two queries join Care_Followers to GCMRegistrations to list the registrations of
 * a user's active followers, either all of them or one chosen follower. UploadUserGCMRegID upserts
 * a registration identified by UserID and UniqueSNo. It goes through InsertUpdateRegID, which
 * either adds a new row with a fresh Guid or passes the row to UpdateRegID to be saved in its own
 * context. DeleteSensor removes a Sensor by key.
 */
using Renvozo.Turin.Data;
using Renvozo.Turin.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvozo.Turin.BLL
{
    public class UserTxMapManager : EntityManager
    {
        //sample UserTransmitter object KEYS for use in any method
        protected const int UserID = 0;
        protected const string DeviceGCMRegCode = "";
        protected const string DeviceSerialNumber = "";

        public List<GCMRegistrationModel> GetMyFollowerGCMRegIDs(int userID, bool active = true)
        {
            var context = GetContext();

            // Each follower link is paired with every registration of the follower's user, so a
            // follower with two registered devices yields two entries. Only links with Active
            // status owned by userID are kept.
            var query = context.Care_Followers
                .Join
                (
                    context.GCMRegistrations, cf => cf.FollowerUserID, utx => utx.UserID, (cf, utx) =>
                        new
                        {
                            cf = cf,
                            utx = utx
                        }
                        
                )
                .Where( h => h.cf.Status == (int)AssociationState.Active && h.cf.UserId == userID)
                .Select(h => new GCMRegistrationModel()
                {
                    UserID = h.cf.FollowerUserID,
                    DeviceGCMRegCode = h.utx.GCMRegKey,
                    DeviceSerialNumber = h.utx.UniqueSNo,
                    Status = h.cf.Status
                }
                      ) ;
            if (query == null)
            {
                throw new UserDoesNotExistException();
            }
            return query.ToList();

        }



        //<summary>
        // Get the GCM Registrations of all my followers
        // If I DONT give you the followerUserID, i want all the my followers I shared with
        // IF params are the userid and the  followerUserID, i am interested in the registration of  theuser specific
        // to the shared user
        // <param name="userID">The userid of the user</param>
        // <param name="followerUserID">The userid of the follower </param>
        // </summary>
        public List<GCMRegistrationModel> GetUserGCMRegIDsByFollowerID(int userID, int followerUserID, bool active = true)
        {
            var context = GetContext();

            // This is the same join narrowed to one follower. The list is empty when that follower
            // has no active link to userID or no registration.
            var query = context.Care_Followers
                .Join
                (
                    context.GCMRegistrations, cf => cf.FollowerUserID, utx => utx.UserID, (cf, utx) =>
                        new
                        {
                            cf = cf,
                            utx = utx
                        }

                )
                .Where(h => h.cf.Status == (int)AssociationState.Active && h.cf.UserId == userID && h.cf.FollowerUserID == followerUserID)
                .Select(h => new GCMRegistrationModel()
                {
                    UserID = h.cf.FollowerUserID,
                    DeviceGCMRegCode = h.utx.GCMRegKey,
                    DeviceSerialNumber = h.utx.UniqueSNo,
                    Status = h.cf.Status
                }
                      );
            if (query == null)
            {
                throw new UserDoesNotExistException();
            }
            return query.ToList();

        }

        /// <summary>
        /// Any exception is returned as false. This includes a database failure or more than one
        /// stored row for this user and serial number.
        /// </summary>
        public static bool UploadUserGCMRegID(int UserID, string DeviceSNo, string GCMRegID)
        {
            GCMRegistration um = new GCMRegistration();
            um.UserID = UserID;
            um.UniqueSNo = DeviceSNo;
            um.GCMRegKey = GCMRegID;
            UserTxMapManager umm = new UserTxMapManager();
            try
            {
                return umm.InsertUpdateRegID(um);
            }
            catch (Exception) { return false; }
        }






        public bool InsertUpdateRegID(GCMRegistration um)
        {
            using (EversenseHarmony context = GetContext())
            {
                // The pair UserID and UniqueSNo identifies one device registration.
                // SingleOrDefault throws if it matches more than one row.
                var un = context.GCMRegistrations
                .Where(utx => um.UserID == utx.UserID && um.UniqueSNo == utx.UniqueSNo)
                .SingleOrDefault();
                if (un != null)
                {
                    // Copying the stored GCMRegID makes um address the existing row, so the update
                    // replaces that row's GCMRegKey.
                    um.GCMRegID = un.GCMRegID;
                    // UpdateRegID uses a separate context because un, which has the same key, is
                    // already tracked here.
                    UpdateRegID(um);
                    return true;
                }
                else
                {
                    // New rows get a fresh Guid as their key.
                    um.GCMRegID = Guid.NewGuid();
                    context.GCMRegistrations.Add(um);
                    context.SaveChanges();
                    return true;
                }
            }
        }

        public void SetDefaultValues(Sensor sn)
        {
        }

        public void UpdateRegID(GCMRegistration um)
        {
            using (EversenseHarmony context = GetContext())
            {
                try
                {
                    context.GCMRegistrations.Attach(um);
                    // Marking the attached entity Modified makes SaveChanges write every mapped
                    // column from um, not only the changed ones.
                    context.Entry<GCMRegistration>(um).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                }

                catch (System.Data.Entity.Core.OptimisticConcurrencyException)
                {
                    context.Entry<GCMRegistration>(um).Reload();
                    context.SaveChanges();
                }
            }
        }

        public void DeleteSensor(Sensor sn)
        {
            using (EversenseHarmony context = GetContext())
            {
                // Attach then Remove deletes by key without loading the row first. SaveChanges
                // throws if no stored row has that key.
                context.Sensors.Attach(sn);
                context.Sensors.Remove(sn);
                context.SaveChanges();
            }
        }
    }
}
