/*
 * Command registered for CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE; it only passes its
 * ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadLogAlarmAlertInRecordNumberRangeCommand : CommandBase, ICommand
    {
        public ReadLogAlarmAlertInRecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
