/*
 * Command created for CMD_SYNC_GET; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class SyncTransmitterGetCommand : CommandBase, ICommand
    {
        public SyncTransmitterGetCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
