using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Renvozo.Turin.BLL;
using Renvozo.Turin.Data;
using Renvozo.Turin.Model;
using Renvozo.Turin.Model.Enumerations;
using Xunit;

namespace Renvozo.Turin.Tests.Data
{
    /// <summary>
    /// A test that needs SQLite: the only served native SQLite.Interop.dll is x86-64, so it is
    /// skipped on other machines.
    /// </summary>
    public sealed class SQLiteFactAttribute : FactAttribute
    {
        public SQLiteFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                Skip = "SQLite.Interop.dll of Stub.System.Data.SQLite.Core.NetStandard is x86-64 only";
            }
        }
    }

    /// <summary>
    /// The managers against a fresh SQLite file per test, made from the shipped EversenseHarmony.sql;
    /// App.config names it as |DataDirectory|EversenseHarmony.db.
    /// </summary>
    public class DataLayerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "eh-" + Guid.NewGuid().ToString("N"));

        public DataLayerTests()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                return;
            }
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EversenseHarmony.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "EversenseHarmony.db")))
            using (var command = new SQLiteCommand(schema, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static User NewUser(string email, string passwordHash = null)
        {
            var user = new User { UserName = email, Email = email, PasswordHash = passwordHash, Active = true, LookupURL = Guid.NewGuid() };
            new UserManager().CreateUser(user);
            return user;
        }

        private static void NewSettings(int userId, int low, int high)
        {
            var userManager = new UserManager();
            var setting = new UserSetting { UserId = userId };
            userManager.SetDefaultValues(setting);
            setting.GlucoseLowThreshold = low;
            setting.GlucoseHighThreshold = high;
            userManager.InsertUpdateUserSettings(setting);
        }

        private static Event Upload(int userId, int type, int? record, int value, string deviceId = "TX1", bool valid = true)
        {
            var ev = new Event { UserId = userId, EventTypeID = type, RecordNumber = record, Value = value, DeviceID = deviceId, IsValid = valid, EventDate = new DateTime(2021, 3, 4, 10, 0, 0) };
            new EventManager().CreateEvent(ev, new byte[] { 0x10, (byte)value, 0xFF });
            return ev;
        }

        [SQLiteFact]
        public void CreateUser_StoresTheUser_AndRefusesADuplicateEmail()
        {
            User user = NewUser("ann@example.org");

            Assert.True(user.UserID > 0);
            Assert.Equal("ann@example.org", new UserManager().GetUserByEmailActiveInactive("ANN@example.org").Email);
            Assert.Throws<DuplicateUserEmailException>(() => NewUser("ann@example.org"));
        }

        [SQLiteFact]
        public void HashPassword_VerifiesTheRightPasswordOnly()
        {
            User user = NewUser("bob@example.org", UserManager.HashPassword("s3cret!"));
            string stored = new UserManager().GetUserByID(user.UserID).PasswordHash;

            Assert.True(UserManager.VerifyHashedPassword(stored, "s3cret!"));
            Assert.False(UserManager.VerifyHashedPassword(stored, "s3cret?"));
        }

        [SQLiteFact]
        public void VerifyLogin_ComparesTheStoredHashOfEmailAndPassword()
        {
            NewUser("cy@example.org", Renvozo.Turin.Utility.SHA256.EncryptToString("cy@example.org", "pw1"));

            Assert.True(new UserManager().VerifyLogin("cy@example.org", "pw1"));
            Assert.False(new UserManager().VerifyLogin("cy@example.org", "pw2"));
        }

        [SQLiteFact]
        public void InsertUpdateUserSettings_InsertsThenUpdatesTheOneRow()
        {
            User user = NewUser("dee@example.org");
            NewSettings(user.UserID, 80, 140);
            Assert.Equal(80, new UserManager().GetUserPrefsByID(user.UserID).Single().GlucoseLowThreshold);
            new UserManager().InsertUpdateUserSettings(new UserSetting { UserId = user.UserID, GlucoseLowThreshold = 90, GlucoseHighThreshold = 160, GlucoseUnitOfMeasureID = 2 });

            UserPreferences prefs = new UserManager().GetUserPrefsByID(user.UserID).Single();
            Assert.Equal(90, prefs.GlucoseLowThreshold);
            Assert.Equal(160, prefs.GlucoseHighThreshold);
            Assert.Equal("mmol/l", prefs.Units);
        }

        [SQLiteFact]
        public void CreateEvent_StoresRawData_AndQueriesReturnOnlyValidEventsOfTheChosenTypes()
        {
            User user = NewUser("eve@example.org");
            Event stored = Upload(user.UserID, 1, 7, 123);
            Upload(user.UserID, 1, 8, 99, valid: false);

            Event read = new EventManager().GetEventByID(stored.EventID);
            Assert.Equal(123, read.Value);
            using (var context = new EversenseHarmony())
            {
                Assert.Equal(new byte[] { 0x10, 123, 0xFF }, context.Event_RawDatas.Single(r => r.EventID == stored.EventID).RawData);
            }
            var events = new EventManager().GetQueryableEvents(user, null, new DateTime(2021, 3, 4), new DateTime(2021, 3, 4)).ToList();
            Assert.Equal(stored.EventID, events.Single().EventID);
            Assert.Equal(stored.EventID, new EventManager().GetFollowingUserSensorGlucose(user.UserID, new DateTime(2021, 3, 4), new DateTime(2021, 3, 4)).Single().EventID);

            // The user's report settings keep only event type 3 (bit 3).
            Event bloodGlucose = Upload(user.UserID, 3, 9, 140);
            new UserManager().InsertUpdateUserSettings(new UserSetting { UserId = user.UserID, ReportEventTypes = 1 << 2 });
            events = new EventManager().GetQueryableEvents(user, null, new DateTime(2021, 3, 4), new DateTime(2021, 3, 4)).ToList();
            Assert.Equal(bloodGlucose.EventID, events.Single().EventID);
        }

        [SQLiteFact]
        public void GetDeviceResumePoints_GivesNextRecordPerKind_ForTheRightCredentials()
        {
            User user = NewUser("fay@example.org", "AB-CD-EF");
            Upload(user.UserID, 1, 41, 100);
            Upload(user.UserID, 1, 44, 101);
            Upload(user.UserID, 3, 43, 102);
            Upload(user.UserID, 9, 5, 103, "OTHER");

            Assert.Equal(new int?[] { 45, 44, null, null }, new EventManager().GetDeviceResumePoints(user.UserID, "ABCDEF", "Transmitter", "TX1"));
            Assert.Throws<Exception>(() => new EventManager().GetDeviceResumePoints(user.UserID, "ABCDEE", "Transmitter", "TX1"));
        }

        [SQLiteFact]
        public void InsertUpdateTransmitter_UpdatesByUserAndSerial_AndParsesItsAlerts()
        {
            User user = NewUser("gus@example.org");
            var manager = new TransmitterManager();
            var tx = new Transmitter { UserId = user.UserID, TransmitterSNo = "TX100", StartCalibrationPhaseDT = new DateTime(2021, 1, 1), SamplingInterval = 5 };
            manager.SetDefaultValues(tx);
            manager.InsertUpdateTransmitter(tx);
            Guid key = tx.TransmitterID;
            tx = new Transmitter { UserId = user.UserID, TransmitterSNo = "TX100", StartCalibrationPhaseDT = new DateTime(2021, 1, 2), SamplingInterval = 5 };
            manager.SetDefaultValues(tx);
            tx.TransmitterName = "Arm band";
            tx.LastFaultCritical = "2021-01-02 03:04:05,2;2021-01-03 00:00:00,15";
            manager.InsertUpdateTransmitter(tx);

            Assert.Equal(key, tx.TransmitterID);
            Assert.Equal("TX100", new UserManager().GetUserByID(user.UserID).TransmitterID);
            Assert.Equal("Arm band", manager.GetTransmitterByID(user.UserID).Single().TxName);
            Assert.Equal(new[] { "Battery Empty", "High Glucose" }, manager.GetTransmitterAlertsByID(user.UserID).Select(a => a.AlertName));
        }

        [SQLiteFact]
        public void InsertUpdateSensor_MakesTheLastSensorCurrent()
        {
            User user = NewUser("hal@example.org");
            var manager = new SensorManager();
            foreach (string serial in new[] { "SN1", "SN2", "SN1", "SN2" })
            {
                var sn = new Sensor { UserId = user.UserID, InsertionDateTime = new DateTime(2021, 2, 1) };
                manager.SetDefaultValues(sn);
                sn.SensorSerialNo = serial;
                sn.SensorMEP = "1,2,3,4,5";
                manager.InsertUpdateSensor(sn);
            }

            Assert.Equal("SN2", new UserManager().GetUserByID(user.UserID).SensorID);
            Assert.Equal("SN1", manager.GetAllSensorByID(user.UserID).Single().SensorSerialNo);
            Assert.Equal("SN2", manager.GetSensorByID(user.UserID).Single().SensorSerialNo);
        }

        [SQLiteFact]
        public void UploadUserProfilePic_InsertsThenReplacesThePicture()
        {
            User user = NewUser("ivy@example.org");

            Assert.True(UserProfileManager.UploadUserProfilePic(user.UserID, "aGVsbG8="));
            Assert.True(UserProfileManager.UploadUserProfilePic(user.UserID, "d29ybGQ="));
            using (var context = new EversenseHarmony())
            {
                Assert.Equal("d29ybGQ=", context.UserProfiles.Single(p => p.UserId == user.UserID).ProfilePic);
            }
        }

        [SQLiteFact]
        public void FollowerGCMRegIDs_JoinActiveFollowersWithTheirRegistrations()
        {
            User patient = NewUser("jo@example.org");
            User follower = NewUser("kim@example.org");
            User removed = NewUser("lee@example.org");
            using (var context = new EversenseHarmony())
            {
                context.Care_Followers.Add(new Care_Followers { FollowerID = Guid.NewGuid(), UserId = patient.UserID, FollowerUserID = follower.UserID, Status = (int)AssociationState.Active });
                context.Care_Followers.Add(new Care_Followers { FollowerID = Guid.NewGuid(), UserId = patient.UserID, FollowerUserID = removed.UserID, Status = 0 });
                context.SaveChanges();
            }
            Assert.True(UserTxMapManager.UploadUserGCMRegID(follower.UserID, "PHONE1", "REG-OLD"));
            Assert.True(UserTxMapManager.UploadUserGCMRegID(follower.UserID, "PHONE1", "REG-1"));
            Assert.True(UserTxMapManager.UploadUserGCMRegID(removed.UserID, "PHONE2", "REG-2"));

            GCMRegistrationModel reg = new UserTxMapManager().GetMyFollowerGCMRegIDs(patient.UserID).Single();
            Assert.Equal(follower.UserID, reg.UserID);
            Assert.Equal("REG-1", reg.DeviceGCMRegCode);
            Assert.Equal("PHONE1", reg.DeviceSerialNumber);
            Assert.Empty(new UserTxMapManager().GetUserGCMRegIDsByFollowerID(patient.UserID, removed.UserID));
        }

        [SQLiteFact]
        public void GlucoseTargets_UseThePatientsStoredThresholds()
        {
            User user = NewUser("max@example.org");
            User patient = NewUser("ned@example.org");
            NewSettings(user.UserID, 80, 140);
            NewSettings(patient.UserID, 100, 180);
            Func<int, Event> ev = value => new Event { Value = value };

            Assert.Equal(GlucoseTarget.Below, Statistics.GetGlucoseTarget(ev(90), user, patient));
            Assert.Equal(GlucoseTarget.Normal, Statistics.GetGlucoseTarget(ev(150), user, patient));
            Assert.Equal(GlucoseTarget.Above, Statistics.GetGlucoseTarget(ev(150), user, null));
            Assert.Equal(new[] { GlucoseTarget.Below, GlucoseTarget.BelowBetween, GlucoseTarget.Normal, GlucoseTarget.AboveBetween, GlucoseTarget.Above },
                new[] { 60, 90, 150, 190, 200 }.Select(v => Statistics.GetGlucoseTargetForDistributionRpt(ev(v), user, patient)).ToArray());
        }
    }
}
