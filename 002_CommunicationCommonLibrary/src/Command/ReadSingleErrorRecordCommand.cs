/*
 * Defines a command made only of a constructor; CommandBase handles its ID, fields and
 * serialization.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadSingleErrorRecordCommand : CommandBase, ICommand
    {
        #region constructor

        //
        //constructor
        //
        public ReadSingleErrorRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
        #endregion

    }
}
