/*
 * Builds the bytes for the CMD_SYSTEM_TEST_READ_NBYTE test command. A TestCommandsBytes builder,
 * set up with CMD_TEST and that subcommand, receives every added field and produces the bytes.
 */
using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logging;
namespace CommunicationCommonLibrary.Command
{
    public class ReadNRawBytesTestCommand : CommandBase, ICommand
    {
        /// <summary>
        /// Both constructors create this builder, so it is never null once an instance exists.
        /// </summary>
        TestCommandsBytes testCommandObj;
        
        public ReadNRawBytesTestCommand():base()
        {
           testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_READ_NBYTE);
        }

        /// <summary>
        /// paramCommandId reaches only the base class, and the builder still uses CMD_TEST.
        /// </summary>
        public ReadNRawBytesTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_READ_NBYTE);
        }

        public override void AddField(Object value, CommandFieldType fieldType)
        {
            testCommandObj.AddField(value, fieldType);
        }

        public override void AddField(byte[] byteArray)
        {
            testCommandObj.AddField(byteArray);
        }

        public override byte[] GetCommandBytes()
        {
            return testCommandObj.GetTestCommandsBytes();
        }
    }
}
