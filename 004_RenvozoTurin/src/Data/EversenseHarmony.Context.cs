/*
 * Entity Framework Code First context over the EversenseHarmony connection. Each DbSet property
 * exposes one table, and OnModelCreating adds the relationships, fixed-length columns and keys
 * that EF's conventions would not infer. EF builds the model once per context type on first use
 * and caches it, so the fluent setup runs once rather than per instance. Every relationship
 * configured here turns cascade delete off, so dependent rows must be removed or repointed before
 * their principal row is deleted.
 */
namespace Renvozo.Turin.Data
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class EversenseHarmony : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF read the connection string from the application config file.
        /// It throws if no entry called EversenseHarmony exists, instead of falling back to a
        /// database named after the context.
        /// </summary>
        public EversenseHarmony()
            : base("name=EversenseHarmony")
        {
        }
    
        public virtual DbSet<C__MigrationHistory> C__MigrationHistory { get; set; }
        public virtual DbSet<Address> Addresses { get; set; }
        public virtual DbSet<AddressType> AddressTypes { get; set; }
        public virtual DbSet<AlertEvent> AlertEvents { get; set; }
        public virtual DbSet<App> Apps { get; set; }
        public virtual DbSet<Audit> Audits { get; set; }
        public virtual DbSet<CalibrationEvent> CalibrationEvents { get; set; }
        public virtual DbSet<Care_Followers> Care_Followers { get; set; }
        public virtual DbSet<Clinic> Clinics { get; set; }
        public virtual DbSet<Comment> Comments { get; set; }
        public virtual DbSet<CurrentValue> CurrentValues { get; set; }
        public virtual DbSet<DeactivatedUsersLog> DeactivatedUsersLogs { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<PatientEvent> PatientEvents { get; set; }
        public virtual DbSet<Physician> Physicians { get; set; }
        public virtual DbSet<ReportMaster> ReportMasters { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<Sensor> Sensors { get; set; }
        public virtual DbSet<SnoozeSetting> SnoozeSettings { get; set; }
        public virtual DbSet<Transmitter> Transmitters { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<UserClaim> UserClaims { get; set; }
        public virtual DbSet<UserLogin> UserLogins { get; set; }
        public virtual DbSet<UserProfile> UserProfiles { get; set; }
        public virtual DbSet<UserReportPref> UserReportPrefs { get; set; }
        public virtual DbSet<UserSetting> UserSettings { get; set; }
        public virtual DbSet<UsersInRole> UsersInRoles { get; set; }
        public virtual DbSet<UserTxMap> UserTxMaps { get; set; }
        public virtual DbSet<GCMRegistration> GCMRegistrations { get; set; }
        public virtual DbSet<PatientEvent_RawData> PatientEvent_RawDatas { get; set; }
        public virtual DbSet<AlertEvent_RawData> AlertEvent_RawDatas { get; set; }
        public virtual DbSet<CalibrationEvent_RawData> CalibrationEvent_RawDatas { get; set; }
        public virtual DbSet<Event_RawData> Event_RawDatas { get; set; }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Clinics and Physicians each require an Address through their own foreign key column,
            // so one Address can be the principal in two separate relationships. With cascade off,
            // deleting an Address that a Clinic still uses fails instead of removing the Clinic.
            modelBuilder.Entity<Address>()
                .HasMany(e => e.Clinics)
                .WithRequired(e => e.Address)
                .HasForeignKey(e => e.ClinicAddressID)
                .WillCascadeOnDelete(false);
    
            modelBuilder.Entity<Address>()
                .HasMany(e => e.Physicians)
                .WithRequired(e => e.Address)
                .HasForeignKey(e => e.PhysicianAddressID)
                .WillCascadeOnDelete(false);
    
            // No HasForeignKey is given here, so EF picks the foreign key on Address by its naming
            // convention.
            modelBuilder.Entity<AddressType>()
                .HasMany(e => e.Addresses)
                .WithRequired(e => e.AddressType)
                .WillCascadeOnDelete(false);
    
            // ConcurrencyID on AlertEvent, CalibrationEvent, Event and User is mapped to a
            // fixed-length column type rather than a variable-length one.
            modelBuilder.Entity<AlertEvent>()
                .Property(e => e.ConcurrencyID)
                .IsFixedLength();
    
            modelBuilder.Entity<CalibrationEvent>()
                .Property(e => e.ConcurrencyID)
                .IsFixedLength();
    
            modelBuilder.Entity<Event>()
                .Property(e => e.ConcurrencyID)
                .IsFixedLength();
    
            modelBuilder.Entity<ReportMaster>()
                .HasMany(e => e.UserReportPrefs)
                .WithRequired(e => e.ReportMaster)
                .WillCascadeOnDelete(false);
    
            modelBuilder.Entity<User>()
                .Property(e => e.ConcurrencyID)
                .IsFixedLength();
    
            modelBuilder.Entity<User>()
                .HasMany(e => e.UserClaims)
                .WithRequired(e => e.User)
                .WillCascadeOnDelete(false);
    
            modelBuilder.Entity<User>()
                .HasMany(e => e.UserLogins)
                .WithRequired(e => e.User)
                .WillCascadeOnDelete(false);

            // These keys must be set explicitly because FollowerID and CGID do not fit EF's Id or
            // TypeNameId key convention. Without these lines, building the model fails because no
            // key is defined for these two entities.
            modelBuilder.Entity<Care_Followers>().HasKey(e => e.FollowerID);
            modelBuilder.Entity<CurrentValue>().HasKey(e => e.CGID);
        }
    }
}
