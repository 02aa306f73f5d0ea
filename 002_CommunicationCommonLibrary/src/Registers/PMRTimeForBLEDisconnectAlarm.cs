/*
 * Numeric up-down register accepting 0 through 1440 inclusive, so zero is allowed here.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTimeForBLEDisconnectAlarm : RegisterNumericUpDown
    {
        public PMRTimeForBLEDisconnectAlarm(object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 1440;
        }
    }
}
