using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Common
{
    /// <summary>
    /// Provides static common functions that can be used by the multiple components.
    /// </summary>
    public static class CommonMiscellaneous
    {
        #region private enums
        /// <summary>
        /// Event codes written as the first double-byte field of each event-log command. The
        /// numeric values are the wire codes, so reordering or renumbering members changes what the
        /// device receives.
        /// </summary>
        private enum MiscEvent
        {
            LinkedSensorIDChange = 0,
            TimeZoneChange = 1,
            SensorEEPROMChange = 2,
            SensorInsertionDateChange = 3,
            /// <summary>
            /// Gain-change codes for Meas1 to Meas8 are not contiguous: code 5 (NumBlinks) sits
            /// between Meas1 and Meas2. A range check like 4..11 would therefore be wrong.
            /// </summary>
            SensorEEPROMGainChangeMeas1 = 4,
            SensorEEPROMNumBlinks = 5,
            SensorEEPROMGainChangeMeas2 = 6,
            SensorEEPROMGainChangeMeas3 = 7,
            SensorEEPROMGainChangeMeas4 = 8,
            SensorEEPROMGainChangeMeas5 = 9,
            SensorEEPROMGainChangeMeas6 = 10,
            SensorEEPROMGainChangeMeas7 = 11,
            SensorEEPROMGainChangeMeas8 = 12,
            POSTFailure = 13,
            /// <summary>
            /// Codes 14 and 15 are placeholders that keep the codes after them at their fixed
            /// values. Removing them would shift every later code down by two.
            /// </summary>
            Unused000E = 14,
            Unused000F = 15,
            LowGlucoseAlertThresholdChange = 16,
            HighGlucoseAlertThresholdChange = 17,
            LowGlucoseAlarmThresholdChange = 18,
            HighGlucoseAlarmThresholdChange = 19,
            FallingRateAlertThresholdChange = 20,
            RisingRateAlertThresholdChange = 21,
            PredictiveLowGlucoseThresholdChange = 22,
            PredictiveHighGlucoseThresholdChange = 23,
            LowGlucoseTargetThresholdChange = 24,
            HighGlucoseTargetThresholdChange = 25,
            NewSensorDetected = 26,
            SensorHardwareErrorAlarm = 27,
            HighSensorTemperatureAlarm = 28,
            HighTransmitterTemperatureAlarm = 29,
            CriticalFault = 30,
            SensorReplacementAlarm0 = 31,
            SensorInstabilityAlarm = 32,
            SensorFieldCurrentLog = 33,
            SensorDiagnosticLog = 34,
            SystemRestart = 35,
            LowSensorTemperature = 36,
            CalibrationPhaseChange = 37,
            ReadyForCalibrationChange = 38,
            TimeChange = 39,
            TransmitterNameChange = 40,
            BLEKeyChange = 41,
            ModeChange = 42,
            MostRecentSensorID = 43,
            BLEDisconnectEvent = 44,
            AlgorithmParametersUpdated = 45,
        }

        #endregion

        #region private static variables
        /// <summary>
        /// Sign byte for a negative time-zone offset, written after the offset's magnitude.
        /// </summary>
        private static byte TimeZoneNegative = 0xFF;

        /// <summary>
        /// Sign byte for a zero or positive offset. Only the string overload chooses between this
        /// and TimeZoneNegative.
        /// </summary>
        private static byte TimeZonePositive = 0x00;

        /// <summary>
        /// Measurement1
        /// </summary>
        private static string Measurement1 = "Meas1";

        /// <summary>
        /// Measurement2
        /// </summary>
        private static string Measurement2 = "Meas2";

        /// <summary>
        /// Measurement3
        /// </summary>
        private static string Measurement3 = "Meas3";

        /// <summary>
        /// Measurement4
        /// </summary>
        private static string Measurement4 = "Meas4";

        /// <summary>
        /// Measurement5
        /// </summary>
        private static string Measurement5 = "Meas5";

        /// <summary>
        /// Measurement6
        /// </summary>
        private static string Measurement6 = "Meas6";

        /// <summary>
        /// Measurement7
        /// </summary>
        private static string Measurement7 = "Meas7";

        /// <summary>
        /// Measurement8
        /// </summary>
        private static string Measurement8 = "Meas8";
        #endregion

        #region public static methods
        /// <summary>
        /// Set Linked Sensor ID Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Linked Sensor ID Change Event.</exception>
        public static void SetLinkedSensorIDChangeEvent(ICommand cmd, string strOld, string strNew)
        {
            // Every method in this class appends fields to cmd in a fixed order. A failure part
            // way through can leave cmd holding a partial event, because nothing already added is
            // removed.
            try
            {
                // Event code first, then the old and new values as four-byte fields each, for ten
                // bytes in all.
                cmd.AddField((ushort)MiscEvent.LinkedSensorIDChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strOld, CommandFieldType.QuadByteField);
                cmd.AddField(strNew, CommandFieldType.QuadByteField);
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" restarts the stack trace at this line, unlike the
                // bare "throw" used by the time-zone methods.
                throw ex;
            }
        }

        /// <summary>
        /// Set Time Zone Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOldSign">Sign of the old offset used by event command.</param>
        /// <param name="strOld">Old offset used by event command.</param>
        /// <param name="strNewSign">Sign of the new offset used by event command.</param>
        /// <param name="strNew">New offset used by event command.</param>
        /// <exception cref="System.Exception">Returns exception occurs while Setting Time Zone Change Event.</exception>
        public static void SetTimeZoneChangeEvent(ICommand cmd, BitSetting strOldSign, string strOld, BitSetting strNewSign, string strNew)
        {
            // Layout: code (2), old offset (2), old sign (1), new offset (2), new sign (1),
            // padding (2), for ten bytes. Every event built here totals ten bytes.
            try
            {

                // strOld is passed to the converter as given. This overload expects the caller to
                // have already stripped the sign and supplied any seconds part, unlike the
                // string-only overload.
                ushort OriginToLocalOld = DateUtil.LocalTimeToSensorTime(strOld, false);

                // The sign comes straight from the BitSetting value cast to a byte, so its byte
                // value depends on how BitSetting is numbered, not on TimeZoneNegative or
                // TimeZonePositive.
                byte OriginToLocalOldSign = (byte)(strOldSign);
                ushort OriginToLocalNew = DateUtil.LocalTimeToSensorTime(strNew, false);
                byte OriginToLocalNewSign = (byte)(strNewSign);

                cmd.AddField((ushort)MiscEvent.TimeZoneChange, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalOld, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalOldSign, CommandFieldType.SingleByteField);
                cmd.AddField(OriginToLocalNew, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalNewSign, CommandFieldType.SingleByteField);
                // Two zero bytes pad the event to the same ten-byte length as the other events.
                cmd.AddField(new byte[2]);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set Time Zone Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOld">Old offset used by event command.</param>
        /// <param name="strNew">New offset used by event command.</param>
        /// <exception cref="System.Exception">Returns exception occurs while Setting Time Zone Change Event.</exception>
        public static void SetTimeZoneChangeEvent(ICommand cmd, string strOld, string strNew)
        {
            // Takes signed offsets such as "-05:30". The sign is split off into its own byte and
            // the magnitude is converted separately.
            try
            {

                // Every "-" is removed and ":00" is appended. For example, "-05:30" becomes
                // "05:30:00" for the converter, and its sign byte is TimeZoneNegative. A null
                // strOld throws a NullReferenceException here.
                ushort OriginToLocalOld = DateUtil.LocalTimeToSensorTime((strOld.Replace("-", "") + ":00"), false);

                // A minus anywhere in the string marks the offset as negative. A string with no
                // minus, including one with "+", gets TimeZonePositive.
                byte OriginToLocalOldSign = (strOld.IndexOf("-") >= 0 ? TimeZoneNegative : TimeZonePositive);
                ushort OriginToLocalNew = DateUtil.LocalTimeToSensorTime((strNew.Replace("-", "") + ":00"), false);
                byte OriginToLocalNewSign = (strNew.IndexOf("-") >= 0 ? TimeZoneNegative : TimeZonePositive);

                cmd.AddField((ushort)MiscEvent.TimeZoneChange, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalOld, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalOldSign, CommandFieldType.SingleByteField);
                cmd.AddField(OriginToLocalNew, CommandFieldType.DoubleByteField);
                cmd.AddField(OriginToLocalNewSign, CommandFieldType.SingleByteField);
                // Padding to ten bytes, the same as the BitSetting overload.
                cmd.AddField(new byte[2]);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Set Sensor EEPROM Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor EEPROM Change Event.</exception>
        public static void SetSensorEEPROMChangeEvent(ICommand cmd, string strOld, string strNew)
        {
            try
            {
                // Code (2), old (2), new (2), then four zero bytes, for ten bytes.
                cmd.AddField((ushort)MiscEvent.SensorEEPROMChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[4]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Insert Date Change.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOldDate">Old date used by event command.</param>
        /// <param name="strOldTime">Old time used by event command.</param>
        /// <param name="strNewDate">New date used by event command.</param>
        /// <param name="strNewTime">New time used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor Insert Date Change.</exception>
        public static void SetSensorInsertDateChange(ICommand cmd, string strOldDate, string strOldTime, string strNewDate, string strNewTime)
        {
            try
            {
                // No padding is added, so the date and time fields together must fill the
                // remaining eight bytes if this event is to match the others' length. Their widths
                // are set by CommandFieldType.
                cmd.AddField((ushort)MiscEvent.SensorInsertionDateChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strOldDate, CommandFieldType.DateField);
                cmd.AddField(strOldTime, CommandFieldType.TimeField);
                cmd.AddField(strNewDate, CommandFieldType.DateField);
                cmd.AddField(strNewTime, CommandFieldType.TimeField);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor EEPROM Gain Change.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <param name="eventType">Event type used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor EEPROM Gain Change.</exception>
        public static void SetSensorEEPROMGainChange(ICommand cmd, string strOld, string strNew, ushort eventType)
        {
            try
            {
                // Any caller-supplied code is written as given and not checked against the
                // gain-change codes. The ComboBox filled by PopulateEEPROMGainChange supplies
                // codes 4 and 6 to 12 as its values.
                cmd.AddField(eventType, CommandFieldType.DoubleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[4]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor EEPROM Gain Change.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor EEPROM Gain Change.</exception>
        public static void SetSensorEEPROMGainChange(ICommand cmd, string strOld, string strNew)
        {
            try
            {
                // Always uses the Meas1 code. Use the overload that takes eventType for the other
                // measurements.
                cmd.AddField((ushort)MiscEvent.SensorEEPROMGainChangeMeas1, CommandFieldType.DoubleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[4]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor EEPROM NoOf Blinks.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strNoOfBlink">Number of blinks used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor EEPROM NoOf Blinks.</exception>
        public static void SetSensorEEPROMNoOfBlinks(ICommand cmd, string strNoOfBlink)
        {
            try
            {
                // Code (2), blink count (2), then six zero bytes.
                cmd.AddField((ushort)MiscEvent.SensorEEPROMNumBlinks, CommandFieldType.DoubleByteField);
                cmd.AddField(strNoOfBlink, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[6]);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Low Glucose Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor Low Glucose Alert Threshold.</exception>
        public static void SetSensorLowGlucoseAlertThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                // Layout: code (2), time interval (1), old (2), new (2), padding (3), for ten
                // bytes. All six glucose threshold methods share this layout and differ only in
                // the code.
                cmd.AddField((ushort)MiscEvent.LowGlucoseAlertThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor High Glucose Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor High Glucose Alert Threshold.</exception>
        public static void SetSensorHighGlucoseAlertThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.HighGlucoseAlertThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Low Glucose Alarm Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Low Glucose Alarm Threshold.</exception>
        public static void SetSensorLowGlucoseAlarmThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.LowGlucoseAlarmThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor High Glucose Alarm Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor High Glucose Alarm Threshold.</exception>
        public static void SetSensorHighGlucoseAlarmThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.HighGlucoseAlarmThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Low Glucose Target Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor Low Glucose Target Threshold.</exception>
        public static void SetSensorLowGlucoseTargetThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.LowGlucoseTargetThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor High Glucose Target Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strTimeInter">Time interval used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor High Glucose Target Threshold.</exception>
        public static void SetSensorHighGlucoseTargetThresholdChangeEvent(ICommand cmd, string strTimeInter, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.HighGlucoseTargetThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strTimeInter, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.DoubleByteField);
                cmd.AddField(strNew, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[3]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Falling Rate Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strAlrtNo">Alert Number used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Falling Rate Alert Threshold.</exception>
        public static void SetFallingRateAlertThresholdChangeEvent(ICommand cmd, string strAlrtNo, string strOld, string strNew)
        {
            try
            {
                // Rate and predictive alerts use single-byte values, so layout is code (2), alert
                // number (1), old (1), new (1), padding (5). Values above 255 cannot be stored in
                // these fields.
                cmd.AddField((ushort)MiscEvent.FallingRateAlertThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strAlrtNo, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.SingleByteField);
                cmd.AddField(strNew, CommandFieldType.SingleByteField);
                cmd.AddField(new byte[5]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Set Sensor Rising Rising Rate Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strAlrtNo">Alert Number used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Rising Rising Rate Alert Threshold.</exception>
        public static void SetRisingRateAlertThresholdChangeEvent(ICommand cmd, string strAlrtNo, string strOld, string strNew)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.RisingRateAlertThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strAlrtNo, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.SingleByteField);
                cmd.AddField(strNew, CommandFieldType.SingleByteField);
                cmd.AddField(new byte[5]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Falling Predictive Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strAlrtNo">Alert Number used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Falling Predictive Alert Threshold.</exception>
        public static void SetFallingPredictiveAlertThresholdChangeEvent(ICommand cmd, string strAlrtNo, string strOld, string strNew)
        {
            try
            {
                // Despite the method name, this writes the PredictiveLowGlucoseThresholdChange
                // code.
                cmd.AddField((ushort)MiscEvent.PredictiveLowGlucoseThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strAlrtNo, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.SingleByteField);
                cmd.AddField(strNew, CommandFieldType.SingleByteField);
                cmd.AddField(new byte[5]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Rising Predictive Alert Threshold Change Event.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strAlrtNo">Alert Number used by event command.</param>
        /// <param name="strOld">Old value used by event command.</param>
        /// <param name="strNew">New value used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Rising Predictive Alert Threshold.</exception>
        public static void SetRisingPredictiveAlertThresholdChangeEvent(ICommand cmd, string strAlrtNo, string strOld, string strNew)
        {
            try
            {
                // Writes the PredictiveHighGlucoseThresholdChange code.
                cmd.AddField((ushort)MiscEvent.PredictiveHighGlucoseThresholdChange, CommandFieldType.DoubleByteField);
                cmd.AddField(strAlrtNo, CommandFieldType.SingleByteField);
                cmd.AddField(strOld, CommandFieldType.SingleByteField);
                cmd.AddField(strNew, CommandFieldType.SingleByteField);
                cmd.AddField(new byte[5]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Field Current Log.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strSensorField">Sensor Field used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while  Setting Sensor Field Current Log.</exception>
        public static void SetSensorFieldCurrentLog(ICommand cmd, string strSensorField)
        {
            try
            {
                // Code (2), value (2), then six zero bytes. The diagnostic log below uses the same
                // layout with a different code.
                cmd.AddField((ushort)MiscEvent.SensorFieldCurrentLog, CommandFieldType.DoubleByteField);
                cmd.AddField(strSensorField, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[6]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Sensor Diagnostic Bytes Log.
        /// </summary>
        /// <param name="cmd">ICommand instance, used by the event command.</param>
        /// <param name="strSensorField">Sensor Field used by event command.</param>
        /// <exception cref="System.Exception">Returns exception which occurs while Setting Sensor Diagnostic Bytes Log.</exception>
        public static void SetSensorDiagnosticBytesLog(ICommand cmd, string strSensorField)
        {
            try
            {
                cmd.AddField((ushort)MiscEvent.SensorDiagnosticLog, CommandFieldType.DoubleByteField);
                cmd.AddField(strSensorField, CommandFieldType.DoubleByteField);
                cmd.AddField(new byte[6]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Populates the combo box with the EEPROM gain change measurement events.
        /// </summary>
        /// <param name="cmdGainChange">Combo box to populate.</param>
        public static void PopulateEEPROMGainChange(ComboBox cmdGainChange)
        {
            // Keys are event codes and values are display names, so SelectedValue gives the ushort
            // code directly for SetSensorEEPROMGainChange.
            List<KeyValuePair<ushort, string>> lstMeas = new List<KeyValuePair<ushort, string>>();
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas1, Measurement1));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas2, Measurement2));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas3, Measurement3));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas4, Measurement4));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas5, Measurement5));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas6, Measurement6));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas7, Measurement7));
            lstMeas.Add(new KeyValuePair<ushort, string>((ushort)MiscEvent.SensorEEPROMGainChangeMeas8, Measurement8));

            // DataSource is cleared before Items.Clear(), because a ComboBox that is still bound
            // does not allow its Items collection to be changed.
            cmdGainChange.DataSource = null;
            cmdGainChange.Items.Clear();

            // DisplayMember and ValueMember name the KeyValuePair properties "Value" and "Key".
            // Renaming them breaks the binding silently.
            cmdGainChange.DataSource = new BindingSource(lstMeas, null);
            cmdGainChange.DisplayMember = "Value";
            cmdGainChange.ValueMember = "Key";
        }

        #endregion
    }
}
