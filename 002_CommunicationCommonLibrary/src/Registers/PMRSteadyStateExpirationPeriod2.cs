/*
 * Numeric up-down register that raises Maximum to 65535, leaving Minimum as the base sets it.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSteadyStateExpirationPeriod2 : RegisterNumericUpDown
    {
        public PMRSteadyStateExpirationPeriod2(object paramArg) : base(paramArg)
        {
            this.Maximum = 65535;
        }
    }
}
