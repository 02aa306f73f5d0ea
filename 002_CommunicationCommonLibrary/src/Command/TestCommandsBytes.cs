using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    /// <summary>
    /// Frames a test command as: acknowledge byte, two length bytes, header, data, then a two-byte
    /// CRC over the length, header and data.
    /// </summary>
    public class TestCommandsBytes : CommandBase, ICommand
    {
        #region constructor

        //
        //constructor
        //
        public TestCommandsBytes(CommandID paramCommandId, CommandTest testCommand)
            : base(paramCommandId)
        {
            // The sub-command code is always the first data byte, so fields added later follow it.
            this.AddField(Convert.ToByte(testCommand), CommandFieldType.SingleByteField);
        }

        #endregion

        #region overriden public method
        //
        //AddField
        //
        public override void AddField(object value, CommandFieldType fieldType)
        {
            // Fields are appended after the sub-command byte in call order.
            base.AddField(value, fieldType);
        }

        /// <summary>
        /// Appends the raw bytes after any fields already added; order on the wire follows call
        /// order.
        /// </summary>
        public override void AddField(byte[] byteArray)
        {
            base.AddField(byteArray);
        }
        #endregion

        #region public methods

        //
        //GetTestCommandsBytes 
        //

        public byte[] GetTestCommandsBytes()
        {
            //create a list to hold the message bytes
            List<byte> masterByteList = new List<byte>();

            //for CRC
            ushort crc = 0x0;

            //for length
            ushort totalLength = 0;

            // create new header
            CommandHeader cmdHeader2 = new CommandHeader();
            // Only the command ID is copied into the new header, so other header settings on
            // cmdHeader do not reach the output.
            cmdHeader2.CommandID = cmdHeader.CommandID;
            //First calcualte the total length of the  command bytes (header length, command bytes) 
            totalLength = (ushort)(cmdHeader.GetBytes().Length + commandBytes.Count);

            //tl(2) + hd(3) + data(all byte array) + crc(2) = total.
            //2 first bytes header for message length
            masterByteList.AddRange(Helper.GetMessageLengthBytes(totalLength));

            //3
            masterByteList.AddRange(cmdHeader2.GetBytes());

            //Data
            masterByteList.AddRange(commandBytes);

            //Calculate CRC "TotalLength CmdResponseHeader CommmandBytes"
            //calculate CRC to verify that the data was transfered without any corruption
            crc = TransmitterHelper.GetCRC(masterByteList.ToArray<byte>(), masterByteList.Count);

            //for transmission convert the crc unit to bytes
            masterByteList.AddRange(System.BitConverter.GetBytes(crc));
            // The acknowledge byte goes in last at index 0, so it sits before the length and is
            // outside both the length and the CRC.
            masterByteList.Insert(0, (byte)0x55);

            // Example: 1 data byte gives 1 + 2 + 3 + 1 + 2 = 9 bytes in all.
            return masterByteList.ToArray<byte>();
        }

        #endregion
    }
}
