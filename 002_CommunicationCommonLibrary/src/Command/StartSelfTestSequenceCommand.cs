/*
 * Command created for CMD_START_SELF_TEST_SEQUENCE_USB; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class StartSelfTestSequenceCommand : CommandBase, ICommand
    {
        public StartSelfTestSequenceCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
