#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Logger;
using CommunicationCommonLibrary.Connection; 
#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Write Single Byte Serial Flash Register Command.
    /// </summary>
    public class WriteSingleByteSerialFlashRegisterCommand : CommandBase, ICommand
    {  
            /// <summary>
        /// Initializes a new instance of the WriteSingleByteSerialFlashRegisterCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public WriteSingleByteSerialFlashRegisterCommand(CommandID paramCommandId)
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
			// This override only forwards to the base. Fields are appended in call order, so
			// callers must add them in the order the device expects.
			base.AddField(value, fieldType);
		}
		/// <summary>
		/// Gets the bytes representation of the command.
		/// </summary>
		/// <returns>Bytes representation of the command.</returns>
		public override byte[] GetCommandBytes()
		{
			// The framing comes entirely from CommandBase. Nothing is added here beyond the fields
			// already added.
			return base.GetCommandBytes();
		}
	}      
    
}
