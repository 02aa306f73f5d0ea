/*
 * Command created for CMD_DIAGNOSTIC_MODE_EXIT; it only passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    
    public class DiagnosticModeExitCommand : CommandBase, ICommand
    {
        public DiagnosticModeExitCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }


}
