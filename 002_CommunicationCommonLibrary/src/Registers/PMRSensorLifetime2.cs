/*
 * A RegisterTextBox register with no overrides, built from paramArg alone.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorLifetime2 : RegisterTextBox
    {
        public PMRSensorLifetime2(object paramArg) : base(paramArg) { }
    }
}
