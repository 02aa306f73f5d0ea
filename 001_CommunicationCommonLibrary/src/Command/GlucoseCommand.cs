/*
 * Declares the sensor glucose read commands. Each class only passes its CommandID to CommandBase
 * and inherits its framing and field handling unchanged. They exist as distinct types so
 * CommandFactory can map each glucose CommandID to a named class.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// The single CommandID constructor is required, since CommandFactory creates these classes
    /// through Activator with exactly that argument.
    /// </summary>
    public class ReadMostRecentSensorGluMeasShortCommand : CommandBase, ICommand
    {
        public ReadMostRecentSensorGluMeasShortCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    public class ReadSingleSensorGluDataRecordCommand : CommandBase, ICommand
    {
        public ReadSingleSensorGluDataRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    public class ReadMostRecentSensorGluMeasLongCommand : CommandBase, ICommand
    {
        public ReadMostRecentSensorGluMeasLongCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    /// <summary>
    /// Any body bytes, such as record numbers, have to be appended with the inherited AddField
    /// before GetCommandBytes. The frame is built from whatever commandBytes holds at that moment.
    /// </summary>
    public class ReadAllSensorGluMeasInARecordNumberRangeCommand : CommandBase, ICommand
    {
        public ReadAllSensorGluMeasInARecordNumberRangeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    public class ReadAllSensorGluMeasInARecordNumberRangeLongCommand : CommandBase, ICommand
    {
        public ReadAllSensorGluMeasInARecordNumberRangeLongCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    public class ReadLogSensorGluValuesStoredDatesCommand : CommandBase, ICommand
    {
        public ReadLogSensorGluValuesStoredDatesCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    /// <summary>
    /// Declaring ICommand here is what lets the `as ICommand` cast in CommandFactory return this
    /// object rather than null.
    /// </summary>
    public class ReadFirstandLastSensorGluRecordNumbersByDateCommand : CommandBase, ICommand
    {
        public ReadFirstandLastSensorGluRecordNumbersByDateCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }

    public class ReadEarliestandMostRecentDatesSensorGluRecordCommand : CommandBase, ICommand
    {
        public ReadEarliestandMostRecentDatesSensorGluRecordCommand(CommandID paramCommandId)
            : base(paramCommandId)
        { }
    }
}
