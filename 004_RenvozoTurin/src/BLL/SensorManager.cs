/*
 * Reads and writes sensor rows through the EversenseHarmony context and keeps the owning user's
 * SensorID in step with them. The user's SensorID holds a serial number. GetSensorByID returns the
 * rows matching it and GetAllSensorByID returns those that don't. InsertUpdateSensor sets it after
 * saving, so it decides which sensor counts as current. Each method opens its own context from
 * GetContext, so UpdateSensor and DeleteSensor attach the entity passed in before saving.
 * SensorMEP is stored as one comma-separated string that the read path splits into five formatted
 * fields.
 */
using System;
using Renvozo.Turin.Data;
using System.Collections.Generic;
using System.Linq;
using Renvozo.Turin.Model;

namespace Renvozo.Turin.BLL
{
    public class SensorManager : EntityManager
    {
        /// <summary>
        /// Placeholder values that SetDefaultValues copies onto a Sensor.
        /// </summary>
        protected const string snSerialNo = "SENSOR";
        protected const string snLinkSensorID = "Linked_ID";
        protected const string snUnLinkSensorID = "UnLinked_ID";
        protected const string snMEP = "";
        protected const float snMSP = 0;
        protected const bool txActive = true;
        /// <summary>
        /// Lists the user's current sensor: rows whose serial number equals the user's
        /// SensorID.
        /// </summary>
        public List<SensorModel> GetSensorByID(int userID, bool active = true)
        {
            List<Renvozo.Turin.Model.SensorModel> sensor;
            EversenseHarmony context = this.GetContext();
            // Joins each sensor to its owning user. A row is kept only when that user's Active
            // flag equals active and the user's SensorID equals this sensor's serial number.
            var Sn = (from s in context.Sensors
                        join u in context.Users on s.UserId equals u.UserID
                        where u.UserID == userID && u.Active == active && u.SensorID == s.SensorSerialNo
                        select new Renvozo.Turin.Model.SensorModel
                        {
                            SensorID = s.SensorID,
                            LinkedSensorID = s.LinkedSensorID,
                            SensorSerialNo = s.SensorSerialNo,
                            UnLinkedSensorID = s.UnlinkedSensorID,
                            SensorMEP1 = s.SensorMEP,
                            SensorMSP = (double)s.SensorMSP,
                            InsertionDateTime = (DateTime)s.InsertionDateTime

                        });

            if (Sn == null)
            {
                throw new UserDoesNotExistException();
            }
            else
            {

                // ToList runs the query against the database; the loop below works on the
                // materialized models.
                sensor = Sn.ToList(); 

                foreach (var se in sensor)
                {
                    // SensorMEP1 still holds the stored comma-separated string here and must have
                    // at least five fields or the indexing throws. Fields 2 to 5 are taken first
                    // and MEP1 is overwritten last because it is the source of every split;
                    // "1.2,3.456,7,8.9,10" yields 1.2, 3.456, 7, 8.9 and 10.
                    se.SensorMEP2 = (se.SensorMEP1.Split(',')[1]);
                    se.SensorMEP3 = (se.SensorMEP1.Split(',')[2]);
                    se.SensorMEP4 = (se.SensorMEP1.Split(',')[3]);
                    se.SensorMEP5 = (se.SensorMEP1.Split(',')[4]);
                    se.SensorMEP1 = (se.SensorMEP1.Split(',')[0]); 
                    // The stored time is taken as UTC and converted to the process's local time
                    // zone.
                    se.InsertionDateTime = DateTime.SpecifyKind(se.InsertionDateTime, DateTimeKind.Utc).ToLocalTime();
                    // Each field is parsed with the current culture and reformatted to two
                    // decimals, so the example becomes 1.20, 3.46, 7.00, 8.90 and 10.00; a
                    // non-numeric field throws FormatException.
                    se.SensorMEP2 = String.Format("{0:0.00}", Convert.ToDouble(se.SensorMEP2));
                    se.SensorMEP3 = String.Format("{0:0.00}", Convert.ToDouble(se.SensorMEP3));
                    se.SensorMEP4 = String.Format("{0:0.00}", Convert.ToDouble(se.SensorMEP4));
                    se.SensorMEP5 = String.Format("{0:0.00}", Convert.ToDouble(se.SensorMEP5));
                    se.SensorMEP1 = String.Format("{0:0.00}", Convert.ToDouble(se.SensorMEP1));
                    // Rounds to two places with halves going away from zero, e.g. 1.125 becomes
                    // 1.13.
                    se.SensorMSP = Math.Round(se.SensorMSP, 2, MidpointRounding.AwayFromZero);
                }
                return sensor; 
            }
        }

        /// <summary>
        /// Returns the user's other sensors, meaning rows whose serial number differs from the
        /// user's current SensorID. Only SensorSerialNo and InsertionDateTime are filled, and the
        /// time is left as stored, without the UTC-to-local conversion done in GetSensorByID.
        /// </summary>
        public List<Renvozo.Turin.Model.SensorModel> GetAllSensorByID(int userID, bool active = true)
        {
            List<Renvozo.Turin.Model.SensorModel> sensor;
            EversenseHarmony context = this.GetContext();
            var Sn = (from s in context.Sensors
                      join u in context.Users on s.UserId equals u.UserID
                      where u.UserID == userID && u.SensorID != s.SensorSerialNo
                      select new Renvozo.Turin.Model.SensorModel
                      {
                          SensorSerialNo = s.SensorSerialNo,
                          InsertionDateTime = (DateTime)s.InsertionDateTime
                      });

            if (Sn == null)
            {
                throw new UserDoesNotExistException();
            }
            else
                return Sn.ToList();
        }
        /// <summary>
        /// Upserts a sensor keyed by the pair of serial number and user, then makes it the user's
        /// current sensor.
        /// </summary>
        public void InsertUpdateSensor(Sensor sn)
        {
            User u;

            using (EversenseHarmony context = this.GetContext())
            {
                // SingleOrDefault throws if the same serial appears twice for one user, so that
                // pair is expected to be unique.
                Sensor sensor = context.Sensors
                                            .Where(sSn => sn.SensorSerialNo == sSn.SensorSerialNo && sn.UserId == sSn.UserId)
                                             .SingleOrDefault();
                if (sensor == null)
                {
                    // A new row gets a fresh Guid key before it is added and saved.
                    sn.SensorID = Guid.NewGuid();
                    context.Sensors.Add(sn);
                    context.SaveChanges();
                }
                else
                {
                    // Copying the existing key onto sn makes UpdateSensor overwrite that row with
                    // all of sn's values instead of inserting another.
                    sn.SensorID = sensor.SensorID;
                    this.UpdateSensor(sn);
                }
            }
            // Runs after the sensor context is disposed. Writing the serial into the user's
            // SensorID is what makes GetSensorByID return this sensor and GetAllSensorByID exclude
            // it.
            UserManager mgrUser = new UserManager();
            u = mgrUser.GetUserByID(sn.UserId, true);
            u.SensorID = sn.SensorSerialNo;
            mgrUser.UpdateUser(u);
        }

        /// <summary>
        /// Fills in placeholder serial, link IDs and measurement values; SensorID, UserId and
        /// InsertionDateTime are left for the caller.
        /// </summary>
        public void SetDefaultValues(Sensor sn)
        {
            sn.SensorSerialNo = snSerialNo;
            sn.LinkedSensorID = snLinkSensorID;
            sn.UnlinkedSensorID = snUnLinkSensorID;
            sn.SensorMEP = snMEP;
            sn.SensorMSP = snMSP;
        }
        public void UpdateSensor(Sensor sn)
        {
            using (EversenseHarmony context = this.GetContext())
            {
                try
                {
                    // sn comes from outside this context, so it is attached and marked Modified,
                    // which writes every mapped column, not only changed ones.
                    context.Sensors.Attach(sn);
                    context.Entry<Sensor>(sn).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Core.OptimisticConcurrencyException)
                {
                    // On a concurrency conflict, Reload replaces sn's property values with the row
                    // now stored, and the second SaveChanges runs with those values.
                    context.Entry(sn).Reload();
                    context.SaveChanges();
                }
            }
        }

        public void DeleteSensor(Sensor sn)
        {
            using (EversenseHarmony context = this.GetContext())
            {
                // Attaching lets Remove mark the entity Deleted; the row is identified by sn's
                // key.
                context.Sensors.Attach(sn);
                context.Sensors.Remove(sn);
                context.SaveChanges();
            }
        }

    }
}
