/*
 * Command created for CMD_UNLOCK_TX; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    

    public class UnlockTransmitterCommand : CommandBase, ICommand
    {
        public UnlockTransmitterCommand(CommandID paramCommandId) : base(paramCommandId)
        {
        }
    }
}
