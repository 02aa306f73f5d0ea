using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Collects body fields and frames them as: start byte 0x55, message length, header, body, CRC.
    /// </summary>
    public class CommandBase : ICommand
    {
        public CommandHeader cmdHeader = new CommandHeader();
        /// <summary>
        /// Body bytes are kept in the order AddField is called.
        /// </summary>
        protected List<byte> commandBytes = new List<Byte>();

        /// <summary>
        /// Constructor for generic command payload
        /// </summary>
        public CommandBase()
        {
        }

        /// <summary>
        /// Constructor for receive Packet
        /// identify response packet base on command id
        /// </summary>
        /// <param name="paramCommandId">The command ID</param>
        public CommandBase(CommandID paramCommandId)
        {
            this.cmdHeader.CommandID = paramCommandId;
        }

        /// <summary>
        /// Add command field from commandfactory based on the type
        /// </summary>
        /// <param name="value">The actual value</param>
        /// <param name="fieldType">Type of the command field as defined in enum</param>
        public virtual void AddField(object value, CommandFieldType fieldType)
        {
            // value.ToString() is called on value, so a null value throws NullReferenceException.
            ICommandField cmdField = null;
            
            // Get the command from the factory based on the type
            cmdField = CommandFieldFactory.GetCommandField(value.ToString(),fieldType);

            // Convert the field to bytes
            this.commandBytes.AddRange(cmdField.GetBytes());
        }

        /// <summary>
        /// Add command field as byte array
        /// </summary>
        /// <param name="byteArray">Command field in byte array.</param>        
        public virtual void AddField(byte[] byteArray)
        {
            commandBytes.AddRange(byteArray);
        }

        /// <summary>
        /// Get the command byte array
        /// </summary>
        /// <returns>The framed command bytes</returns>
        public virtual byte[] GetCommandBytes()
        {
            List<byte> finalCommandBytes = new List<byte>();

            ushort messageLength = 0;
            ushort arrayCRC = 0;

            // The length counts only the header and body. The length field, CRC and start byte are
            // not included.
            messageLength = (ushort)(this.cmdHeader.GetBytes().Length + this.commandBytes.Count);

            //Construct the command here
            finalCommandBytes.AddRange(Helper.GetMessageLengthBytes(messageLength));                 // Message Length
            finalCommandBytes.AddRange(cmdHeader.GetBytes());                                // Add command Header
            finalCommandBytes.AddRange(commandBytes);                                        // Add Command Body

            // The CRC covers the length, header and body. It is taken before the start byte is
            // inserted, so 0x55 is never part of the CRC.
            arrayCRC = TransmitterHelper.GetCRC(finalCommandBytes.ToArray(), 
                                                finalCommandBytes.Count);
            // The CRC bytes follow BitConverter's machine byte order.
            finalCommandBytes.AddRange(BitConverter.GetBytes(arrayCRC));                      // Add Checksum

            // The start byte is inserted last, at index 0, so that it stays out of the CRC.
            finalCommandBytes.Insert(0, 0x55);		                                        // Add Start Byte 

            return finalCommandBytes.ToArray();
        }
    }

}
