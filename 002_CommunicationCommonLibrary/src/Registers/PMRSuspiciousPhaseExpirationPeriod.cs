/*
 * Numeric up-down register lifting Maximum to 65535 while keeping whatever Minimum the base chose.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSuspiciousPhaseExpirationPeriod : RegisterNumericUpDown
    {
        public PMRSuspiciousPhaseExpirationPeriod(object paramArg) : base(paramArg)
        {
            this.Maximum = 65535;
        }
    }
}
