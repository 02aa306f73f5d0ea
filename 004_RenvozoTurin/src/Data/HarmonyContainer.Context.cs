/*
 * Database-first counterpart of EversenseHarmony over the HarmonyContainer connection. It has more
 * sets, among them the Master_ lookup tables, Config, UtilityLog and DataShare, plus wrappers for
 * five stored procedures. Its model comes from the metadata named in the connection string, not
 * from code. Because OnModelCreating throws, the context works only when the config entry is an
 * Entity Framework metadata connection string. Each wrapper passes its call to the underlying
 * ObjectContext and returns the rows as an ObjectResult of the matching result class.
 */
namespace Renvozo.Turin.Data
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;

    public class HarmonyContainer : DbContext
    {
        public HarmonyContainer()
            : base("name=HarmonyContainer")
        {
        }
    
        /// <summary>
        /// EF reaches this only when it tries to build a Code First model, which happens when the
        /// connection string has no model metadata. Throwing here keeps EF from quietly building a
        /// model from the classes, which would not match the mapped database.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<C__MigrationHistory> C__MigrationHistory { get; set; }
        public virtual DbSet<Address> Addresses { get; set; }
        public virtual DbSet<AddressType> AddressTypes { get; set; }
        public virtual DbSet<App> Apps { get; set; }
        public virtual DbSet<Clinic> Clinics { get; set; }
        public virtual DbSet<Comment> Comments { get; set; }
        public virtual DbSet<CurrentValue> CurrentValues { get; set; }
        public virtual DbSet<DeactivatedUsersLog> DeactivatedUsersLogs { get; set; }
        public virtual DbSet<Physician> Physicians { get; set; }
        public virtual DbSet<ReportMaster> ReportMasters { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<Sensor> Sensors { get; set; }
        public virtual DbSet<SnoozeSetting> SnoozeSettings { get; set; }
        public virtual DbSet<Transmitter> Transmitters { get; set; }
        public virtual DbSet<UserClaim> UserClaims { get; set; }
        public virtual DbSet<UserLogin> UserLogins { get; set; }
        public virtual DbSet<UserReportPref> UserReportPrefs { get; set; }
        public virtual DbSet<UserTxMap> UserTxMaps { get; set; }
        public virtual DbSet<UserProfile> UserProfiles { get; set; }
        public virtual DbSet<GCMRegistration> GCMRegistrations { get; set; }
        public virtual DbSet<AlertEvent_RawData> AlertEvent_RawData { get; set; }
        public virtual DbSet<CalibrationEvent_RawData> CalibrationEvent_RawData { get; set; }
        public virtual DbSet<Event_RawData> Event_RawData { get; set; }
        public virtual DbSet<Master_EventType> Master_EventType { get; set; }
        public virtual DbSet<Master_HealthEventType> Master_HealthEventType { get; set; }
        public virtual DbSet<Master_InsulinEventType> Master_InsulinEventType { get; set; }
        public virtual DbSet<Master_IntensityEventType> Master_IntensityEventType { get; set; }
        public virtual DbSet<Master_MealEventType> Master_MealEventType { get; set; }
        public virtual DbSet<PatientEvent_RawData> PatientEvent_RawData { get; set; }
        public virtual DbSet<AlertEvent> AlertEvents { get; set; }
        public virtual DbSet<CalibrationEvent> CalibrationEvents { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<PatientEvent> PatientEvents { get; set; }
        public virtual DbSet<Care_Followers> Care_Followers { get; set; }
        public virtual DbSet<Config> Configs { get; set; }
        public virtual DbSet<UtilityLog> UtilityLogs { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Audit> Audits { get; set; }
        public virtual DbSet<DataShare> DataShares { get; set; }
        public virtual DbSet<UserSetting> UserSettings { get; set; }
    
        /// <summary>
        /// The procedure runs when ExecuteFunction is called. The returned ObjectResult can be
        /// enumerated only once, so callers that need the rows twice must first copy them into a
        /// list.
        /// </summary>
        public virtual ObjectResult<sp_GetDashBoardList_Result> sp_GetDashBoardList()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_GetDashBoardList_Result>("sp_GetDashBoardList");
        }
    
        public virtual ObjectResult<sp_GetDashboardReportList_Result> sp_GetDashboardReportList()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_GetDashboardReportList_Result>("sp_GetDashboardReportList");
        }
    
        public virtual ObjectResult<sp_GetEvent_Result> sp_GetEvent(string eventID)
        {
            // A null eventID still produces an EventID parameter, typed as string but with no
            // value, so the procedure receives a database NULL instead of the parameter being left
            // out.
            var eventIDParameter = eventID != null ?
                new ObjectParameter("EventID", eventID) :
                new ObjectParameter("EventID", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_GetEvent_Result>("sp_GetEvent", eventIDParameter);
        }
    
        public virtual ObjectResult<sp_GetEvents_Result> sp_GetEvents()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_GetEvents_Result>("sp_GetEvents");
        }
    
        public virtual ObjectResult<sp_GetUserEvent_Result> sp_GetUserEvent(Nullable<int> userID)
        {
            // Nulls are handled as in sp_GetEvent: an empty userID sends a NULL of type int. For
            // example, sp_GetUserEvent(null) and sp_GetUserEvent(5) both call the procedure with
            // exactly one UserID parameter.
            var userIDParameter = userID.HasValue ?
                new ObjectParameter("UserID", userID) :
                new ObjectParameter("UserID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_GetUserEvent_Result>("sp_GetUserEvent", userIDParameter);
        }
    }
}
