/*
 * Command created for CMD_SHUTDOWN; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class ShutdownCommand : CommandBase, ICommand
    {
        public ShutdownCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
