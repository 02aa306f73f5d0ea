/*
 * Numeric up-down register whose constructor limits entry to the range 0 through 2047.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMinSensorFieldCurrent : RegisterNumericUpDown
    {
        public PMRMinSensorFieldCurrent(object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 2047;
        }
    }
}
