/*
 * Combo-box register adding no fields or overrides to the RegisterComboBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorReplacementStatusAlarmAlertFlags : RegisterComboBox
    {
        public PMRSensorReplacementStatusAlarmAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
