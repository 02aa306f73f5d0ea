/*
 * Register control that adds nothing to RegisterHexTextBox; all behavior comes from that base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class LRBatteryLogBufferEnd : RegisterHexTextBox
    {

        public LRBatteryLogBufferEnd(object paramArg)
            : base(paramArg)
        {
        }
    }
}
