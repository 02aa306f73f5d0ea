using System;
using System.Linq;
using System.Linq.Expressions;
using Renvozo.Turin.Model.Attributes;
using Renvozo.Turin.Utility;

namespace Renvozo.Turin.Model.Enumerations
{
    public static class TurinEnumerations
    {
        /// <summary>
        /// DEFINES ALL POSSIBLE VALUES OF DAYS OF THE WEEK IN A BITMASK;
        /// USED IN SERVICES
        /// </summary>
        public static byte AllDaysOfTheWeek()
        {
            // Sets day bits 1 to 7. The byte cast keeps only bits 1 to 8, so day values must stay
            // within 1 to 8.
            return (byte)BitMask.GetBitMask(
                DayOfTheWeek.Sunday,
                DayOfTheWeek.Monday,
                DayOfTheWeek.Tuesday,
                DayOfTheWeek.Wednesday,
                DayOfTheWeek.Thursday,
                DayOfTheWeek.Friday,
                DayOfTheWeek.Saturday).Mask;
        }


        /// <summary>
        /// DEFINES ALL POSSIBLE VALUES OF EVENT TYPES IN A BITMASK;
        /// USED IN SERVICES
        /// </summary>
        public static short AllEventTypes()
        {
            // Combines eleven event-type bits. The short cast keeps all 15 usable bits, so each
            // value must be within 1 to 15 and unboxable as int.
            return (short)BitMask.GetBitMask(
                EventType.Alarms,
                EventType.Exercise,
                EventType.GlucoseBG,
                EventType.GlucoseCGM,
                EventType.GlucoseManual,
                EventType.Control,
                EventType.Insulin,
                EventType.Meals,
                EventType.Health,
                EventType.Calibration,
                EventType.Note).Mask;
        }


        /// <summary>
        /// DEFINES ALL POSSIBLE VALUES OF TIME PERIODS IN A BITMASK;
        /// USED IN SERVICES
        /// </summary>
        public static byte AllTimePeriods()
        {
            // Combines time-period bits into a byte, so each value must stay within 1 to 8.
            return (byte)BitMask.GetBitMask(
                TimePeriod.PreBreakfast,
                TimePeriod.PostBreakfast,
                TimePeriod.PreLunch,
                TimePeriod.PostLunch,
                TimePeriod.PreDinner,
                TimePeriod.PostDinner,
                TimePeriod.Sleep).Mask;
        }


        /// <summary>
        /// Computed once from the enum when the class first loads. A new InsulinType member is
        /// picked up automatically.
        /// </summary>
        public static readonly int MaxInsulinTypeValue = System.Enum.GetValues(typeof(InsulinType)).Cast<InsulinType>().Max(e => (int)e);

    }
}
