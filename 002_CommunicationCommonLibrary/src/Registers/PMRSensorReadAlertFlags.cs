/*
 * Combo-box register whose empty constructor only hands paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorReadAlertFlags : RegisterComboBox
    {
        public PMRSensorReadAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
