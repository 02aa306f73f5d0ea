/*
 * Command that CommandFactory creates for CMD_READ_SINGLE_SENSOR_GLUCOSE_ALERT_RECORD; it only
 * hands its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Command
{
    public class ReadSingleAlarmAlertRecordCommand : CommandBase, ICommand
    {
        public ReadSingleAlarmAlertRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
