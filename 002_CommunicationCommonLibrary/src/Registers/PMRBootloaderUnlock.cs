/*
 * A RegisterTextBox register with no overrides, built from paramArg alone.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBootloaderUnlock : RegisterTextBox
    {
        public PMRBootloaderUnlock(object paramArg) : base(paramArg) { }
    }
}
