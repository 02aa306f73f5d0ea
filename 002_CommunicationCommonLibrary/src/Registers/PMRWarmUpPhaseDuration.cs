/*
 * Numeric up-down register with no members beyond its constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRWarmUpPhaseDuration : RegisterNumericUpDown
    {
        public PMRWarmUpPhaseDuration(object paramArg) : base(paramArg)
        {
        }
    }
}
