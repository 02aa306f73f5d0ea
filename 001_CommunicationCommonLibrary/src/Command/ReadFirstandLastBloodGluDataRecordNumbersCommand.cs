#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read First and last blood glucose Record Numbers Command.
    /// </summary>
    public class ReadFirstandLastBloodGluDataRecordNumbersCommand:CommandBase,ICommand
    {
                /// <summary>
        /// Initializes a new instance of the ReadFirstandLastBloodGluDataRecordNumbersCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFirstandLastBloodGluDataRecordNumbersCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
       
    }
}
