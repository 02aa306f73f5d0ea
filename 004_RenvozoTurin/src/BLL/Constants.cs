namespace Renvozo.Turin.BLL

{
    /// <summary>

    /// Constants definition.

    /// </summary>

    public static class Constants

    {
        //Conversion factor
        public const double MmolConvFactor = 0.05549389567147614;

        /// <summary>
        /// Multiplier between stored insulin values and display units, e.g. a stored 250 is 2.5
        /// units.
        /// </summary>
        public const double InsulinFactor = 100.0;

        //Min and Max values 
        public const double MinGlucose = 1;
        public const double MaxGlucose = 1000;
        /// <summary>
        /// Sentinel stored in place of a glucose, insulin, carb or exercise value outside its
        /// Min/Max range.
        /// </summary>
        public const int MaskedGlucose = 0xFFFF;   //65535 for glucose, insulin, carb & exercise out of range
        public const double MinInsulin = 0;
        public const double MaxInsulin = 30000;
        public const double MinMeal = 0.0;
        public const double MaxMeal = 300;
        public const double MinExercise = 0;
        public const double MaxExercise = 300;

        /// <summary>
        /// Round-trip timestamp format with millisecond precision, e.g. 2000-01-31 13:05:09.250.
        /// </summary>
        public const string CSVDatetimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    };
}
