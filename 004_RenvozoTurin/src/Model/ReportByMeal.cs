/*
 * Report row with one column per meal plus a totals column, kept in a string array and a parallel
 * nullable-double array whose named properties read and write fixed slots.
 */
namespace Renvozo.Turin.Model
{
    public class ReportByMeal
    {
        /// <summary>
        /// Index of the totals slot, so both arrays hold TotalsColumn + 1 = 5 entries, with slots 0
        /// to 3 being the meals.
        /// </summary>
        public const int TotalsColumn = 4;

        /// <summary>
        /// Constructor for ReportByMeal.
        /// </summary>
        public ReportByMeal()
        {
            Id = 0;
            Calculation = "";
            TimePeriod = new string[TotalsColumn + 1]; //plus 1 for totals
            TimePeriodValue = new double?[TotalsColumn + 1]; //plus 1 for totals

            // Fills every slot, so a new row shows empty labels and zero values rather than nulls.
            for (int i = 0; i <= TotalsColumn; i++)
            {
                TimePeriod[i] = "";
                TimePeriodValue[i] = 0;
            }
        }

        public int Id { get; set; }
        public string Calculation { get; set; }
        /// <summary>
        /// Both arrays have public setters, and assigning a shorter array makes the named
        /// properties past its end throw IndexOutOfRangeException, e.g. Totals on a 4-entry array.
        /// </summary>
        public double?[] TimePeriodValue { get; set; }
        public string[] TimePeriod { get; set; }

        /// <summary>
        /// These properties reach only TimePeriod text, while TimePeriodValue is read by index.
        /// </summary>
        public string Breakfast
        {
            get { return TimePeriod[0]; }
            set { TimePeriod[0] = value; }
        }

        public string Lunch
        {
            get { return TimePeriod[1]; }
            set { TimePeriod[1] = value; }
        }

        public string Dinner
        {
            get { return TimePeriod[2]; }
            set { TimePeriod[2] = value; }
        }

        public string Snack
        {
            get { return TimePeriod[3]; }
            set { TimePeriod[3] = value; }
        }

        public string Totals
        {
            get { return TimePeriod[4]; }
            set { TimePeriod[4] = value; }
        }
    }
}
