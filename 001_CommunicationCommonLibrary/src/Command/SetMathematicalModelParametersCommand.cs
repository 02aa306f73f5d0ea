#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Logger;
#endregion


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Set Mathematical Model Parameters Command.
    /// </summary>
    public class SetMathematicalModelParametersCommand:CommandBase,ICommand
    {
        /// <summary>
        /// Initializes a new instance of the SetMathematicalModelParametersCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public SetMathematicalModelParametersCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
