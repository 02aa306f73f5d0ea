/*
 * Turns numeric patient-event codes into display labels for insulin type, meal, intensity, health
 * event type and health event severity. Each lookup method runs a switch over the numbers of a
 * private enum and returns the matching label field, or "N/A" for any number with no case. The
 * methods keep no state between calls, so they can be called in any order. The ushort lookups
 * accept any value without failing. The string lookups parse their text first and let parse errors
 * reach the caller.
 */
using System;

namespace CommunicationCommonLibrary.Common
{
    public static class CommonPatientEvent
    {
        #region private static string variables for Insulin
        /// <summary>
        /// Insulin labels, chosen by GetInsulinType through the matching InsulinTypes number; the
        /// text here is exactly what the caller gets back.
        /// </summary>
        static string RapidActingInsulin = "Rapid-acting";

        static string ShortActingInsulin = "Short-acting";

        static string IntermediateActingInsuling = "Intermediate-acting";

        static string LongActingInsulin = "Long-acting";

        static string Mixed7030Insulin = "Mixed 70/30";

        static string Mixed5050Insulin = "Mixed 50/50";

        static string Mixed7525Insulin = "Mixed 75/25";

        static string OtherInsulin = "Other";
        #endregion

        /// <summary>
        /// These numbers are the codes callers pass in. The switch cases cast them to ushort, so
        /// renumbering a member changes which code maps to which label.
        /// </summary>
        private enum InsulinTypes
        {
            RapidActing = 0,

            ShortActing = 1,

            IntermediateActing = 2,

            LongActing = 3,

            Mixed7030 = 4,

            Mixed5050 = 5,

            Mixed7525 = 6,

            Other = 7
        }
        #region private string variables for Meal

        static string Breakfast = "Breakfast";

        static string Lunch = "Lunch";

        static string Dinner = "Dinner";


        static string Snack = "Snack";
        #endregion

        /// <summary>
        /// Meal codes 0 to 3. GetMealType returns "N/A" for any code outside this range.
        /// </summary>
        private enum MealTypes
        {
            Breakfast = 0,

            Lunch = 1,

            Dinner = 2,

            Snack = 3
        }
        #region private string variables for Intensity
        /// <summary>
        /// Low, Medium and High are used by both GetIntensityLevel and GetHealthEventSeverity, so
        /// editing one of these labels changes the text of both lookups.
        /// </summary>
        static string Low = "Low";

        static string Medium = "Medium";

        static string High = "High";
        #endregion

        /// <summary>
        /// The numbering matches SeverityTypes, so a given code gets the same label whether it is
        /// read as an intensity or as a severity.
        /// </summary>
        private enum IntensityTypes
        {
            Low = 0,

            Medium = 1,

            High = 2,
        }

        #region private string variables for Health
        static string Normal = "Normal";

        static string CoughCold = "Cough/Cold";

        static string SoreThroat = "Sore Throat";

        static string Tired = "Tired";

        static string Stress = "Stress";

        static string Fever = "Fever";

        static string Flu = "Flu";

        static string MenstrualPeriod = "Menstrual Period";

        static string NauseaVomiting = "Nausea/Vomiting";

        static string Diarrhea = "Diarrhea";

        static string Allergy = "Allergy";

        static string Earache = "Earache";

        static string Infection = "Infection";

        static string Dizzy = "Dizzy";

        static string Alcohol = "Alcohol";

        static string LowSymptoms = "Low Symptoms";

        static string HighSymptoms = "High Symptoms";

        /// <summary>
        /// The health label "Other" is a separate field from OtherInsulin even though the text is
        /// the same, so the two can be changed independently.
        /// </summary>
        static string Other = "Other";
        #endregion

        /// <summary>
        /// Health codes run without gaps from 0 to 17. A new member needs both a label field and a
        /// case in GetHealthEventType, otherwise its code falls through to "N/A".
        /// </summary>
        private enum HealthTypes
        {

            Normal = 0,

            CoughCold = 1,

            SoreThroat = 2,

            Tired = 3,

            Stress = 4,

            Fever = 5,

            Flu = 6,

            MenstrualPeriod = 7,

            NauseaVomiting = 8,

            Diarrhea = 9,

            Allergy = 10,

            Earache = 11,

            Infection = 12,

            Dizzy = 13,

            Alcohol = 14,

            LowSymptoms = 15,

            HighSymptoms = 16,

            Other = 17
        }

        private enum SeverityTypes
        {
            Low = 0,

            Medium = 1,

            High = 2,
        }

        /// <summary>
        /// Switches on the ushort directly, with no parsing. For example, 4 returns "Mixed 70/30",
        /// while 8 or any higher value returns "N/A".
        /// </summary>
        public static string GetInsulinType(ushort btCode)
        {
            string str = "";
            // The cases are the InsulinTypes numbers 0 to 7 cast to ushort, and every number
            // outside them goes to the default branch.
            switch (btCode)
            {
                case (ushort)InsulinTypes.RapidActing:
                    str = RapidActingInsulin;
                    break;

                case (ushort)InsulinTypes.ShortActing:
                    str = ShortActingInsulin;
                    break;

                case (ushort)InsulinTypes.IntermediateActing:
                    str = IntermediateActingInsuling;
                    break;

                case (ushort)InsulinTypes.LongActing:
                    str = LongActingInsulin;
                    break;

                case (ushort)InsulinTypes.Mixed7030:
                    str = Mixed7030Insulin;
                    break;

                case (ushort)InsulinTypes.Mixed5050:
                    str = Mixed5050Insulin;
                    break;

                case (ushort)InsulinTypes.Mixed7525:
                    str = Mixed7525Insulin;
                    break;

                case (ushort)InsulinTypes.Other:
                    str = OtherInsulin;
                    break;

                default:
                    str = "N/A";
                    break;
            }

            return str;
        }

        public static string GetMealType(ushort btCode)
        {

            string str = "";
            // Convert.ToUInt16 on a value that is already a ushort returns it unchanged, so this
            // behaves like switching on btCode itself. For example, 3 gives "Snack" and 9 gives
            // "N/A".
            switch (Convert.ToUInt16(btCode))
            {
                case (ushort)MealTypes.Breakfast:
                    str = Breakfast;
                    break;

                case (ushort)MealTypes.Lunch:
                    str = Lunch;
                    break;

                case (ushort)MealTypes.Dinner:
                    str = Dinner;
                    break;

                case (ushort)MealTypes.Snack:
                    str = Snack;
                    break;

                default:
                    str = "N/A";
                    break;
            }

            return str;
        }

        /// <summary>
        /// The code arrives as text and is parsed before the switch. "2" gives "High" and "5" gives
        /// "N/A". A null string converts to 0, which gives "Low". Non-numeric text throws
        /// FormatException, and values below 0 or above 65535 throw OverflowException. None of
        /// these are caught here.
        /// </summary>
        public static string GetIntensityLevel(string btCode)
        {
            string str = "";
            // Only parsed values 0, 1 and 2 have a case. Any other value that parses successfully
            // returns "N/A" and does not throw.
            switch (Convert.ToUInt16(btCode))
            {
                case (ushort)IntensityTypes.Low:
                    str = Low;
                    break;

                case (ushort)IntensityTypes.Medium:
                    str = Medium;
                    break;

                case (ushort)IntensityTypes.High:
                    str = High;
                    break;

                default:
                    str = "N/A";
                    break;
            }

            return str;
        }

        /// <summary>
        /// Parses the text the same way as GetIntensityLevel, so a null string maps to 0, "Normal".
        /// For example, "17" gives "Other", "18" gives "N/A", and "abc" throws FormatException.
        /// </summary>
        public static string GetHealthEventType(string btCode)
        {
            string str = "";
            switch (Convert.ToUInt16(btCode))
            {
                case (ushort)HealthTypes.Normal:
                    str = Normal;
                    break;

                case (ushort)HealthTypes.CoughCold:
                    str = CoughCold;
                    break;

                case (ushort)HealthTypes.SoreThroat:
                    str = SoreThroat;
                    break;

                case (ushort)HealthTypes.Tired:
                    str = Tired;
                    break;

                case (ushort)HealthTypes.Stress:
                    str = Stress;
                    break;

                case (ushort)HealthTypes.Fever:
                    str = Fever;
                    break;

                case (ushort)HealthTypes.Flu:
                    str = Flu;
                    break;

                case (ushort)HealthTypes.MenstrualPeriod:
                    str = MenstrualPeriod;
                    break;

                case (ushort)HealthTypes.NauseaVomiting:
                    str = NauseaVomiting;
                    break;

                case (ushort)HealthTypes.Diarrhea:
                    str = Diarrhea;
                    break;

                case (ushort)HealthTypes.Allergy:
                    str = Allergy;
                    break;

                case (ushort)HealthTypes.Earache:
                    str = Earache;
                    break;

                case (ushort)HealthTypes.Infection:
                    str = Infection;
                    break;

                case (ushort)HealthTypes.Dizzy:
                    str = Dizzy;
                    break;

                case (ushort)HealthTypes.Alcohol:
                    str = Alcohol;
                    break;

                case (ushort)HealthTypes.LowSymptoms:
                    str = LowSymptoms;
                    break;

                case (ushort)HealthTypes.HighSymptoms:
                    str = HighSymptoms;
                    break;

                case (ushort)HealthTypes.Other:
                    str = Other;
                    break;

                // Codes that parse but are above 17 reach this branch and return "N/A".
                default:
                    str = "N/A";
                    break;
            }

            return str;
        }

        /// <summary>
        /// Uses the same three label fields as GetIntensityLevel. Under identical parsing rules,
        /// "1" returns "Medium" and "3" returns "N/A".
        /// </summary>
        public static string GetHealthEventSeverity(string btCode)
        {
            string str = "";
            switch (Convert.ToUInt16(btCode))
            {
                case (ushort)SeverityTypes.Low:
                    str = Low;
                    break;

                case (ushort)SeverityTypes.Medium:
                    str = Medium;
                    break;

                case (ushort)SeverityTypes.High:
                    str = High;
                    break;

                default:
                    str = "N/A";
                    break;
            }

            return str;
        }

    }
}
