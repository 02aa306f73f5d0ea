/*
 * Manages user accounts and their glucose settings through a data context obtained from
 * GetContext. Most methods open a fresh context in a using block, so returned entities are
 * detached and must be re-attached by UpdateUser, UpdateUserSetting or DeleteUser. Lookups throw
 * UserDoesNotExistException when no row matches, and the login and password helpers turn that into
 * false. Passwords are handled three ways: a PBKDF2 salted format (HashPassword and
 * VerifyHashedPassword), a helper hash keyed by email (VerifyLogin), and a direct string
 * comparison (VerifyPasswordHash).
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;
using System.Security.Cryptography;
using Renvozo.Turin.Data;
using Renvozo.Turin.Model;
using Renvozo.Turin.Model.Enumerations;
using Renvozo.Turin.Utility;

namespace Renvozo.Turin.BLL
{
	/// <summary>
	/// Inherits GetContext from EntityManager; no instance state is kept between calls, so each
	/// method stands alone.
	/// </summary>
	public class UserManager : EntityManager
	{
		/// <summary>
		/// Glucose threshold defaults; SetDefaultValues writes the same numbers as literals rather
		/// than reading these constants.
		/// </summary>
		protected const int DefaultUserLowTarget = 80;
		protected const int DefaultUserHighTarget = 140;
		protected const int DefaultUserAlertLowTarget = 70;
		protected const int DefaultUserAlertHighTarget = 240;
		protected const int DefaultUserAlarmLowTarget = 70;
		protected const int DefaultUserAlarmHighTarget = 200;

		/// <summary>
		/// Time-period defaults as whole-hour spans: PostBreakfast and PreLunch are both 12 hours,
		/// PostLunch and PreDinner both 18, PreBreakfast and Sleep both 6, and PostDinner is zero.
		/// </summary>
		protected readonly TimeSpan DefaultUserTimePeriodPreBreakfast = TimeSpan.FromHours(6d);
		protected readonly TimeSpan DefaultUserTimePeriodPostBreakfast = TimeSpan.FromHours(12d);
		protected readonly TimeSpan DefaultUserTimePeriodPreLunch = TimeSpan.FromHours(12d);
		protected readonly TimeSpan DefaultUserTimePeriodPostLunch = TimeSpan.FromHours(18d);
		protected readonly TimeSpan DefaultUserTimePeriodPreDinner = TimeSpan.FromHours(18d);
		protected readonly TimeSpan DefaultUserTimePeriodPostDinner = TimeSpan.FromHours(0d);
		protected readonly TimeSpan DefaultUserTimePeriodSleep = TimeSpan.FromHours(6d);

		public User GetUserByID(int userID, bool active = true)
		{
			using (var context = GetContext())
			{
				// SingleOrDefault returns null for no match but throws InvalidOperationException
				// if more than one row matches.
				var result = context.Users.Where((User u) => u.UserID == userID && u.Active == active).SingleOrDefault();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public List<User> GetUsers(bool active = true)
		{
			using (var context = GetContext())
			{
				var result = context.Users.Where((User u) => u.Active == active).Select((User u) => u).ToList();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public bool CheckForPasswordChange(int userID, bool active = true)
		{
			using (var context = GetContext())
			{
				var user = context.Users.Where((User u) => u.UserID == userID && u.Active == active).SingleOrDefault();
				if (user == null)
				{
					throw new UserDoesNotExistException();
				}
				return user.PasswordChanged;
			}
		}

		public bool UpdatePassword(int userID, string PasswordHash)
		{
			UserManager userManager = new UserManager();
			// Loads through a separate manager, so only an active user can have its password
			// changed; the detached entity is then saved by UpdateUser.
			User user = userManager.GetUserByID(userID);
			user.PasswordHash = PasswordHash;
			user.PasswordChanged = true;
			UpdateUser(user);
			// Reaching this line always yields true; failures surface only as exceptions.
			return true;
		}

		public List<UserPreferences> GetUserPrefsByID(int userID, bool active = true)
		{
			var source = from u in GetContext().UserSettings.Where((UserSetting u) => u.UserId == userID)
				select new UserPreferences
				{
					// Unit ID 1 maps to "mg/dl"; every other ID, including unknown ones, maps to
					// "mmol/l". Null RateOfChange and PredectiveMins become 0.
					Units = ((u.GlucoseUnitOfMeasureID == 1) ? "mg/dl" : "mmol/l"),
					UserID = u.UserId,
					GlucoseAlarmHighThreshold = u.GlucoseAlarmHighThreshold,
					GlucoseAlarmLowThreshold = u.GlucoseAlarmLowThreshold,
					GlucoseAlertHighThreshold = u.GlucoseAlertHighThreshold,
					GlucoseAlertLowThreshold = u.GlucoseAlertLowThreshold,
					GlucoseHighThreshold = u.GlucoseHighThreshold,
					GlucoseLowThreshold = u.GlucoseLowThreshold,
					RateOfChange = ((u.RateOfChange == null) ? 0.0 : ((double)u.RateOfChange)),
					PredectiveMins = ((u.PredectiveMins == null) ? 0 : ((int)u.PredectiveMins))
				};
			if (source == null)
			{
				throw new UserDoesNotExistException();
			}
			var userList = source.ToList();
			foreach (UserPreferences user in userList)
			{
				// Rounding runs after ToList on the materialized objects; for example, 0.125
				// becomes 0.13 because midpoints round away from zero.
				user.RateOfChange = Math.Round(user.RateOfChange, 2, MidpointRounding.AwayFromZero);
			}
			return userList;
		}

		public List<UserPreferences> GetUserSettingsByID_CareApp(int userID, bool active = true)
		{
			// Builds the same projection and rounding as GetUserPrefsByID.
			var source = from u in GetContext().UserSettings.Where((UserSetting u) => u.UserId == userID)
				select new UserPreferences
				{
					Units = ((u.GlucoseUnitOfMeasureID == 1) ? "mg/dl" : "mmol/l"),
					UserID = u.UserId,
					GlucoseAlarmHighThreshold = u.GlucoseAlarmHighThreshold,
					GlucoseAlarmLowThreshold = u.GlucoseAlarmLowThreshold,
					GlucoseAlertHighThreshold = u.GlucoseAlertHighThreshold,
					GlucoseAlertLowThreshold = u.GlucoseAlertLowThreshold,
					GlucoseHighThreshold = u.GlucoseHighThreshold,
					GlucoseLowThreshold = u.GlucoseLowThreshold,
					RateOfChange = ((u.RateOfChange == null) ? 0.0 : ((double)u.RateOfChange)),
					PredectiveMins = ((u.PredectiveMins == null) ? 0 : ((int)u.PredectiveMins))
				};
			if (source == null)
			{
				throw new UserDoesNotExistException();
			}
			var userList = source.ToList();
			foreach (UserPreferences user in userList)
			{
				user.RateOfChange = Math.Round(user.RateOfChange, 2, MidpointRounding.AwayFromZero);
			}
			return userList;
		}

		public User GetUserByEmail(string email, bool active = true)
		{
			using (var context = GetContext())
			{
				// Matches UserName, not Email, case-insensitively by upper-casing both sides; the
				// default finds only active users.
				var result = context.Users.Where((User u) => u.UserName.ToUpper() == email.ToUpper() && u.Active == active).SingleOrDefault();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public User GetUserByIDActiveInactive(int UserID)
		{
			using (var context = GetContext())
			{
				// Ignores the Active flag, so it finds both active and inactive users.
				var result = context.Users.Where((User u) => u.UserID == UserID).SingleOrDefault();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public User GetUserByEmailActiveInactive(string email)
		{
			using (var context = GetContext())
			{
				// Matches the Email column rather than UserName, case-insensitively, whatever the
				// Active flag.
				var result = context.Users.Where((User u) => u.Email.ToUpper() == email.ToUpper()).SingleOrDefault();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public List<Roles> GetUserRoleByEmail(string email, bool active = true)
		{
			// Resolving the ID first means an unknown or inactive email throws before any role
			// query runs.
			var userID = GetUserByEmail(email, active).UserID;
			using (var context = GetContext())
			{
				// Joins roles to the link table on role ID, then keeps rows whose UserId equals
				// the numeric user ID written as text.
				var query = context.Roles.Join(context.UsersInRoles, (Role r) => r.Id, (UsersInRole ur) => ur.RoleId, (Role r, UsersInRole ur) => new
				{
					r = r,
					ur = ur
				}).Where(joined => joined.ur.UserId == userID.ToString()).Select(joined => new Roles
				{
					RoleID = joined.r.Id,
					RoleName = joined.r.Name,
					RoleDesc = joined.r.Description
				});
				return query.ToList();
			}
		}

		public string GetUserEmailByUserId(int userId)
		{
			try
			{
				// Returns UserName; any exception, not only a missing user, yields null.
				return GetUserByID(userId).UserName;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public User GetUserByLookupURL(Guid lookupURL, bool active = true)
		{
			using (var context = GetContext())
			{
				var result = context.Users.Where((User u) => u.LookupURL == lookupURL && u.Active == active).SingleOrDefault();
				if (result == null)
				{
					throw new UserDoesNotExistException();
				}
				return result;
			}
		}

		public static string HashPassword(string password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}
			// Derives a 32-byte PBKDF2 subkey from a random 16-byte salt over 1000 iterations.
			int length = 16;
			int hashBytes = 32;
			int runs = 1000;
			byte[] salt;
			byte[] buffer;
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, length, runs))
			{
				salt = pbkdf2.Salt;
				buffer = pbkdf2.GetBytes(hashBytes);
			}
			// Layout of the 49 bytes: byte 0 stays zero as a format marker, bytes 1–16 hold the
			// salt and bytes 17–48 the subkey. Base64 of 49 bytes is 68 characters.
			byte[] dst = new byte[49];
			Buffer.BlockCopy(salt, 0, dst, 1, 16);
			Buffer.BlockCopy(buffer, 0, dst, 17, 32);
			return Convert.ToBase64String(dst);
		}

		public static bool VerifyHashedPassword(string hashedPassword, string password)
		{
			if (hashedPassword == null)
			{
				// A null stored hash counts as a mismatch, while a null password throws.
				return false;
			}
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}
			byte[] decoded = Convert.FromBase64String(hashedPassword);
			// Rejects anything not in HashPassword's layout: the wrong length or a nonzero first
			// byte. Malformed Base64 throws FormatException from the line above instead.
			if (decoded.Length != 49 || decoded[0] != 0)
			{
				return false;
			}
			byte[] salt = new byte[16];
			Buffer.BlockCopy(decoded, 1, salt, 0, 16);
			byte[] storedSubkey = new byte[32];
			Buffer.BlockCopy(decoded, 17, storedSubkey, 0, 32);
			byte[] generatedSubkey;
			// Reuses the stored salt and the same iteration count and length, so the same password
			// reproduces the stored subkey.
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 1000))
			{
				generatedSubkey = pbkdf2.GetBytes(32);
			}
			return ByteArraysEqual(storedSubkey, generatedSubkey);
		}

		public static bool ByteArraysEqual(byte[] b1, byte[] b2)
		{
			// Same reference, including both null, counts as equal; exactly one null does not.
			if (b1 == b2)
			{
				return true;
			}
			if (b1 == null || b2 == null)
			{
				return false;
			}
			if (b1.Length != b2.Length)
			{
				return false;
			}
			for (int i = 0; i < b1.Length; i++)
			{
				if (b1[i] != b2[i])
				{
					return false;
				}
			}
			return true;
		}

		public void CreateUser(User user)
		{
			using (var context = GetContext())
			{
				// Rejects a second account with the same Email before inserting.
				if (context.Users.Where((User u) => u.Email == user.Email).SingleOrDefault() != null)
				{
					throw new DuplicateUserEmailException();
				}
				context.Users.Add(user);
				context.SaveChanges();
			}
		}

		public void SetDefaultValues(UserSetting user)
		{
			user.GlucoseLowThreshold = 80;
			user.GlucoseHighThreshold = 140;
			user.GlucoseAlertLowThreshold = 70;
			user.GlucoseAlertHighThreshold = 240;
			user.GlucoseAlarmLowThreshold = 70;
			user.GlucoseAlarmHighThreshold = 200;
			user.GlucoseUnitOfMeasureID = 1;
			user.PreferencesUserSet = false;
			// ReportFlags holds only the ShowGlucoseTargetZones bit, narrowed to a byte.
			user.ReportFlags = (byte)BitMask.GetBitMask(new object[] { ReportFlag.ShowGlucoseTargetZones }).Mask;
		}

		public void UpdateUser(User user)
		{
			using (var context = GetContext())
			{
				try
				{
					// Attaching then marking Modified writes every column of the detached entity,
					// not only the changed ones.
					context.Users.Attach(user);
					user.UpdatedDate = DateTime.Now;
					context.Entry(user).State = EntityState.Modified;
					context.SaveChanges();
				}
				catch (OptimisticConcurrencyException)
				{
					// Reload replaces the entity's values with the database row and marks it
					// unchanged, so the second save writes nothing from the caller.
					context.Entry(user).Reload();
					context.SaveChanges();
				}
			}
		}

		public void UpdateUserSetting(UserSetting userSetting)
		{
			using (var context = GetContext())
			{
				try
				{
					context.UserSettings.Attach(userSetting);
					userSetting.UpdatedDate = DateTime.Now;
					context.Entry(userSetting).State = EntityState.Modified;
					context.SaveChanges();
				}
				catch (OptimisticConcurrencyException)
				{
					context.Entry(userSetting).Reload();
					context.SaveChanges();
				}
			}
		}

		public void InsertUpdateUserSettings(UserSetting userSetting)
		{
			using (var context = GetContext())
			{
				// At most one settings row per user is expected; two rows make SingleOrDefault
				// throw.
				var result = context.UserSettings.Where((UserSetting us) => userSetting.UserId == us.UserId).SingleOrDefault();
				if (result != null)
				{
					// Copying the existing key and ShowBanner makes the update target the stored
					// row and keeps its banner value. UpdateUserSetting then saves through its own
					// context.
					userSetting.UserSettingsID = result.UserSettingsID;
					userSetting.ShowBanner = result.ShowBanner;
					UpdateUserSetting(userSetting);
					return;
				}
				// No row exists yet, so the settings get a new Guid key and are inserted.
				userSetting.UserSettingsID = Guid.NewGuid();
				context.UserSettings.Add(userSetting);
				context.SaveChanges();
			}
		}

		public static string GenerateRandomPassword(int size = 8)
		{
			string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			char[] result = new char[size];
			using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
			{
				byte[] buffer = new byte[4];
				for (int i = 0; i < size; i++)
				{
					random.GetBytes(buffer);
					// Each character takes four random bytes read as a uint, modulo 62; for
					// example, 125 % 62 = 1 selects '1'. A size of 0 returns an empty string.
					result[i] = characters[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Length)];
				}
			}
			return new string(result);
		}

		public bool VerifyLogin(string email, string password)
		{
			try
			{
				User userByEmail = GetUserByEmail(email);
				// Compares against the utility hash of the user's Email and password, not the
				// PBKDF2 format above. Only a missing user becomes false; other exceptions
				// propagate.
				string hash = Renvozo.Turin.Utility.SHA256.EncryptToString(userByEmail.Email, password);
				if (userByEmail.PasswordHash.Equals(hash))
				{
					return true;
				}
				return false;
			}
			catch (UserDoesNotExistException)
			{
				return false;
			}
		}

		public bool VerifyPasswordHash(int userID, string pwHash)
		{
			try
			{
				User userByID = GetUserByID(userID);
				// Hyphens are stripped from the stored hash before an exact, case-sensitive
				// comparison; for example, stored "AB-CD" matches "ABCD".
				if (userByID.PasswordHash.Replace("-", "") == pwHash)
				{
					return true;
				}
				return false;
			}
			catch (UserDoesNotExistException)
			{
				return false;
			}
		}

		public void DeleteUser(User user)
		{
			using (var context = GetContext())
			{
				// Attach lets Remove delete an entity loaded by another context.
				context.Users.Attach(user);
				context.Users.Remove(user);
				context.SaveChanges();
			}
		}
	}
}
