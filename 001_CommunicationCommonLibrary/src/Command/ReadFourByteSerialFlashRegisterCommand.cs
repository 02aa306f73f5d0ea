#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Read Four Byte Serial Flash Register Command.
    /// </summary>
    public class ReadFourByteSerialFlashRegisterCommand:CommandBase,ICommand
    {
                 /// <summary>
        /// Initializes a new instance of the ReadFourByteSerialFlashRegisterCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public ReadFourByteSerialFlashRegisterCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
		/// <summary>
		/// Adds the field / fields to the existing command.
		/// </summary>
		/// <param name="value">Value of the Field.</param>
		/// <param name="fieldType">Type of the Field.</param>
		public override void AddField(object value, CommandFieldType fieldType)
		{
			// This override only forwards to the base, so field encoding and order follow
			// CommandBase unchanged.
			base.AddField(value, fieldType);
		}
		/// <summary>
		/// Gets the bytes representation of the command.
		/// </summary>
		/// <returns>Bytes representation of the command.</returns>
		public override byte[] GetCommandBytes()
		{
			// The framing comes entirely from CommandBase. This command adds no bytes of its own.
			return base.GetCommandBytes();
		}
       
    }
}
