#region NameSpaces.

using System;
using System.Text;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

#endregion

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Test Commands common implementation class.
    /// </summary>
    public class TestCommandsBytes:CommandBase,ICommand
    {  
               /// <summary>
        /// Initializes a new instance of the TestCommandsBytes class.
        /// </summary>
        /// <param name="paramCommandId"> Identifies the Command.</param>
        /// <param name="testCommand"> Identifies the DCMD.</param>
        public TestCommandsBytes(CommandID paramCommandId,CommandTest testCommand):base(paramCommandId)
        {
            // The test sub-command byte is added here in the constructor, so it is always the
            // first payload byte. Any field added later follows it.
            this.AddField(Convert.ToByte(testCommand), CommandFieldType.SingleByteField);
        }
	
		/// <summary>
		/// Adds the field / fields to the existing command.
		/// </summary>
		/// <param name="value">Value of the Field.</param>
		/// <param name="fieldType">Type of the Field.</param>
		public override void AddField(object value, CommandFieldType fieldType)
		{
			// This override only forwards to the base. Fields land after the sub-command byte, in
			// call order.
			base.AddField(value, fieldType);
		}

        /// <summary>
        /// Adds the field / fields to the existing command.
        /// </summary>
        /// <param name="byteArray">Value of the field / fields being added.</param>
        public override void AddField(byte[] byteArray)
        {
            // Raw bytes are appended as-is after any earlier fields. No length prefix is added for
            // them here.
            base.AddField(byteArray);
        }

        /// <summary>
        /// Gets the bytes representation of the command.
        /// </summary>
        /// <returns>Bytes representation of the command.</returns>
        public byte[] GetTestCommandsBytes()
        {		
            // Frame layout is 0x55, then the length, header, payload and CRC. The list is built
            // without the 0x55 byte first, so the CRC can be computed over the rest.
            List<byte> lstCommand = new List<byte>();

            // Both values are filled in below; zero is only a placeholder until then.
            ushort messageLength = 0;
            ushort crc = 0;
            // A fresh header is built that carries only the command ID. Any other header state set
            // on cmdHeader is not sent.
            CommandHeader cmdHeader2 = new CommandHeader();
            // This is always CMD_TEST for the wrapper commands, because they construct this object
            // with that ID.
            cmdHeader2.CommandID = cmdHeader.CommandID;

            // The length counts the header and payload but not the length bytes, the CRC or 0x55.
            // For example, a 2-byte header with the sub-command byte plus two field bytes gives 2
            // + 3 = 5. This assumes cmdHeader2 encodes to the same size as cmdHeader.
            messageLength = (ushort)(cmdHeader.GetBytes().Length + commandBytes.Count);

            //Build the command bytes [insert sequentially].
            lstCommand.AddRange(Helper.GetMessageLengthBytes(messageLength));
            // The bytes come from cmdHeader2, while the length above was measured from cmdHeader.
            // The two must stay the same size.
            lstCommand.AddRange(cmdHeader2.GetBytes());
            // The payload starts with the sub-command byte added by the constructor.
            lstCommand.AddRange(commandBytes);

            //Calculate Crc for all the Bytes so far in the Array.
            crc = CommunicationCommonLibrary.Connection.TransmitterHelper.GetCRC(lstCommand.ToArray(), lstCommand.Count);

            //Add the CRC to the Command.
            lstCommand.AddRange(BitConverter.GetBytes(crc));

            //Insert the Header Byte.
            lstCommand.Insert(0, (byte)0x55);

            //return the command bytes.
            return lstCommand.ToArray();
        }
        
    }
}
