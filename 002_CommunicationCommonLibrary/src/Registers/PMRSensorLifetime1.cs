/*
 * A text-box register that only passes paramArg on to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorLifetime1 : RegisterTextBox
    {
        public PMRSensorLifetime1(object paramArg) : base(paramArg) { }
    }
}
