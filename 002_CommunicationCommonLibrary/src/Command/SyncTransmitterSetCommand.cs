/*
 * Command created for CMD_SYNC_SET; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class SyncTransmitterSetCommand : CommandBase, ICommand
    {
        public SyncTransmitterSetCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
