#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the BLE Bond Command.
    /// </summary>
    public class BLEBondCommand : CommandBase, ICommand
    {
        /// <summary>
        /// All fields and framing go through this inner test command. The base-class header and
        /// fields are never used for the output.
        /// </summary>
        private TestCommandsBytes testCommandObj = null;

        /// <summary>
        /// Initializes a new instance of the BLEBondCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public BLEBondCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
            // The frame is always CMD_TEST with the BLE bond sub-command, whatever paramCommandId
            // is passed.
            this.testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_BLE_BOND);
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
            // The test framing is used here instead of the base GetCommandBytes.
            return this.testCommandObj.GetTestCommandsBytes();
		}
       
    }
}
