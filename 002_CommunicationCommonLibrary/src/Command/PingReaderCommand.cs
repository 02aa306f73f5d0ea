/*
 * Builds the framed ping message: a 0x55 start byte, then the length, header and payload, and
 * finally a CRC over everything except the start byte.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Command
{
    public class PingReaderCommand : CommandBase, ICommand
    {
        public PingReaderCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }

        public override Byte[] GetCommandBytes()
        {
            
            List<Byte> pingCommand = new List<Byte>();
            UInt16 messageLength=0, crc = 0x00;
            CommandHeader cmdHeader_local = new CommandHeader();
            cmdHeader_local.CommandID = cmdHeader.CommandID;
            // The length counts the header and payload only, not the length field or the CRC.
            messageLength = (UInt16)((cmdHeader.GetBytes().Length) + commandBytes.Count);
	        pingCommand.AddRange(Helper.GetMessageLengthBytes(messageLength));
	        // A fresh header carries only the ID, so it brings a new, empty session key.
	        pingCommand.AddRange(cmdHeader_local.GetBytes());
	        pingCommand.AddRange(commandBytes);
            crc = TransmitterHelper.GetCRC(pingCommand.ToArray(),pingCommand.Count);
            pingCommand.AddRange(BitConverter.GetBytes(crc));
            // Inserted after the CRC is computed, so the start byte stays outside it.
            pingCommand.Insert(0, 0x55);
	        return pingCommand.ToArray();        
        }



    }
}
