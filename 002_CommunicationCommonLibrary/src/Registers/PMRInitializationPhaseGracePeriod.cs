/*
 * Numeric up-down register whose only change is Maximum = 65535.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRInitializationPhaseGracePeriod : RegisterNumericUpDown
    {
        public PMRInitializationPhaseGracePeriod(object paramArg) : base(paramArg)
        {
            this.Maximum = 65535;
        }
    }
}
