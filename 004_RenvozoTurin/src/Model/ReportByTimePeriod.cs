/*
 * Report row with one column per time period of the day plus a totals column. It is held in a
 * string array and a parallel nullable-double array, and its named properties map to fixed slots.
 */
namespace Renvozo.Turin.Model
{
    public class ReportByTimePeriod
    {
        /// <summary>
        /// Totals sits at index 7, so each array holds 8 entries, with slots 0 to 6 being
        /// PreBreakfast through Sleep.
        /// </summary>
        public const int TotalsColumn = 7;

        /// <summary>
        /// Constructor for ReportByTimePeriod.
        /// </summary>
        public ReportByTimePeriod()
        {
            Id = 0;
            Calculation = "";
            TimePeriod = new string[TotalsColumn + 1]; //plus 1 for totals
            TimePeriodValue = new double?[TotalsColumn + 1]; //plus 1 for totals

            // The loop runs to TotalsColumn inclusive, giving all 8 slots an empty label and a
            // zero value.
            for (int i = 0; i <= TotalsColumn; i++)
            {
                TimePeriod[i] = "";
                TimePeriodValue[i] = 0;
            }
        }

        public int Id { get; set; }
        public string Calculation { get; set; }
        public double?[] TimePeriodValue { get; set; }
        /// <summary>
        /// Replacing this array with one of fewer than 8 entries makes the named properties past
        /// its end throw IndexOutOfRangeException.
        /// </summary>
        public string[] TimePeriod { get; set; }

        /// <summary>
        /// Each property below is a view on one TimePeriod slot, so setting it changes the array in
        /// place. TimePeriodValue has no named accessors and is read by index.
        /// </summary>
        public string PreBreakfast
        {
            get { return TimePeriod[0]; }
            set { TimePeriod[0] = value; }
        }

        public string PostBreakfast
        {
            get { return TimePeriod[1]; }
            set { TimePeriod[1] = value; }
        }

        public string PreLunch
        {
            get { return TimePeriod[2]; }
            set { TimePeriod[2] = value; }
        }

        public string PostLunch
        {
            get { return TimePeriod[3]; }
            set { TimePeriod[3] = value; }
        }

        public string PreDinner
        {
            get { return TimePeriod[4]; }
            set { TimePeriod[4] = value; }
        }

        public string PostDinner
        {
            get { return TimePeriod[5]; }
            set { TimePeriod[5] = value; }
        }

        public string Sleep
        {
            get { return TimePeriod[6]; }
            set { TimePeriod[6] = value; }
        }

        public string Totals
        {
            get { return TimePeriod[7]; }
            set { TimePeriod[7] = value; }
        }
    }
}
