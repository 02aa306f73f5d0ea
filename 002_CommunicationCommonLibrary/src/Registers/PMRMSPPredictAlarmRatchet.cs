/*
 * Plain RegisterTextBox register; all behaviour comes from the base class.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMSPPredictAlarmRatchet : RegisterTextBox
    {
        public PMRMSPPredictAlarmRatchet(object paramArg) : base(paramArg) { }
    }
}
