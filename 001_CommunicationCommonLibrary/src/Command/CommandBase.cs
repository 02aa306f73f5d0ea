/*
 * Builds outgoing command frames. Each AddField call serializes a value and appends it to one byte
 * body, in call order and never cleared. GetCommandBytes wraps that body with length bytes, the
 * header and a CRC, then puts 0x55 in front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Command
{
    public class CommandBase
    {
        /// <summary>
        /// Supplies the command ID byte that sits between the length bytes and the body in every
        /// frame.
        /// </summary>
        public CommandHeader cmdHeader = new CommandHeader();
        /// <summary>
        /// Holds body bytes in the order fields were added, so callers must add fields in the order
        /// the frame expects.
        /// </summary>
        protected List<byte> commandBytes = new List<byte>();

        public CommandBase()
        {

        }
        
        public CommandBase(CommandID paramCommandId)
        {
            cmdHeader.CommandID = paramCommandId;
        }

        //Adding fields
        public virtual void AddField(object value, CommandFieldType fieldType)
        {
            // value.ToString() throws NullReferenceException on null; the class
            // CommandFieldFactory picks for fieldType decides how that text becomes bytes.
            ICommandField cmdField = CommandFieldFactory.GetCommandField(value.ToString(), fieldType);
            commandBytes.AddRange(cmdField.GetBytes());
        }
        
        public virtual void AddField(byte[] byteArray)
        {
            commandBytes.AddRange(byteArray);
        }
        
        /// <summary>
        /// The length counts header plus body only. With the one-byte header and a 3-byte body it
        /// is 4, and the UInt16 cast wraps past 65535.
        /// </summary>
        public virtual byte[] GetCommandBytes()
        {
            List<byte> commandPacket = new List<byte>();
            UInt16 checkSum = 0;
            UInt16 commandLength = 0;
            
            //Calculate total command length
            commandLength = (UInt16)(cmdHeader.GetBytes().Length + commandBytes.Count);

            //form the whole command
            commandPacket.AddRange(Helper.GetMessageLengthBytes(commandLength));
            commandPacket.AddRange(cmdHeader.GetBytes());
            commandPacket.AddRange(commandBytes);

            //Generate CRC
            checkSum = TransmitterHelper.GetCRC(commandPacket.ToArray(), commandPacket.Count);
            commandPacket.AddRange(BitConverter.GetBytes(checkSum));

            // This is inserted only after the CRC is computed, so 0x55 is outside both the CRC and
            // the length.
            commandPacket.Insert(0, 0x55);

            return commandPacket.ToArray();
        }
    }
}
