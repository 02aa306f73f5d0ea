/*
 * Numeric up-down register keeping whatever limits the base constructor sets.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRVibrationPatternDelay : RegisterNumericUpDown
    {
        public PMRVibrationPatternDelay(object paramArg)
            : base(paramArg)
        {
        }
    }
}
