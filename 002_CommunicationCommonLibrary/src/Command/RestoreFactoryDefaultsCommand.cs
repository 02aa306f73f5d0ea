/*
 * Command that CommandFactory creates for CMD_RESTORE_FACTORY_DEFAULTS; it only passes its ID to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class RestoreFactoryDefaultsCommand : CommandBase, ICommand
    {
        public RestoreFactoryDefaultsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
