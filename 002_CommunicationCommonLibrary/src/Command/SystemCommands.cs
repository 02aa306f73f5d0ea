/*
 * Builds the byte payloads of system-level commands. Five test command classes each hold a
 * TestCommandsBytes object. Each object is built with CommandID.CMD_TEST and one CommandTest
 * sub-code fixed in the constructor. Their AddField overloads forward every field to that object,
 * and GetCommandBytes returns its serialized bytes, so fields must be added before the bytes are
 * read. ReadHashKeyCommand and SendAnyCommand keep no such object and pass their calls straight to
 * CommandBase.
 */
using CommunicationCommonLibrary.Configuration;
using CommunicationCommonLibrary.Util;

//**************************************************************************
/**
	* \file	 :	SystemCommands.cs
	* \date	 :	26-11-2013
	* \brief	 :	This file contains classes and members related to serializing the parameters of the system
					related commands into byte arrays.
*/
//**************************************************************************


namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// -------------------------------------------------------------------------------
    /// Class  : WriteAlertLogTestCommand
    /// This class serializes the parameters of the system test command that writes the alert log.
    /// </summary>
    public class WriteAlertLogTestCommand : CommandBase, ICommand
    {
        /// <summary>
        /// Holds the sub-command code and all added fields. Both constructors assign it, so it is
        /// set for any instance built through them.
        /// </summary>
        TestCommandsBytes testCommandObj = null;
        public WriteAlertLogTestCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_ALERT);
        }
        /// <summary>
        /// The id given here goes only to CommandBase. The test payload is still built under
        /// CMD_TEST with the write-alert sub-code, whatever value is passed.
        /// </summary>
        public WriteAlertLogTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_ALERT);
        }
        /// <summary>
        /// Fields go to testCommandObj rather than to the base class, so only fields added through
        /// these overloads appear in the bytes this class returns.
        /// </summary>
        public override void AddField(object value, CommandFieldType fieldType)
        {
            testCommandObj.AddField(value, fieldType);
        }
        public override void AddField(byte[] byteArray)
        {
            testCommandObj.AddField(byteArray);
        }
        /// <summary>
        /// Returns the wrapped test command's bytes, bypassing CommandBase's own serialization for
        /// this class.
        /// </summary>
        public override byte[] GetCommandBytes()
        {
            return testCommandObj.GetTestCommandsBytes();
        }
    }
    /// <summary>
    /// Works exactly like WriteAlertLogTestCommand. The only difference is the sub-code, which here
    /// selects the math log write.
    /// </summary>
    public class WriteMathLogTestCommand : CommandBase, ICommand
    {
        TestCommandsBytes testCommandObj = null;
        public WriteMathLogTestCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_MATH_LOG);
        }
        public WriteMathLogTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_MATH_LOG);
        }
        public override void AddField(object value, CommandFieldType fieldType)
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
    /// <summary>
    /// Same wrapping pattern with the read-N-bytes sub-code. Any parameters the command needs reach
    /// the payload only through AddField.
    /// </summary>
    public class ReadNRawBytesTestCommand : CommandBase, ICommand
    {
        TestCommandsBytes testCommandObj = null;
        public ReadNRawBytesTestCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_READ_NBYTE);
        }
        public ReadNRawBytesTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_READ_NBYTE);
        }
        public override void AddField(object value, CommandFieldType fieldType)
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
    /// <summary>
    /// Same wrapping pattern with the write-N-bytes sub-code. Any data to write must be added with
    /// AddField before GetCommandBytes is called.
    /// </summary>
    public class WriteNRawBytesTestCommand : CommandBase, ICommand
    {
        TestCommandsBytes testCommandObj = null;
        public WriteNRawBytesTestCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_NBYTE);
        }
        public WriteNRawBytesTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_WRITE_NBYTE);
        }
        public override void AddField(object value, CommandFieldType fieldType)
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
    /// <summary>
    /// Same wrapping pattern with the selective-reset sub-code. Both constructors build the payload
    /// under CMD_TEST.
    /// </summary>
    public class SelectiveResetTestCommand : CommandBase, ICommand
    {
        TestCommandsBytes testCommandObj = null;
        public SelectiveResetTestCommand()
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_SELECTIVE_RESET);
        }
        public SelectiveResetTestCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_SELECTIVE_RESET);
        }
        public override void AddField(object value, CommandFieldType fieldType)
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
    /// <summary>
    /// Has no parameterless constructor, so a command id must always be given. It keeps no test
    /// payload, and both overrides defer to CommandBase, whose fields and serialization are used
    /// unchanged.
    /// </summary>
    public class ReadHashKeyCommand : CommandBase, ICommand
    {
        public ReadHashKeyCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            
        }
        /// <summary>
        /// The byte-array AddField overload is not overridden here and also falls through to
        /// CommandBase.
        /// </summary>
        public override void AddField(object value, CommandFieldType fieldType)
        {
            base.AddField(value, fieldType);
        }
        public override byte[] GetCommandBytes()
        {
            return base.GetCommandBytes();
        }

    }
    /// <summary>
    /// Generic command where the caller picks any CommandID and supplies every field. Building the
    /// bytes is left entirely to CommandBase.
    /// </summary>
    public class SendAnyCommand : CommandBase, ICommand
    {
        public SendAnyCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
 
        }
        public override void AddField(object value, CommandFieldType fieldType)
        {
            base.AddField(value, fieldType);
        }
        /// <summary>
        /// Returns whatever CommandBase produced from the fields added so far.
        /// </summary>
        public override byte[] GetCommandBytes()
        {
            return base.GetCommandBytes();
        }

    }
}
