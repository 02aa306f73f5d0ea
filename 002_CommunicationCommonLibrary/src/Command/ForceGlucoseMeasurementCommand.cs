/*
 * Builds the force-glucose-measurement test command; an inner TestCommandsBytes created with
 * CMD_TEST and this sub-code holds the fields and produces the frame.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;


namespace CommunicationCommonLibrary.Command
{
    public class ForceGlucoseMeasurementCommand : CommandBase, ICommand
    {
        private TestCommandsBytes testCommandObj = null;

        #region constructor

        //
        //constructor
        //
        public ForceGlucoseMeasurementCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            // paramCommandId reaches only the base header, which GetCommandBytes here does not
            // read; the serialized header comes from the inner object's CMD_TEST.
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_FORCE_GLUCOSE_MEASUREMENT);
        }

        #endregion

        #region overriden public method

        //
        //AddField
        //
        public override void AddField(object value, CommandFieldType fieldType)
        {
            testCommandObj.AddField(value, fieldType);
        }

        public override void AddField(byte[] byteArray)
        {
            testCommandObj.AddField(byteArray);
        }

        //
        //GetCommandBytes
        //
        public override byte[] GetCommandBytes()
        {

            // The CRC bytes come from BitConverter, so their byte order follows the machine's
            // endianness.
            return (testCommandObj.GetTestCommandsBytes());
        }
        #endregion

    }
}
