using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Common
{
    /// <summary>
    /// Converts between reference meter names and their codes, and between calibration-use
    /// descriptions and their byte codes. It also fills the meter drop-down.
    /// </summary>
    public static class CommonBloodGlucose
    {
        /// <summary>
        /// Meter Identifier / Meter Type
        /// 0: Unknown / Other
        /// 1: YSI
        /// 2: Hemocue
        /// 3: Hexokinase
        /// 4: Glucoscout
        /// 256: Roche
        /// 512: J&J
        /// 768: Bayer
        /// 1024: Abbott
        /// 1280: iBGStar
        /// </summary>
        private static string UnknownOrOtherMeter = "Unknown / Other";
        private static string YSIMeter = "YSI";
        private static string HemocueMeter = "Hemocue";
        private static string HexokinaseMeter = "Hexokinase";
        /// <summary>
        /// Name matching is an exact, case-sensitive comparison of strings. The display text is
        /// "GlucoseScout", which differs from the summary spelling above. GetMeterIdentifier only
        /// matches the text exactly as written here.
        /// </summary>
        private static string GlucoscoutMeter = "GlucoseScout";
        private static string RocheMeter = "Roche Accu-Chek Aviva";
        private static string JJMeter = "J&J";
        private static string BayerMeter = "Bayer";
        private static string AbbottMeter = "Abbott";
        /// <summary>
        /// This text is used both for display and for reverse lookup. Changing it changes which
        /// input maps to code 1280.
        /// </summary>
        private static string iBGStartMeter = "iBGStart";

        /// <summary>
        /// Blood Glucose / Calibration Use
        /// 0: Not entered for calibration
        /// 1: Actually used for calibration
        /// 2: Entered for calibration but marked as suspicious
        /// 3: Entered for calibration but not used because it was too low (<40)
        /// 4: Entered for calibration but not used because it was too high (>400)
        /// 5: Entered for calibration but not used because the rate was changing too rapidly
        /// 6: Entered for calibration but not used due to invalid time
        /// 7: Entered for calibration but not used due to insufficient data
        /// 8: Entered for calibration but not used because sensor needs to be replaced
        /// 9: Entered for calibration but not used because sensor is in dropout phase
        /// 10: Entered for calibration but not used because Auto link mode active
        /// 11: Entered for calibration but not used because the LED is disconnected
        /// 12: Entered for calibration but not used due to other failure
        /// 13: Actually used for calibration and previous one is deleted
        /// </summary>
        private static string CalibrationNotEntered = "Not entered for calibration";
        private static string CalibrationAccepted = "Actually used for calibration";
        private static string CalibrationRejectedSuspicious = "Entered for calibration but marked as suspicious";
        private static string CalibrationRejectedTooLow = "Entered for calibration but not used because it was too low (<40)";
        private static string CalibrationRejectedTooHigh = "Entered for calibration but not used because it was too high (>400)";
        private static string CalibrationRejectedRateChanging = "Entered for calibration but not used because the rate was changing too rapidly";
        private static string CalibrationRejectedInvalidTime = "Entered for calibration but not used due to invalid time";
        private static string CalibrationRejectedInsufficientData = "Entered for calibration but not used due to insufficient data";
        private static string CalibrationRejectedSensorReplacement = "Entered for calibration but not used because sensor needs to be replaced";
        private static string CalibrationRejectedDropout = "Entered for calibration but not used because sensor is in dropout phase";
        private static string CalibrationRejectedAutoLink = "Entered for calibration but not used because Auto link mode active";
        private static string CalibrationRejectedLEDDisconnect = "Entered for calibration but not used because the LED is disconnected";
        private static string CalibrationRejectedOtherFailure = "Entered for calibration but not used due to other failure";
        private static string CalibrationAcceptedPreviousDeleted = "Actually used for calibration and previous one is deleted";

        /// <summary>
        /// Enum for Meter Type
        /// </summary>
        private enum MeterType : int
        {
            /// <summary>
            /// Codes 1 to 4 are laboratory or reference methods. The manufacturer codes are
            /// multiples of 256 (256 = 0x0100, 1280 = 0x0500), so they only set the high byte of
            /// the ushort.
            /// </summary>
            Unknown = 0,
            YSI = 1,
            Hemocue = 2,
            Hexokinase = 3,
            Glucoscout = 4,

            Roche = 256,
            JJ = 512,
            Bayer = 768,
            Abbott = 1024,
            /// <summary>
            /// The largest value is 1280, which fits in a ushort. The ushort casts below require
            /// every member to stay within 0 to 65535.
            /// </summary>
            ibGStar = 1280
        }

        /// <summary>
        /// This method will populate Meter Identifier Combobox.
        /// </summary>
        /// <param name="cmbMeterIdentifier">ComboBox</param>
        public static void PopulateMeterIdentifier(ComboBox cmbMeterIdentifier)
        {
            // The list is keyed by ushort, so the ComboBox's SelectedValue will be a ushort.
            List<KeyValuePair<ushort, string>> lstMeterType = new List<KeyValuePair<ushort, string>>();

            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Unknown, UnknownOrOtherMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.YSI, YSIMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Hemocue, HemocueMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Hexokinase, HexokinaseMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Glucoscout, GlucoscoutMeter));

            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Roche, RocheMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.JJ, JJMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Bayer, BayerMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.Abbott, AbbottMeter));
            lstMeterType.Add(new KeyValuePair<ushort, string>((ushort)MeterType.ibGStar, iBGStartMeter));

            // The drop-down is reset and bound in the same way as in
            // CommonAlarmAlert.PopulateAlarmType. The member names must stay "Value" and "Key".
            cmbMeterIdentifier.DataSource = null;
            cmbMeterIdentifier.Items.Clear();
            cmbMeterIdentifier.DataSource = new BindingSource(lstMeterType, null);
            cmbMeterIdentifier.DisplayMember = "Value";
            cmbMeterIdentifier.ValueMember = "Key";
        }

        /// <summary>
        /// This method will return Meter Identifier value from string passed (Meter Name).
        /// </summary>
        /// <param name="strMeterIdentifier">string</param>
        /// <returns>ushort</returns>
        public static ushort GetMeterIdentifier(string strMeterIdentifier)
        {
            // Any name that does not match, including null or an empty string, returns 0. That is
            // the same code as "Unknown / Other", so a wrong name cannot be told apart from an
            // unknown meter.
            ushort usMeterIdentifier = 0;

            // There is no branch for UnknownOrOtherMeter because the default value of 0 already
            // covers it.
            if (strMeterIdentifier == YSIMeter)
            {
                usMeterIdentifier = (ushort)MeterType.YSI;
            }
            else if (strMeterIdentifier == HemocueMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Hemocue;
            }
            else if (strMeterIdentifier == HexokinaseMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Hexokinase;
            }
            else if (strMeterIdentifier == GlucoscoutMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Glucoscout;
            }
            else if (strMeterIdentifier == RocheMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Roche;
            }
            else if (strMeterIdentifier == JJMeter)
            {
                usMeterIdentifier = (ushort)MeterType.JJ;
            }
            else if (strMeterIdentifier == BayerMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Bayer;
            }
            else if (strMeterIdentifier == AbbottMeter)
            {
                usMeterIdentifier = (ushort)MeterType.Abbott;
            }
            else if (strMeterIdentifier == iBGStartMeter)
            {
                usMeterIdentifier = (ushort)MeterType.ibGStar;
            }

            return usMeterIdentifier;
        }

        /// <summary>
        /// This method will return Calibration Use details.
        /// </summary>
        /// <param name="CalibrationUse">string</param>
        /// <returns>byte</returns>
        public static byte GetCalibrationUseInfo(string CalibrationUse)
        {
            // The code comes from BitSetting members that are not shown here. Their names show bit
            // flags for the powers of two and VALUE_n constants for the other numbers. The result
            // should line up with the 0 to 13 codes listed in the summary, and with the codes that
            // GetCalibrationUseDetails decodes.
            var EnumCalibrationUse = BitSetting.CLEAR_BIT;

            if (CalibrationUse == CalibrationNotEntered)
            {
                EnumCalibrationUse = BitSetting.CLEAR_BIT;
            }
            else if (CalibrationUse == CalibrationAccepted)
            {
                // SET_BIT_0 stands for code 1, SET_BIT_1 for 2, SET_BIT_2 for 4 and SET_BIT_3 for
                // 8. These are single bits used as plain numbers, not flags that can be combined.
                EnumCalibrationUse = BitSetting.SET_BIT_0;
            }
            else if (CalibrationUse == CalibrationRejectedSuspicious)
            {
                EnumCalibrationUse = BitSetting.SET_BIT_1;
            }
            else if (CalibrationUse == CalibrationRejectedTooLow)
            {
                EnumCalibrationUse = BitSetting.VALUE_3;
            }
            else if (CalibrationUse == CalibrationRejectedTooHigh)
            {
                EnumCalibrationUse = BitSetting.SET_BIT_2;
            }
            else if (CalibrationUse == CalibrationRejectedRateChanging)
            {
                EnumCalibrationUse = BitSetting.VALUE_5;
            }
            else if (CalibrationUse == CalibrationRejectedInvalidTime)
            {
                EnumCalibrationUse = BitSetting.VALUE_6;
            }
            else if (CalibrationUse == CalibrationRejectedInsufficientData)
            {
                EnumCalibrationUse = BitSetting.VALUE_7;
            }
            else if (CalibrationUse == CalibrationRejectedSensorReplacement)
            {
                EnumCalibrationUse = BitSetting.SET_BIT_3;
            }
            else if (CalibrationUse == CalibrationRejectedDropout)
            {
                EnumCalibrationUse = BitSetting.VALUE_9;
            }
            else if (CalibrationUse == CalibrationRejectedAutoLink)
            {
                EnumCalibrationUse = BitSetting.VALUE_10;
            }
            else if (CalibrationUse == CalibrationRejectedLEDDisconnect)
            {
                EnumCalibrationUse = BitSetting.VALUE_11;
            }
            else if (CalibrationUse == CalibrationRejectedOtherFailure)
            {
                EnumCalibrationUse = BitSetting.VALUE_12;
            }
            else if (CalibrationUse == CalibrationAcceptedPreviousDeleted)
            {
                EnumCalibrationUse = BitSetting.VALUE_13;
            }

            // A description that does not match any entry, including null, returns 0. That is the
            // same as "Not entered for calibration".
            return (byte)EnumCalibrationUse;
        }

        /// <summary>
        /// This method will return Calibration Use ByteDetails.
        /// </summary>
        /// <param name="btCode">byte</param>
        /// <returns>string</returns>
        public static string GetCalibrationUseDetails(byte btCode)
        {
            // Any code outside 0 to 13 produces "N/A". That text is not accepted back by
            // GetCalibrationUseInfo, which would map it to 0.
            string strCalibraionUse = "N/A";

            // These branches are the reverse of GetCalibrationUseInfo. If a code's text changes,
            // both methods must stay consistent so that the round trip from code to text and back
            // returns the same code.
            if (btCode == 0)
            {
                strCalibraionUse = CalibrationNotEntered;
            }
            else if (btCode == 1)
            {
                strCalibraionUse = CalibrationAccepted;
            }
            else if (btCode == 2)
            {
                strCalibraionUse = CalibrationRejectedSuspicious;
            }
            else if (btCode == 3)
            {
                strCalibraionUse = CalibrationRejectedTooLow;
            }
            else if (btCode == 4)
            {
                strCalibraionUse = CalibrationRejectedTooHigh;
            }
            else if (btCode == 5)
            {
                strCalibraionUse = CalibrationRejectedRateChanging;
            }
            else if (btCode == 6)
            {
                strCalibraionUse = CalibrationRejectedInvalidTime;
            }
            else if (btCode == 7)
            {
                strCalibraionUse = CalibrationRejectedInsufficientData;
            }
            else if (btCode == 8)
            {
                strCalibraionUse = CalibrationRejectedSensorReplacement;
            }
            else if (btCode == 9)
            {
                strCalibraionUse = CalibrationRejectedDropout;
            }
            else if (btCode == 10)
            {
                strCalibraionUse = CalibrationRejectedAutoLink;
            }
            else if (btCode == 11)
            {
                strCalibraionUse = CalibrationRejectedLEDDisconnect;
            }
            else if (btCode == 12)
            {
                strCalibraionUse = CalibrationRejectedOtherFailure;
            }
            else if (btCode == 13)
            {
                strCalibraionUse = CalibrationAcceptedPreviousDeleted;
            }

            return strCalibraionUse;
        }

        /// <summary>
        /// This method will return the Suspicious Sub State text.
        /// </summary>
        /// <param name="btCode">byte</param>
        /// <returns>string</returns>
        public static string GetSuspiciousSubState(byte btCode)
        {
            // The sub-state codes are not listed anywhere, so the code is shown as its number.
            return Convert.ToString(btCode);
        }
    }
}
