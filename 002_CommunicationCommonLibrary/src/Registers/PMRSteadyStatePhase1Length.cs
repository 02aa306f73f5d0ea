/*
 * Numeric up-down register whose constructor caps Maximum at 255 and keeps the base Minimum.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSteadyStatePhase1Length : RegisterNumericUpDown
    {
        public PMRSteadyStatePhase1Length(object paramArg) : base(paramArg)
        {
            this.Maximum = 255;
        }
    }
}
