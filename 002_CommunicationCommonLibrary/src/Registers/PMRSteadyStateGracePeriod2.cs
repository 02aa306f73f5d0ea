/*
 * Numeric up-down register with Maximum set to 65535 and the base's Minimum kept.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSteadyStateGracePeriod2 : RegisterNumericUpDown
    {
        public PMRSteadyStateGracePeriod2(object paramArg) : base(paramArg)
        {
            this.Maximum = 65535;
        }
    }
}
