/*
 * Register control with no behavior of its own; reading, display and export all come from
 * RegisterHexTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class LRSensorGlucoseDataLogBufferStart : RegisterHexTextBox
    {

        public LRSensorGlucoseDataLogBufferStart(object paramArg)
            : base(paramArg)
        {
        }
    }
}
