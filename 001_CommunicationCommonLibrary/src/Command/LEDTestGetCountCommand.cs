#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the LED Test Get Count Command.
    /// </summary>
    public class LEDTestGetCountCommand : CommandBase, ICommand
    {   
         //Private Fields

        #region

            private TestCommandsBytes testCommandObj = null;

        #endregion                                                                                                                                                   

        //Constructor

        #region

            /// <summary>
            /// Initializes a new instance of the LEDTestGetCountCommand class.
            /// </summary>
            public LEDTestGetCountCommand() 
            {
                // Both constructors build the same CMD_TEST frame with the LED-test-get-count
                // sub-command.
                this.testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_LED_TEST_GET_COUNT);
            }

            /// <summary>
            /// Initializes a new instance of the LEDTestGetCountCommand class.
            /// </summary>
            /// <param name="paramCommandId"> Identifies the Command.</param>
            public LEDTestGetCountCommand(CommandID paramCommandId)
            :base(paramCommandId)
            {
                // The paramCommandId only reaches the unused base header. The output does not
                // depend on it.
                this.testCommandObj = new TestCommandsBytes(CommandID.CMD_TEST, CommandTest.CMD_SYSTEM_TEST_LED_TEST_GET_COUNT);
            }
        #endregion

        #region Helper Methods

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

        #endregion	
    }
}
