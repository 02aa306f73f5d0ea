#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Simulate Begin Glucose Algo Command.
    /// </summary>
    public class ProcessDataBeginGlucoseAlgo : CommandBase, ICommand
    {
        /// <summary>
        /// All fields and framing go through this inner test command. The base-class header and
        /// fields are never used for the output.
        /// </summary>
        private TestCommandsBytes testCommandObj = null;

        /// <summary>
        /// Initializes a new instance of the ProcessDataBeginGlucoseAlgo class.
        /// </summary>
        public ProcessDataBeginGlucoseAlgo()
            : base()
        {
            // The parameterless form builds the same CMD_TEST frame as the other constructor. Both
            // leave the inner command identical.
            this.testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO);
        }

        /// <summary>
        /// Initializes a new instance of the ProcessDataBeginGlucoseAlgo class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ProcessDataBeginGlucoseAlgo(CommandID paramCommandId)
            : base(paramCommandId)
        {
            // The paramCommandId only reaches the base header, which is not used for the output.
            // The bytes are always CMD_TEST with this sub-command.
            this.testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_PROCESS_DATA_BEGIN_GLUCOSE_ALGO);
        }

		/// <summary>
		/// Adds the field / fields to the existing command.
		/// </summary>
		/// <param name="value">Value of the Field.</param>
		/// <param name="fieldType">Type of the Field.</param>
		public override void AddField(object value, CommandFieldType fieldType)
		{
           // Fields go to the inner test command, after its sub-command byte, in call order.
           this.testCommandObj.AddField(value, fieldType);
		}

		/// <summary>
		/// Adds the field / fields to the existing command.
		/// </summary>
		/// <param name="byteArray">Value of the field / fields being added.</param>
		public override void AddField(byte[] byteArray)
		{
            // Raw bytes are appended to the inner command's payload, after any earlier fields.
            this.testCommandObj.AddField(byteArray);
		}

		/// <summary>
		/// Gets the bytes representation of the command.
		/// </summary>
		/// <returns>Bytes representation of the command.</returns>
		public override byte[] GetCommandBytes()
		{
            // The test framing is used here: 0x55, length, header, payload and CRC.
            return this.testCommandObj.GetTestCommandsBytes();
		}      
    }
}
