/*
 * Numeric up-down register that keeps the base class's limits unchanged.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRInitializationPhasePoints : RegisterNumericUpDown
    {
        public PMRInitializationPhasePoints(object paramArg) : base(paramArg)
        {
        }
    }
}
