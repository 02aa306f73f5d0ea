/*
 * Numeric up-down register keeping whatever limits the base constructor sets.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRDailyCalibrationPhasePoints : RegisterNumericUpDown
    {
        public PMRDailyCalibrationPhasePoints(object paramArg)
            : base(paramArg)
        {
        }
    }
}
