#region NameSpaces.

using System;
using CommunicationCommonLibrary.Util;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Implements the Wake Up Sensor Command.
    /// </summary>
    public class WakeUpSensorCommand : CommandBase, ICommand
    {
        /// <summary>
        /// Initializes a new instance of the WakeUpSensorCommand class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        public WakeUpSensorCommand(CommandID paramCommandId)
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
			// Unlike the test wrappers, this command uses the base framing directly, with the
			// command ID given to the constructor. This override only forwards to the base.
			base.AddField(value, fieldType);
		}

		/// <summary>
		/// Gets the bytes representation of the command.
		/// </summary>
		/// <returns>Bytes representation of the command.</returns>
		public override byte[] GetCommandBytes()
		{
			// The framing comes entirely from CommandBase. No sub-command byte is added.
			return base.GetCommandBytes();
		}
	}
}
