/*
 * Command that CommandFactory creates for CMD_DIAGNOSTIC_MODE_ENTER; it only hands its ID to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class DiagnosticModeEnterCommand : CommandBase, ICommand
    {
        public DiagnosticModeEnterCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
