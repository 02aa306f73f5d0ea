/*
 * Register control that adds nothing to RegisterHexTextBox; its constructor only passes paramArg
 * on to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class LRSensorGlucoseDataLogBufferEnd : RegisterHexTextBox
    {

        public LRSensorGlucoseDataLogBufferEnd(object paramArg)
            : base(paramArg)
        {
        }
    }
}
