#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read First and last Patient event Data Record Numbers Command.
    /// </summary>
    public class ReadFirstandLastPatientEventDataRecordNumbersCommand:CommandBase,ICommand
    {
                   /// <summary>
        /// Initializes a new instance of the ReadFirstandLastPatientEventDataRecordNumbersCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFirstandLastPatientEventDataRecordNumbersCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
