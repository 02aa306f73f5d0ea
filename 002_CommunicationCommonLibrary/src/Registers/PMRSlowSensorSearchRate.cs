/*
 * Numeric up-down register keeping whatever Minimum and Maximum the base sets.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSlowSensorSearchRate : RegisterNumericUpDown
    {
        public PMRSlowSensorSearchRate(object paramArg)
            : base(paramArg)
        {
        }
    }
}
