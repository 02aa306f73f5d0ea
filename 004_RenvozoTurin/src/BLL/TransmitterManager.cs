/*
 * Reads and writes a user's transmitter records and their alert history through an Entity
 * Framework context obtained from GetContext. A user's current transmitter is the one whose serial
 * number equals the user's TransmitterID, and the read queries join on that match.
 * InsertUpdateTransmitter either inserts a record or hands it to UpdateTransmitter, then writes
 * the serial number back to the user so later queries find it. Alert reads split a transmitter's
 * LastFaultCritical text into timed codes and map each code to a display name through
 * getAlertName.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Renvozo.Turin.Model;
using Renvozo.Turin.Data;

#endregion

namespace Renvozo.Turin.BLL
{
    /// <summary>
    /// Each method opens its own context; only the write methods dispose theirs through using
    /// blocks.
    /// </summary>
    public class TransmitterManager : EntityManager
    {
        #region Constants

        /// <summary>
        /// Default values that SetDefaultValues copies onto a new Transmitter before it is saved.
        /// </summary>
        protected const string txName = "TRANSMITTER";
        protected const string txAddress = "TRANSMITTER Address";
        protected const int txAlgorthtimParameterVersion = 400;
        protected const string txCurrentCalibrationPhase = "Initialization";
        protected const string txLastFaultCritical = "";
        protected const bool txActive = true;
        #endregion

        #region ServiceMethods

        /// <summary>
        /// Joins transmitters to users and keeps only the transmitter whose serial number is the
        /// user's current TransmitterID, filtered on the user's Active flag. The casts in the
        /// projection turn nullable columns into plain values, so a null in
        /// StartCalibrationPhaseDT, AlgorhtimParameterFormatVersion or SamplingInterval cannot be
        /// materialized.
        /// </summary>
        public List<TransmitterModel> GetTransmitterByID(int userID, bool active = true)
        {
            EversenseHarmony context = GetContext();
            var Tx = from t in context.Transmitters
                     join u in context.Users on t.UserId equals u.UserID
                     where
                            u.UserID == userID && u.Active == active && u.TransmitterID == t.TransmitterSNo

                     select new TransmitterModel() { TransmitterID = t.TransmitterID, TxSerialNo = t.TransmitterSNo, TxName = t.TransmitterName, TxAddress = t.TransmitterAddress, TxModel = t.TransmitterModelNo, TxVersion = t.TransmitterVersionNo, StartCalibratinPhaseDT = (DateTime)t.StartCalibrationPhaseDT,
                     ParameterFormatVersion=(int)t.AlgorhtimParameterFormatVersion, CurrentCalibrationPHase=t.CurrentCalibrationPhase, SamplingInterval=(int)t.SamplingInterval, LastCriticalAlarm=t.LastFaultCritical};

            if (Tx == null)
            {
                throw new UserDoesNotExistException();
            }

            List<TransmitterModel> ret = Tx.ToList();

            foreach(TransmitterModel tx in ret)
            {
               
                // The stored start time is treated as UTC and shifted to the server's zone: a
                // stored 12:00 becomes 14:00 on a machine at UTC+2.
                tx.StartCalibratinPhaseDT = DateTime.SpecifyKind(tx.StartCalibratinPhaseDT, DateTimeKind.Utc).ToLocalTime();
            }

            return ret;
        }

        /// <summary>
        /// Runs the same query as GetTransmitterByID but returns only the first match, or null when
        /// the user has no current transmitter. The start time comes back as stored, without the
        /// local-time conversion.
        /// </summary>
        public TransmitterModel GetTransmitterByUserTXID(int userID, bool active = true)
        {
            EversenseHarmony context = GetContext();
            var Tx = from t in context.Transmitters
                     join u in context.Users on t.UserId equals u.UserID
                     where
                            u.UserID == userID && u.Active == active && u.TransmitterID == t.TransmitterSNo

                     select new TransmitterModel()
                     {
                         TransmitterID = t.TransmitterID,
                         TxSerialNo = t.TransmitterSNo,
                         TxName = t.TransmitterName,
                         TxAddress = t.TransmitterAddress,
                         TxModel = t.TransmitterModelNo,
                         TxVersion = t.TransmitterVersionNo,
                         StartCalibratinPhaseDT = (DateTime)t.StartCalibrationPhaseDT,
                         ParameterFormatVersion = (int)t.AlgorhtimParameterFormatVersion,
                         CurrentCalibrationPHase = t.CurrentCalibrationPhase,
                         SamplingInterval = (int)t.SamplingInterval,
                         LastCriticalAlarm = t.LastFaultCritical
                     };

            if (Tx == null)
            {
                throw new UserDoesNotExistException();
            }

            return Tx.FirstOrDefault();
        }

        /// <summary>
        /// Filters on the transmitter's own Active flag, not the user's, so every active
        /// transmitter of the user contributes alerts, not just the current one.
        /// </summary>
        public List<TxAlertModel> GetTransmitterAlertsByID(int userID, bool active = true)
        {
            var Tx =  from u in GetContext().Transmitters
                        where u.UserId == userID && u.Active == active
                        select new TransmitterModel() { LastCriticalAlarm = u.LastFaultCritical };
         

            if (Tx == null)
            {
                throw new UserDoesNotExistException();
            }

            List<TransmitterModel> tResults = Tx.ToList();
            List<TxAlertModel> AlertCodes = new List<TxAlertModel>();

            // Stays null until some record has codes, in which case an empty list is returned.
            string[] CodeList = null;

            foreach (TransmitterModel tResult in tResults)
            { 
               // Each record with a non-empty value adds its codes to CodeList.
               if ((tResult.LastCriticalAlarm != "") && (tResult.LastCriticalAlarm != null))
               { 
                 // LastFaultCritical holds entries separated by semicolons. Each is a time and a
                 // code separated by a comma, and entries from every record are appended in record
                 // order. A value with two entries, coded 3 and 14, adds two items.
                 CodeList = (CodeList ?? new string[0]).Concat(tResult.LastCriticalAlarm.Split(';')).ToArray();
               }
            }

            if (CodeList != null)
            { 
               for (int i = 0; i < CodeList.Count(); i++)
               { 
                  TxAlertModel model = new TxAlertModel();
                  // The part before the comma is parsed in the current culture and read as UTC. An
                  // empty entry, as after a trailing semicolon, makes DateTime.Parse throw, and an
                  // entry with no comma makes the index 1 read below throw.
                  model.DateTime = DateTime.SpecifyKind(DateTime.Parse(CodeList[i].Split(',')[0]), DateTimeKind.Utc).ToLocalTime();
                  model.AlertCode = CodeList[i].Split(',')[1];

                  // For the two entries above, codes 3 and 14 give High Sensor Temperature and Low
                  // Glucose.
                  model.AlertName = getAlertName(model.AlertCode);

                  AlertCodes.Add(model);
               }
             }

            return AlertCodes;
            
        }

        /// <summary>
        /// Maps a numeric alert code to its display name. A code that is not an integer makes
        /// Int32.Parse throw FormatException. Codes with no case, such as 10, return Unknown Code.
        /// </summary>
        string getAlertName(string alertCode)
        {
            switch (Int32.Parse(alertCode))
            {
                case 0:
                    return "Transmitter Error";
                case 1:
                // Code 39 shares its name with 24 to 30 and 37 below.
                case 39:
                    return "Sensor Replacement";
                case 2:
                    return "Battery Empty";
                case 3:
                    return "High Sensor Temperature";
                case 4:
                    return "Low Sensor Temperature";
                case 5:
                    return "High Transmitter Temperature";
                case 6:
                    return "No Sensor Detected";
                case 7:
                    return "Sensor Hardware Error";
                case 8:
                    return "New Sensor Detected";
                case 9:
                    return "High Ambient Light";
                case 11:
                    return "Calibrate Now";
                case 12:
                    return "Out of Range Low Glucose";
                case 13:
                    return "Out of Range High Glucose";
                case 14:
                    return "Low Glucose";
                case 15:
                    return "High Glucose";
                // 16 and 17 repeat the names of 14 and 15, so the alert list cannot tell these
                // pairs apart.
                case 16:
                    return "Low Glucose";
                case 17:
                    return "High Glucose";
                case 18:
                    return "Predicted Low Glucose";
                case 19:
                    return "Predicted High Glucose";
                case 20:
                    return "Rate Falling";
                case 21:
                    return "Rate Rising";
                case 22:
                    return "Calibration Past Due";
                case 23:
                    return "Calibration Expired";
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 37:
                    return "Sensor Replacement";
                case 31:
                case 32:
                    return "Charge Transmitter";
                case 33:
                    return "Invalid Transmitter Time";
                case 34:
                    return "Sensor Check";
                case 35:
                    return "Transmitter Disconnected";
                case 36:
                    return "Vibration Motor";
                case 38:
                    return "Sensor Suspend";
                default:
                    return "Unknown Code";
            }
        }

        /// <summary>
        /// Lists the devices other than the current transmitter that the user has events for, each
        /// with its latest event date as the last sync time.
        /// </summary>
        public List<UsedTransmittersModel> GetAllTransmittersByID(int userID, bool active = true)
        {
            EversenseHarmony context = GetContext();

            // For each device other than the current transmitter, keeps the events at that
            // device's latest date. Several rows come back when a device's events tie on that
            // date.
            var tx = from t in context.Events
                     join u in context.Users on t.UserId equals u.UserID
                     where
                            u.UserID == userID && 
                            t.EventDate == (from e1 in context.Events where e1.UserId == u.UserID && e1.DeviceID == t.DeviceID && e1.DeviceID != u.TransmitterID select e1.EventDate).Max() &&
                            t.DeviceID != u.TransmitterID

                     select new UsedTransmittersModel() { TxSerialNo = t.DeviceID , DateLastSynced = t.EventDate };

            if (tx == null)
            {
                throw new UserDoesNotExistException();
            }

            // Running the query here returns one row per tied latest event, so a device can appear
            // more than once.
            return tx.ToList();
        }
    

        /// <summary>
        /// Matches an existing record by serial number and user ID. SingleOrDefault throws if more
        /// than one row matches.
        /// </summary>
        public void InsertUpdateTransmitter(Transmitter tx)
        {
            using (EversenseHarmony context = GetContext())
            {
                Transmitter myTx = context.Transmitters.Where(tTx => tx.TransmitterSNo == tTx.TransmitterSNo && tx.UserId == tTx.UserId).SingleOrDefault();
                
                if (myTx != null)
                {
                    // Copying the stored key lets UpdateTransmitter overwrite that row. The update
                    // runs in its own context, so the row loaded here does not clash with the
                    // attached copy.
                    tx.TransmitterID = myTx.TransmitterID;
                    UpdateTransmitter(tx);
                }
                else
                {
                    // A new record gets a fresh Guid key before it is saved.
                    tx.TransmitterID = Guid.NewGuid();
                    context.Transmitters.Add(tx);
                    context.SaveChanges();
                }
            }

            //Now Update User Table
            UserManager um = new UserManager();
            // Makes this serial number the user's current transmitter, which is the match the read
            // queries join on. This assumes GetUserByID returns an active user with this ID.
            User myUser = um.GetUserByID(tx.UserId, true);
            myUser.TransmitterID = tx.TransmitterSNo;
            um.UpdateUser(myUser);
            
        }

        /// <summary>
        /// Fills name, address, parameter format version, calibration phase, fault text and Active
        /// from the class constants. Other fields are left as given, and nothing is saved.
        /// </summary>
        public void SetDefaultValues(Transmitter tx)
        {
            tx.TransmitterName = txName;
            tx.TransmitterAddress = txAddress;
            tx.AlgorhtimParameterFormatVersion = txAlgorthtimParameterVersion;
            tx.CurrentCalibrationPhase = txCurrentCalibrationPhase;
            tx.LastFaultCritical = txLastFaultCritical;
            tx.Active = txActive;
        }

        public void UpdateTransmitter(Transmitter tx)
        {
            using (EversenseHarmony context = GetContext())
            {
                try
                {
                    // Attaching and marking the whole entity Modified writes every column from tx
                    // without loading the row first. Fields the caller left unset are written as
                    // they are.
                    context.Transmitters.Attach(tx);
                    context.Entry<Transmitter>(tx).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Core.OptimisticConcurrencyException)
                {
                    // After a concurrency conflict, Reload replaces tx's values with the stored
                    // ones, so the second save keeps the database values rather than the caller's.
                    context.Entry<Transmitter>(tx).Reload();
                    context.SaveChanges();
                }
            }
        }

        public void DeleteTransmitter(Transmitter tx)
        {
            using (EversenseHarmony context = GetContext())
            {
                // Attaching to a fresh context lets Remove mark the row deleted by its key without
                // a prior load. SaveChanges then issues the delete.
                context.Transmitters.Attach(tx);
                context.Transmitters.Remove(tx);
                context.SaveChanges();
            }
        }
        #endregion

    }
}
