namespace Renvozo.Turin.Agent.Utility
{
    /// <summary>
    /// Turns the calibration-use column of a BGM CSV line (the library's calibration-use texts)
    /// into the short note shown with a blood glucose record.
    /// </summary>
    public class CalibrationUseFlagMapper
    {
        private readonly string flagColumn;

        public CalibrationUseFlagMapper(string flagColumn)
        {
            this.flagColumn = flagColumn ?? string.Empty;
        }

        /// <summary>
        /// "Calibration" when the value was used for calibration, "Calibration rejected" when it
        /// was entered for calibration but not used, otherwise empty.
        /// </summary>
        public string getUserFlagString()
        {
            if (flagColumn.StartsWith("Actually used for calibration"))
            {
                return "Calibration";
            }
            if (flagColumn.StartsWith("Entered for calibration"))
            {
                return "Calibration rejected";
            }
            return string.Empty;
        }
    }
}
