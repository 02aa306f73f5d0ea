/*
 * Reads a user's events in several shapes and writes new calibration, patient, alert and general
 * events. Reads come either as lists the method fills before returning, or as IQueryable results
 * built on a context that the method does not dispose, so the caller's enumeration runs the SQL.
 * GetQueryableEvents stacks optional Where clauses: the caller's own report settings first, then
 * valid and active flags, then drill-down bit masks, and orders by date last. The create methods
 * share one stamping pattern: creation time, empty creator, a default device ID when none is
 * given, and a fresh Guid key, then a single SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.Linq.Expressions;
using Renvozo.Turin.Data;
using Renvozo.Turin.Model;
using Renvozo.Turin.Model.Enumerations;
using Renvozo.Turin.Utility;

namespace Renvozo.Turin.BLL
{
    /// <summary>
    /// Gets its data contexts from the inherited GetContext; the methods here hold no state of
    /// their own apart from the two static strings.
    /// </summary>
    public class EventManager : EntityManager
    {
        /// <summary>
        /// Stamped onto new events whose DeviceID is null in each Create method below.
        /// </summary>
        protected static string TurinDeviceID = "DMS";
        protected static string TurinDeviceModel = "DMS";

        /// <summary>
        /// SingleOrDefault throws if more than one row matches; no row at all is turned into a
        /// UserDoesNotExistException, so callers never receive null.
        /// </summary>
        public Event GetEventByID(Guid eventID)
        {
            using (var context = GetContext())
            {
                var result = context.Events.SingleOrDefault(e => e.EventID == eventID);
                if (result == null)
                {
                    throw new UserDoesNotExistException();
                }

                return result;
            }
        }


        /// <summary>
        /// Makes specific queries for grabbing our follower's data.
        /// </summary>
        public List<PatientEvent> GetFollowerPatientEvents(int UserID)
        {

            // The context is not disposed here because the query runs at ToList below.
            var context = GetContext(); 
            // The inner join keeps only events whose UserId has a matching Users row; the where
            // clause then narrows to the one requested user.
            var qryFollowers = from u in context.Users join e in context.PatientEvents on u.UserID equals e.UserId
                                where e.UserId == UserID
                               select e;

            // Newest first, capped at the 20 most recent rows. The same cap and order apply to the
            // alert and calibration versions below.
            return qryFollowers.OrderByDescending(e =>e.EventDate).Take(20).ToList();       

        }
        public List<AlertEvent> GetFollowerAlertEvents(int UserID)
        {
            var context = GetContext();
            var qryFollowers = from u in context.Users
                               join e in context.AlertEvents on u.UserID equals e.UserId
                               where e.UserId == UserID
                               select e;

            return qryFollowers.OrderByDescending(e => e.EventDate).Take(20).ToList();

        }
        public List<CalibrationEvent> GetFollowerCalibraionEvents(int UserID)
        {
            var context = GetContext();
            var qryFollowers = from u in context.Users
                               join e in context.CalibrationEvents on u.UserID equals e.UserId
                               where e.UserId == UserID
                               select e;

            return qryFollowers.OrderByDescending(e => e.EventDate).Take(20).ToList();
        }


        /// <summary>
        /// Queries events for timeline page.
        /// </summary>
        public List<Event> GetFollowingUserSensorGlucose(int UserID, DateTime startDate, DateTime endDate, bool activeOnly = true, bool validDataOnly = true, DrillDownFilter drillDownFilter = null)
        {
            var context = GetContext(); 
            // The upper bound is exclusive, so adding a day includes the whole end day when
            // endDate is at midnight. If endDate carries a time of day, the window runs 24 hours
            // past that time instead.
            var adjustedEndDate = endDate.AddDays(1);

            // A false activeOnly or validDataOnly makes its clause true for every row, so that
            // filter drops out; rows whose Value is 65535 are always excluded. The results come
            // back ascending by EventDate.
            List<Event> results = context.Events.Where(e => e.UserId == UserID 
                                                            && e.Value != 65535 
                                                            && e.EventDate >= startDate 
                                                            && e.EventDate < adjustedEndDate
                                                            && (!activeOnly || false == e.Deleted)
                                                            && (!validDataOnly || (bool)e.IsValid)).OrderBy(e => e.EventDate).ToList();


            return results;
        }


        public IQueryable<Event> GetQueryableEvents(User user, int? patientID, DateTime startDate, DateTime endDate, bool activeOnly = true, bool validDataOnly = true, DrillDownFilter drillDownFilter = null)
        {
            var context = GetContext(); //create context outside so it doesn't dispose as the result returns

            var adjustedEndDate = endDate.AddDays(1);
            // patientID, when given, selects whose events are read; the report settings below
            // still come from the calling user.
            var returnVal = context.Events.Where(e => e.UserId == (patientID ?? user.UserID)
                                                            && e.Value != 65535
                                                            && e.EventDate >= startDate
                                                            && e.EventDate < adjustedEndDate);

            // The calling user's own report settings; a user with none gets no type filter.
            var userSetting = context.UserSettings.FirstOrDefault(s => s.UserId == user.UserID) ?? new UserSetting();
            // The cast to ushort keeps only the low 16 bits of the stored setting, so only 16 type
            // indexes can be expressed.
            var bm = new BitMask((ushort)userSetting.ReportEventTypes);
            if (userSetting.ReportEventTypes != TurinEnumerations.AllEventTypes())
            {
                // one or more event types are desilected user does not want to see in his 12 hour report.
                var eventTypeList = bm.GetActiveIndexes();
                // An empty index list adds no filter, which leaves every type in place rather than
                // returning nothing.
                if (eventTypeList.Count > 0)
                {
                    // Entity Framework translates Contains on the captured list into an IN clause
                    // over EventTypeID.
                    returnVal = returnVal.Where(u => eventTypeList.Contains(u.EventTypeID));
                }
            }
            if (validDataOnly)
            {
                returnVal = returnVal.Where(u => (bool)u.IsValid);
            }
            if (activeOnly)
            {
                // When the drill-down asks for hidden rows only, the not-deleted clause is
                // skipped. Applying both would combine Deleted == false with Deleted == true and
                // return no rows.
                if (drillDownFilter == null || false == drillDownFilter.FilterHiddenOnly)
                {
                    returnVal = returnVal.Where(u => false == u.Deleted);
                }
            }
            
            //Apply Drill down filter.
            if (drillDownFilter != null)
            {
                // Each drill-down mask is ANDed onto the earlier clauses. A type mask here narrows
                // whatever the user-setting type filter already allowed, so the result is the
                // intersection of the two.
                if (drillDownFilter.FilterEventType != 0)
                {
                    var bm1 = new BitMask((ushort)drillDownFilter.FilterEventType);
                    var eventTypeList = bm1.GetActiveIndexes();
                    if (eventTypeList.Count > 0)
                    {
                        returnVal = returnVal.Where(u => eventTypeList.Contains(u.EventTypeID));
                    }
                }
                if (drillDownFilter.FilterTimePeriod != 0)
                {
                    var bm2 = new BitMask((ushort)drillDownFilter.FilterTimePeriod);
                    var timePeriodList = bm2.GetActiveIndexes();
                    if (timePeriodList.Count > 0)
                    {
                        returnVal = returnVal.Where(u => timePeriodList.Contains(u.TimePeriodID));
                    }
                }
                if (drillDownFilter.FilterSubType != 0)
                {
                    var bm3 = new BitMask((ushort)drillDownFilter.FilterSubType);
                    var subTypeList = bm3.GetActiveIndexes();
                    if (subTypeList.Count > 0)
                    {
                        // A null subtype is compared as 0, so such rows pass only when index 0 is
                        // set in the subtype mask.
                        returnVal = returnVal.Where(u => subTypeList.Contains(u.EventSubTypeID ?? 0));
                    }
                }
                if (drillDownFilter.FilterHiddenOnly)
                {
                    returnVal = returnVal.Where(u => u.Deleted);
                }
            }

            // Ordering is applied last so that it wraps every filter chosen above.
            returnVal = returnVal.OrderBy(e => e.EventDate);

            return returnVal;
        }


        public IQueryable<AdminMonitor> GetAdminMonitoringResults(User user, int? patientID, DateTime startDate, DateTime endDate, bool activeOnly = true, bool validDataOnly = true, DrillDownFilter drillDownFilter = null)
        {
            var context = GetContext(); //create context outside so it doesn't dispose as the result returns

            // The three cutoffs are computed once from local time before the query and enter the
            // SQL as parameters, so every count in a result shares the same "now".
            var dtDay = DateTime.Now.AddDays(-1);
            var dtWeek = DateTime.Now.AddDays(-7);
            var dtThreeDays = DateTime.Now.AddDays(-3);

            // For each user, the query picks the type 10 or type 3 event whose date equals that
            // user's latest such date. Two events sharing that latest date produce two rows for
            // the user.
            var returnVal = from e in context.Events
                            join u in context.Users on e.UserId equals u.UserID
                            where (e.EventTypeID == 10 || e.EventTypeID == 3)
                                  && e.EventDate == context.Events.Where(e1 => e1.UserId == u.UserID
                                                                    && (e1.EventTypeID == 10 || e1.EventTypeID == 3)).Select(e1 => e1.EventDate).Max()
                            select new AdminMonitor()
                            {
                                UserID = u.UserID,
                                Email = u.Email,
                                TransmitterID = u.TransmitterID,
                                SensorID = u.SensorID,
                                EventDate = e.EventDate,
                                TotalCnt = context.Events.Where(e2 => (e2.EventTypeID == 10
                                                                    || e2.EventTypeID == 3)
                                                                    && e2.UserId == u.UserID).Select(e2 =>e2.EventTypeID).Count(),
                                DailyCnt = context.Events.Where(e3 => e3.EventTypeID == 10
                                                                    && e3.UserId == u.UserID
                                                                    && e3.EventDate >= dtDay).Select(e3 =>e3.EventTypeID).Count(),
                                DailyCnt_Susp = context.Events.Where(e3 => e3.EventTypeID == 3
                                                                    && e3.UserId == u.UserID
                                                                    && e3.EventDate >= dtDay
                                                                    && e3.DeviceID == u.SensorID).Select(e3 => e3.EventTypeID).Count(),
                                ThreeDayCnt = context.Events.Where(e5 => (e5.EventTypeID == 10
                                                                    || e5.EventTypeID == 3)
                                                                    && e5.UserId == u.UserID
                                                                    && e5.EventDate >= dtThreeDays
                                                                    && e5.DeviceID == u.SensorID).Select(e5 => e5.EventTypeID).Count(),
                                LastSyncDate = context.Events.Where(e5 => e5.UserId == u.UserID).Select(e5 => e5.CreatedDate).Max(),
                                WeeklyCnt = context.Events.Where(e4 => (e4.EventTypeID == 10
                                                                    || e4.EventTypeID == 3)
                                                                    && e4.UserId == u.UserID
                                                                    && e4.EventDate >= dtWeek).Select(e4 =>e4.EventTypeID).Count()
                            };

            return returnVal;
        }

        public DateTime? GetLastEventDate(int userID, string deviceName, string deviceID)
        {
            using (var context = GetContext())
            {
                try
                {
                    // First throws when the user has no events from this device, which the catch
                    // below maps to null.
                    DateTime returnVal = 
                    (from e in context.Events
                                 where e.UserId == userID
                                       && e.DeviceID == deviceID
                                 orderby e.EventDate descending
                                 select e.EventDate).First();

                    return returnVal;
                }
                catch
                {
                    return null;
                }
            }
        }
       
     
        /// <summary>
        /// Returns one slot per event family: [0] type 1, [1] type 3, [2] types 5 to 8, [3] type 9.
        /// Each slot holds the highest RecordNumber for that family plus one, or null if the family
        /// has no numbered events.
        /// </summary>
        public int?[] GetDeviceResumePoints(int userID, string pw, string deviceName, string deviceID)
        {
            int?[] returnVal = new int?[4];

            var userManager = new UserManager();
            // Credentials are checked before any event data is read; a failed check throws a plain
            // Exception rather than returning empty slots.
            if (!userManager.VerifyPasswordHash(userID, pw))
            {
                throw new Exception("GetDeviceResumePoints : Invalid user credentials");
            }

            using (var context = GetContext())
            {
                // The query is only composed here. Each FirstOrDefault below runs it separately
                // with its own type filter, and the descending order makes the first row the
                // highest record.
                var events = from e in context.Events
                             where e.UserId == userID
                                   && e.DeviceID == deviceID
                                   && e.RecordNumber != null
                             orderby e.RecordNumber descending
                             select e;

               // Example: if the highest type 1 RecordNumber is 41, slot 0 becomes 42. With no
               // matching row, FirstOrDefault on int? gives null.
               returnVal[0] = (from e in events
                                where e.EventTypeID == 1
                                select e.RecordNumber+1).FirstOrDefault();
               returnVal[1] = (from e in events
                               where e.EventTypeID == 3
                               select e.RecordNumber + 1).FirstOrDefault();
               int[] patientEventTypeIDs = new int[] 
               {
                    6,
                    7,
                    8,
                    5
               };
               returnVal[2] = (from e in events
                               where patientEventTypeIDs.Contains(e.EventTypeID)
                               select e.RecordNumber + 1).FirstOrDefault();
               returnVal[3] = (from e in events
                               where e.EventTypeID == 9
                               select e.RecordNumber + 1).FirstOrDefault();
            }
         
            return returnVal;
        }

        public string GetEventAsString(Event ev)
        {
            // ToShortDateString and ToShortTimeString follow the current culture, so the text
            // differs between machines with different regional settings.
            string returnVal = string.Format("Type: {0}, SubType: {1}, Intensity: {2}, Date: {3}, Time: {4}, Value: {5}, Hidden: {6}",
                                             ev.EventTypeID, ev.EventSubTypeID, ev.Intensity, ev.EventDate.ToShortDateString(), ev.EventDate.ToShortTimeString(), ev.Value, ev.Deleted);
            return returnVal;
        }
             
 
        public void UpdateEvent(Event ev, bool logChanges = false)
        {

        }



        public void CreateCalibrationEvent(CalibrationEvent ev)
        {
            using (var context = GetContext())
            {
                // The passed object itself is modified, so after the call the caller can read the
                // new CalibrationEventID and stamps.
                ev.CreatedDate = DateTime.Now;
                ev.CreatedBy = string.Empty;

                if (ev.DeviceID == null)
                {
                    ev.DeviceID = TurinDeviceID;
                }

                ev.CalibrationEventID = Guid.NewGuid();
                context.CalibrationEvents.Add(ev);
                context.SaveChanges();
            }
        }

        public void CreatePatientEvent(PatientEvent ev)
        {
            using (var context = GetContext())
            {
                ev.CreatedDate = DateTime.Now;
                ev.CreatedBy = string.Empty;

                if (ev.DeviceID == null)
                {
                    ev.DeviceID = TurinDeviceID;
                }

                ev.PatientEventID = Guid.NewGuid();
                context.PatientEvents.Add(ev);
                context.SaveChanges();
            }
        }

        public void CreateAlertEvent(AlertEvent ev)
        {
            using (var context = GetContext())
            {
                ev.CreatedDate = DateTime.Now;
                ev.CreatedBy = string.Empty;

                if (ev.DeviceID == null)
                {
                    ev.DeviceID = TurinDeviceID;
                }

                ev.AlertEventID = Guid.NewGuid();
                context.AlertEvents.Add(ev);
                context.SaveChanges();
            }
        }


        /// <summary>
        /// The event row and its raw-data row are added to the same context and written by one
        /// SaveChanges. The raw-data row is linked through the EventID assigned just before.
        /// </summary>
        public void CreateEvent(Event ev, byte[] rawData)
        {
            using (var context = GetContext())
            {
                ev.CreatedDate = DateTime.Now;
                ev.CreatedBy = string.Empty;

                if (ev.DeviceID == null)
                {
                    ev.DeviceID = TurinDeviceID;
                }

                ev.EventID = Guid.NewGuid();
                context.Events.Add(ev);
                Event_RawData eRawData = new Event_RawData();
                eRawData.RawDataID = Guid.NewGuid();
                eRawData.EventID = ev.EventID;
                eRawData.RawData = rawData;
                context.Event_RawDatas.Add(eRawData);
                context.SaveChanges();
            }
        }
    }
}
