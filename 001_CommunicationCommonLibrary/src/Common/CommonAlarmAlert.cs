/*
 * Offers the glucose alarm and alert message types as choices in a Windows Forms combo box. Each
 * message has a byte code from a private enum and a display text in a static string. An asserted
 * message has a code from 0x00 to 0x0D. Its cleared form is the same code plus 0xF0.
 * PopulateAlarmType pairs each code with its text in a fixed order and binds the list to the given
 * combo box. The user then sees the text, and SelectedValue gives the byte code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Common
{
    /// <summary>
    /// The class has no instance state, and its only public member is static, so callers never need
    /// an instance.
    /// </summary>
    public class CommonAlarmAlert
    {
        /// <summary>
        /// Glucose / Alerts / Calibration Message
        /// 0:Low Glucose Alarm Asserted
        /// 1:High Glucose Alarm Asserted
        /// 2:Low Glucose Alert Asserted
        /// 3:High Glucose Alert Asserted
        /// 4:Falling Rate Alert Asserted
        /// 5:Rising Rate Alert Asserted
        /// 6:Predictive Low Glucose Alert Asserted
        /// 7:Predictive High Glucose Alert Asserted
        /// 8:Unknown Alarm Alert Asserted
        /// 9:Sensor Calibration Notification Asserted
        /// 10:Sensor Calibration Grace Period Alert Asserted 
        /// 11:Sensor Calibration Expired Asserted
        /// 12:Out of Range Low Glucose Asserted
        /// 13:Out of Range High Glucose Asserted
        /// 240:Low Glucose Alarm Cleared
        /// 241:High Glucose Alarm Cleared
        /// 242:Low Glucose Alert Cleared
        /// 243:High Glucose Alert Cleared
        /// 244:Falling Rate Alert Cleared
        /// 245:Rising Rate Alert Cleared
        /// 246:Predictive Low Glucose Alert Cleared
        /// 247:Predictive High Glucose Alert Cleared
        /// 248:Unknown Alarm Alert Cleared
        /// 249:Sensor Calibration Notification Cleared
        /// 250:Sensor Calibration Grace Period Alert Cleared 
        /// 251:Sensor Calibration Expired Cleared
        /// 252:Out of Range Low Glucose Cleared
        /// 253:Out of Range High Glucose Cleared
        /// </summary>
        private static string LowGlucoseAlarmAsserted = "Low Glucose Alarm Asserted";
        /// <summary>
        /// These strings are only the texts shown to the user. Editing one changes the combo box
        /// label, not the byte code that PopulateAlarmType pairs it with.
        /// </summary>
        private static string HighGlucoseAlarmAsserted = "High Glucose Alarm Asserted";
        private static string LowGlucoseAlertAsserted = "Low Glucose Alert Asserted";
        private static string HighGlucoseAlertAsserted = "High Glucose Alert Asserted";
        private static string FallingRateAlertAsserted = "Falling Rate Alert Asserted";
        private static string RisingRateAlertAsserted = "Rising Rate Alert Asserted";
        private static string PredictiveLowGlucoseAlertAsserted = "Predictive Low Glucose Alert Asserted";
        private static string PredictiveHighGlucoseAlertAsserted = "Predictive High Glucose Alert Asserted";
        /// <summary>
        /// For code 0x08 the list shows exactly "Unknown - Asserted", not the wording in the
        /// summary above.
        /// </summary>
        private static string UnknownAsserted = "Unknown - Asserted";
        private static string SensorCalibrationNotificationAsserted = "Sensor Calibration Notification Asserted";
        private static string SensorCalibrationGracePeriodAlertAsserted = "Sensor Calibration Grace Period Alert Asserted";
        /// <summary>
        /// Here the shown text includes the word "Alarm", unlike the summary entry for code 11.
        /// </summary>
        private static string SensorCalibrationExpiredAlarmAsserted = "Sensor Calibration Expired Alarm Asserted";
        private static string OutOfRangeLowGlucoseAsserted = "Out of Range Low Glucose Asserted";
        private static string OutOfRangeHighGlucoseAsserted = "Out of Range High Glucose Asserted";

        /// <summary>
        /// The cleared texts mirror the asserted texts one for one and in the same order. The two
        /// blocks must stay aligned when messages are added.
        /// </summary>
        private static string LowGlucoseAlarmCleared = "Low Glucose Alarm Cleared";
        private static string HighGlucoseAlarmCleared = "High Glucose Alarm Cleared";
        private static string LowGlucoseAlertCleared = "Low Glucose Alert Cleared";
        private static string HighGlucoseAlertCleared = "High Glucose Alert Cleared";
        private static string FallingRateAlertCleared = "Falling Rate Alert Cleared";
        private static string RisingRateAlertCleared = "Rising Rate Alert Cleared";
        private static string PredictiveLowGlucoseAlertCleared = "Predictive Low Glucose Alert Cleared";
        private static string PredictiveHighGlucoseAlertCleared = "Predictive High Glucose Alert Cleared";
        private static string UnknownCleared = "Unknown - Cleared";
        private static string SensorCalibrationNotificationCleared = "Sensor Calibration Notification Cleared";
        private static string SensorCalibrationGracePeriodAlertCleared = "Sensor Calibration Grace Period Alert Cleared";
        private static string SensorCalibrationExpiredAlarmCleared = "Sensor Calibration Expired Alarm Cleared";
        private static string OutOfRangeLowGlucoseCleared = "Out of Range Low Glucose Cleared";
        private static string OutOfRangeHighGlucoseCleared = "Out of Range High Glucose Cleared";

        /// <summary>
        /// Enum for Glucose Alarm / Alert Message Types
        /// </summary>
        private enum GlucoseMessageType : int
        {
            /// <summary>
            /// The enum's underlying type is int, but every value is written as a byte and
            /// PopulateAlarmType casts it back to byte. A new value must stay within 0x00–0xFF, or
            /// that cast would keep only the low eight bits.
            /// </summary>
            LowGlucoseAlarmAsserted = (byte)0x00,
            HighGlucoseAlarmAsserted = (byte)0x01,
            LowGlucoseAlertAsserted = (byte)0x02,
            HighGlucoseAlertAsserted = (byte)0x03,
            FallingRateAlertAsserted = (byte)0x04,
            RisingRateAlertAsserted = (byte)0x05,
            PredictiveLowGlucoseAlertAsserted = (byte)0x06,
            PredictiveHighGlucoseAlertAsserted = (byte)0x07,
            UnknownAsserted = (byte)0x08,
            SensorCalibrationNotificationAsserted = (byte)0x09,
            SensorCalibrationGracePeriodAlertAsserted = (byte)0x0A,
            SensorCalibrationExpiredAlarmAsserted = (byte)0x0B,
            OutOfRangeLowGlucoseAsserted = (byte)0x0C,
            OutOfRangeHighGlucoseAsserted = (byte)0x0D,

            /// <summary>
            /// Each cleared code is its asserted code with 0xF0 added. For example, Out of Range
            /// High Glucose goes from 0x0D when asserted to 0xFD when cleared. The codes from 0x0E
            /// to 0xEF and 0xFE to 0xFF have no entry.
            /// </summary>
            LowGlucoseAlarmCleared = (byte)0xF0,
            HighGlucoseAlarmCleared = (byte)0xF1,
            LowGlucoseAlertCleared = (byte)0xF2,
            HighGlucoseAlertCleared = (byte)0xF3,
            FallingRateAlertCleared = (byte)0xF4,
            RisingRateAlertCleared = (byte)0xF5,
            PredictiveLowGlucoseAlertCleared = (byte)0xF6,
            PredictiveHighGlucoseAlertCleared = (byte)0xF7,
            UnknownCleared = (byte)0xF8,
            SensorCalibrationNotificationCleared = (byte)0xF9,
            SensorCalibrationGracePeriodAlertCleared = (byte)0xFA,
            SensorCalibrationExpiredAlarmCleared = (byte)0xFB,
            OutOfRangeLowGlucoseCleared = (byte)0xFC,
            OutOfRangeHighGlucoseCleared = (byte)0xFD,
        }

        /// <summary>
        /// This method will populate Alarm Type Combobox.
        /// </summary>
        /// <param name="cmbAlarmType">ComboBox</param>
        public static void PopulateAlarmType(ComboBox cmbAlarmType)
        {
            // The key is the message's byte code and the value is its display text. The order of
            // entries in this list is the order the combo box shows.
            List<KeyValuePair<byte, string>> lstGlucoseMessageType = new List<KeyValuePair<byte, string>>();

            // The asserted messages go in first, in rising code order from 0x00 to 0x0D, so they
            // take list indexes 0 to 13.
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.LowGlucoseAlarmAsserted, LowGlucoseAlarmAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.HighGlucoseAlarmAsserted, HighGlucoseAlarmAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.LowGlucoseAlertAsserted, LowGlucoseAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.HighGlucoseAlertAsserted, HighGlucoseAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.FallingRateAlertAsserted, FallingRateAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.RisingRateAlertAsserted, RisingRateAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.PredictiveLowGlucoseAlertAsserted, PredictiveLowGlucoseAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.PredictiveHighGlucoseAlertAsserted, PredictiveHighGlucoseAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.UnknownAsserted, UnknownAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationNotificationAsserted, SensorCalibrationNotificationAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationGracePeriodAlertAsserted, SensorCalibrationGracePeriodAlertAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationExpiredAlarmAsserted, SensorCalibrationExpiredAlarmAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.OutOfRangeLowGlucoseAsserted, OutOfRangeLowGlucoseAsserted));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.OutOfRangeHighGlucoseAsserted, OutOfRangeHighGlucoseAsserted));

            // The cleared messages follow in the same order as their asserted counterparts. Each
            // cleared item therefore sits 14 places after its asserted one: Low Glucose Alarm
            // Cleared (0xF0) is at index 14, and Out of Range High Glucose Cleared (0xFD) is at
            // index 27.
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.LowGlucoseAlarmCleared, LowGlucoseAlarmCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.HighGlucoseAlarmCleared, HighGlucoseAlarmCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.LowGlucoseAlertCleared, LowGlucoseAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.HighGlucoseAlertCleared, HighGlucoseAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.FallingRateAlertCleared, FallingRateAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.RisingRateAlertCleared, RisingRateAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.PredictiveLowGlucoseAlertCleared, PredictiveLowGlucoseAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.PredictiveHighGlucoseAlertCleared, PredictiveHighGlucoseAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.UnknownCleared, UnknownCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationNotificationCleared, SensorCalibrationNotificationCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationGracePeriodAlertCleared, SensorCalibrationGracePeriodAlertCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.SensorCalibrationExpiredAlarmCleared, SensorCalibrationExpiredAlarmCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.OutOfRangeLowGlucoseCleared, OutOfRangeLowGlucoseCleared));
            lstGlucoseMessageType.Add(new KeyValuePair<byte, string>((byte)GlucoseMessageType.OutOfRangeHighGlucoseCleared, OutOfRangeHighGlucoseCleared));

            // DataSource must be set to null before Items.Clear. Windows Forms throws if the Items
            // collection is changed while a data source is bound, so this order lets the method be
            // called again on a combo box that is already filled.
            cmbAlarmType.DataSource = null;
            cmbAlarmType.Items.Clear();
            // A new list and a new BindingSource are built on every call. A repeated call
            // therefore replaces the previous binding rather than adding to it, and the combo box
            // shows all 28 entries once each.
            cmbAlarmType.DataSource = new BindingSource(lstGlucoseMessageType, null);
            // "Value" and "Key" are the property names of KeyValuePair. The text of each pair is
            // displayed, and SelectedValue returns its byte code boxed as a byte, so callers must
            // unbox it to byte rather than int.
            cmbAlarmType.DisplayMember = "Value";
            cmbAlarmType.ValueMember = "Key";
        }
    }
}
