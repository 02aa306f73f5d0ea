/*
 * Numeric up-down register whose constructor sets Minimum to 0 and Maximum to 2047.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorFieldCurrentThreshold : RegisterNumericUpDown
    {
        public PMRSensorFieldCurrentThreshold(object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 2047;
        }
    }
}
