/*
 * Command created for CMD_READ_FIRST_AND_LAST_GLUCOSE_ALERT_RECORD_NOS; it only passes its ID to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadFirstandLastAlarmAlertRecordCommand : CommandBase, ICommand
    {
        public ReadFirstandLastAlarmAlertRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
