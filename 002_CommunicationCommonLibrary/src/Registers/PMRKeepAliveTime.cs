/*
 * Text-box register relying wholly on RegisterTextBox for reading and writing.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRKeepAliveTime : RegisterTextBox
    {
        public PMRKeepAliveTime(object paramArg) : base(paramArg)
        {
        }
    }
}
