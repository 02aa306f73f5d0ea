/*
 * Text-box register; RegisterTextBox supplies all of its behavior.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPLoggingInterval : RegisterTextBox
    {
        public PMRMEPLoggingInterval(object paramArg) : base(paramArg)
        {
        }
    }
}
