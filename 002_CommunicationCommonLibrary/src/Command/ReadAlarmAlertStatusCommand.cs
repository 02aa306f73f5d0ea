/*
 * Command created for CMD_READ_GLUCOSE_ALERTS_AND_STATUS; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadAlarmAlertStatusCommand : CommandBase, ICommand
    {
        public ReadAlarmAlertStatusCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
