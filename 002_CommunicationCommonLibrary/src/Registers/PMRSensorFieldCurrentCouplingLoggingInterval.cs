/*
 * Numeric up-down register limited to 1 through 1440 inclusive; the constructor sets both bounds
 * after the base runs.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorFieldCurrentCouplingLoggingInterval : RegisterNumericUpDown
    {
        public PMRSensorFieldCurrentCouplingLoggingInterval(object paramArg)
            : base(paramArg)
        {
            Minimum = 1;
            Maximum = 1440; 
        }
    }
}
