/*
 * Builds the activate-alarm test command by handing all field storage and framing to an inner
 * TestCommandsBytes preset with CMD_TEST and the activate-alarm sub-code. Fields added here follow
 * that sub-code byte in call order, and GetCommandBytes returns the inner object's framed bytes.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;


namespace CommunicationCommonLibrary.Command
{
    public class ActivateAlarmCommand : CommandBase, ICommand
    {
        private TestCommandsBytes testCommandObj = null;

        #region constructor

        //
        //constructor
        //
        public ActivateAlarmCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_ACTIVATE_ALARM);        
        }

        /// <summary>
        /// The given ID goes only to this object's base header, which the forwarding overrides here
        /// do not read, so the returned frame still carries CMD_TEST.
        /// </summary>
        public ActivateAlarmCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_ACTIVATE_ALARM);         
        }

        #endregion

        #region #overriden public method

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
            return (testCommandObj.GetTestCommandsBytes());
        }


        #endregion

    }
}
