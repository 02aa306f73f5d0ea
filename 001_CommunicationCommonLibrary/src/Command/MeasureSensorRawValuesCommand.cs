#region NameSpaces.

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Measure Sensor Values Command.
    /// </summary>
    public class MeasureSensorRawValuesCommand:CommandBase,ICommand
    {  
                /// <summary>
        /// Initializes a new instance of the MeasureSensorRawValuesCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public MeasureSensorRawValuesCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
        
    }
}
