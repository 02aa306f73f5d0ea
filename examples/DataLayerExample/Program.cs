using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Renvozo.Turin.BLL;
using Renvozo.Turin.Data;

namespace DataLayerExample
{
    /// <summary>
    /// Makes a new SQLite database beside the exe from EversenseHarmony.sql, creates a user with default
    /// settings, stores two uploaded events with their raw bytes and reads the device's resume points back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string database = Path.Combine(folder, "DataLayerExample.db");
            File.Delete(database);
            using (var connection = new SQLiteConnection("Data Source=" + database))
            using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(folder, "EversenseHarmony.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            var users = new UserManager();
            var user = new User { UserName = "pat@example.org", Email = "pat@example.org", PasswordHash = "3F-A2-19-C4", Active = true, LookupURL = Guid.NewGuid() };
            users.CreateUser(user);
            var setting = new UserSetting { UserId = user.UserID };
            users.SetDefaultValues(setting);
            users.InsertUpdateUserSettings(setting);
            var prefs = users.GetUserPrefsByID(user.UserID).Single();
            Console.WriteLine("user {0} {1}: target {2}-{3} {4}, alerts {5}/{6}", user.UserID, user.Email,
                prefs.GlucoseLowThreshold, prefs.GlucoseHighThreshold, prefs.Units, prefs.GlucoseAlertLowThreshold, prefs.GlucoseAlertHighThreshold);

            var events = new EventManager();
            var uploads = new[]
            {
                new { Type = 1, Record = 41, Value = 123, Raw = new byte[] { 0x01, 0x29, 0x00, 0x7B, 0x00 } },
                new { Type = 3, Record = 12, Value = 0, Raw = new byte[] { 0x03, 0x0C, 0x00, 0x00, 0x00 } }
            };
            foreach (var upload in uploads)
            {
                var ev = new Event { UserId = user.UserID, DeviceID = "TX-0001", EventTypeID = upload.Type, RecordNumber = upload.Record, Value = upload.Value, IsValid = true, EventDate = DateTime.Now };
                events.CreateEvent(ev, upload.Raw);
                Console.WriteLine("event {0} record {1}, raw {2}: {3}", ev.EventID, ev.RecordNumber, BitConverter.ToString(upload.Raw),
                    events.GetEventAsString(events.GetEventByID(ev.EventID)));
            }

            int?[] resume = events.GetDeviceResumePoints(user.UserID, "3FA219C4", "Transmitter", "TX-0001");
            Console.WriteLine("resume points for TX-0001: " + string.Join(", ", resume.Select(r => r.HasValue ? r.ToString() : "none")));
        }
    }
}
