namespace Renvozo.Turin.Model
{
    /// <summary>
    /// Filter criteria to be passed to report queries.
    /// </summary>
    public class DrillDownFilter
    {
        /// <summary>
        /// Constructor for DrillDownFilter.
        /// </summary>
        public DrillDownFilter()
        {
            // Defaults mean no filter. A value of 0 is the "not set" marker for event type, time
            // period and sub type, and hidden rows are not singled out.
            SourceReport = null;
            FilterEventType = 0;
            FilterTimePeriod = 0;
            FilterSubType = 0;
            FilterHiddenOnly = false;
        }

        /// <summary>
        /// The ID of the report that is using the drill down model.
        /// </summary>
        public string SourceReport { get; set; }

        /// <summary>
        /// The event type to filter on.
        /// </summary>
        public int FilterEventType { get; set; }

        /// <summary>
        /// The time period to filter on.
        /// </summary>
        public int FilterTimePeriod { get; set; }

        /// <summary>
        /// The sub event type to filter on.
        /// </summary>
        public int FilterSubType { get; set; }

        /// <summary>
        /// If only hidden records should be returned.
        /// </summary>
        public bool FilterHiddenOnly { get; set; }
    }
}
