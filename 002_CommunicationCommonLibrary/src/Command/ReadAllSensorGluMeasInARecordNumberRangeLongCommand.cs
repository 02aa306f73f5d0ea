/*
 * Command registered for the long-format sensor glucose record-range read; it adds nothing to
 * CommandBase.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ReadAllSensorGluMeasInARecordNumberRangeLongCommand : CommandBase, ICommand
    {
        public ReadAllSensorGluMeasInARecordNumberRangeLongCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
    }
}
