/*
 * Command registered for CMD_READ_EARLIEST_AND_MOST_RECENT_DATES_SENSOR_GLUCOSE_RECORD; it only
 * passes its ID to CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadEarliestandMostRecentDatesSensorGluRecordCommand : CommandBase, ICommand
    {
        public ReadEarliestandMostRecentDatesSensorGluRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
