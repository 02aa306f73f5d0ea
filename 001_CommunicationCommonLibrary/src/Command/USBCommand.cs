/*
 * Declares the reader and transmitter control commands that CommandFactory creates by ID. Only
 * PingReaderCommand changes framing: it builds its header from a fresh CommandHeader rather than
 * the instance's own. The other classes just forward their CommandID to CommandBase and use its
 * GetCommandBytes, and any payload comes from AddField calls made before framing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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

        /// <summary>
        /// The frame layout matches CommandBase's: 0x55, length, header, body, then CRC.
        /// </summary>
        public override byte[] GetCommandBytes()
        {
            List<byte> commandPacket = new List<byte>();
            UInt16 checkSum = 0;
            UInt16 commandLength = 0;
            // The local header copies only the CommandID, so its session key bytes come from a new
            // SessionKey rather than this.cmdHeader.sessionKey.
            CommandHeader cmdHeader = new CommandHeader();
            cmdHeader.CommandID = this.cmdHeader.CommandID;
            
            
            //Calculate total command length
            commandLength = (UInt16)(this.cmdHeader.GetBytes().Length + commandBytes.Count);

            //form the whole command
            commandPacket.AddRange(Helper.GetMessageLengthBytes(commandLength));
            // The length above was taken from this.cmdHeader while these bytes come from the local
            // header. Both are one byte as long as SessionKey returns an empty array.
            commandPacket.AddRange(cmdHeader.GetBytes());
            commandPacket.AddRange(commandBytes);

            //Generate CRC
            checkSum = TransmitterHelper.GetCRC(commandPacket.ToArray(), commandPacket.Count);
            // The two CRC bytes cover length, header and body only.
            commandPacket.AddRange(BitConverter.GetBytes(checkSum));

            // Inserted after the CRC, so 0x55 is outside both the checksum and the length.
            commandPacket.Insert(0, 0x55);

            return commandPacket.ToArray();
        }
    }

    /// <summary>
    /// Adds nothing to CommandBase; this class exists so its CommandID maps to a distinct type.
    /// </summary>
    public class LinkReaderToSensorCommand : CommandBase, ICommand
    {
        public LinkReaderToSensorCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class ResetReaderCommand : CommandBase, ICommand
    {
        public ResetReaderCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class ClearErrorFlagsCommand : CommandBase, ICommand
    {
        public ClearErrorFlagsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class StartSelfTestSequenceCommand : CommandBase, ICommand
    {
        public StartSelfTestSequenceCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }

    }
    public class ReadAllAvailableSensorIdsCommand : CommandBase, ICommand
    {
        public ReadAllAvailableSensorIdsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    /// <summary>
    /// The constructor adds no fields; any date or time payload must be appended with AddField
    /// before framing.
    /// </summary>
    public class SetCurrentReaderDateTimeUsbCommand : CommandBase, ICommand
    {
        public SetCurrentReaderDateTimeUsbCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class ReadCurrentDateTimeCommand : CommandBase, ICommand
    {
        public ReadCurrentDateTimeCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class ShutdownCommand : CommandBase, ICommand
    {
        public ShutdownCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class RestoreFactoryDefaultsCommand : CommandBase, ICommand
    {
        public RestoreFactoryDefaultsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
    public class EraseLogsCommand : CommandBase, ICommand
    {
        public EraseLogsCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }

    /// <summary>
    /// SyncTransmitterGetCommand and SyncTransmitterSetCommand differ only by the CommandID the
    /// factory passes in.
    /// </summary>
    public class SyncTransmitterGetCommand : CommandBase, ICommand
    {
        public SyncTransmitterGetCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }

    public class SyncTransmitterSetCommand : CommandBase, ICommand
    {
        public SyncTransmitterSetCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }

    public class UnlockTransmitterCommand : CommandBase, ICommand
    {
        public UnlockTransmitterCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }

    public class DiagnosticModeEnterCommand : CommandBase, ICommand
    {
        public DiagnosticModeEnterCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }

    /// <summary>
    /// Like the other plain commands, this one sends a body only if fields were added before
    /// GetCommandBytes.
    /// </summary>
    public class DiagnosticModeExitCommand : CommandBase, ICommand
    {
        public DiagnosticModeExitCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {
        }
    }
}
