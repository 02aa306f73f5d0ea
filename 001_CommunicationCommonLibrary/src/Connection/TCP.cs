using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Connection
{
    /// <summary>
    /// This static class provides methods for use in formatting a byte array
    /// as a TCP transmission and also for parsing TCP Transmission back into
    /// its component first.
    /// The class also provides defintion of fields within a TCP Transmission packet.
    /// 
    /// Description of TCP Message Fields
    /// The basic message structure is 
    /// 
    /// 0x55 <MessageLength> | Sync - indicates start of a TCP Message. Size may depend on mode - USB or T31
    ///                        MessageLength - Total Size of a transmission including SYNC and length itself. Size may depend on mode - USB or T31
    ///                        Rest of message body
    ///                        
    /// This is Extended to provide session awareness in Messages. 
    /// This is done by the Session management application on both ends by adding it
    /// the beginning of a message. Details of different fields in an extended message are given below.
    /// 0x55 <MessageLength> | Sync - indicates start of a TCP Message
    ///                        MessageLength - Total Size of a transmission including SYNC and length itself.
    ///                        SessionKey - Optional - T31 - 2Bytes, USB - NA
    ///                        MessageIndex - USB - 2 Bytes, T31 - 1 Byte(Within a session packet indexing always starts from 1)
    ///                        Rest of message body
    ///                        
    /// </summary>
    public static class TCP
    {
        #region Class Constants
        /// <summary>
        /// First byte that must be received to mark the start of a TCP Transmission
        /// </summary>
        public const byte SYNC = 0x55;
        /// <summary>
        /// Maximum size of a TCP Transmission
        /// </summary>
        public static int MAX_MSG_SIZE = LibrayGlobals.MODE == "USB" ? UInt16.MaxValue : 255;
        /// <summary>
        /// Fixed at 1024 bytes regardless of link mode.
        /// </summary>
        public const int MEMORY_BLOCK_SIZE = 1024;

        /// <summary>
        /// Zero offset and zero size mean these constants reserve no session key bytes.
        /// </summary>
        public const int SessionKeyOffset = 0;
        public const int SessionKeySize = 0;

        /// <summary>
        /// The message index occupies the first byte, so the body starts right after it at offset
        /// 1.
        /// </summary>
        public const int MessageIdOffset = 0;
        public const int MessageIdSize = 1;

        public const int MessageBytesOffset = 1;

        /// <summary>
        /// Two bytes, matching the ushort CRC field in TCPMessage.
        /// </summary>
        public const int CRCSize = 2;

        /// <summary>
        /// Values depend on the link mode: USB sets 0x40 for single and 0xC0 for multiple messages,
        /// other modes 0x00 and 0x80. Both multiple-message values have the top bit set.
        /// </summary>
        public static byte SINGLE_MSG_SESSION_INFO = LibrayGlobals.MODE == "USB" ? (byte)0x40 : (byte)0x00;
        public static byte MULTIPLE_MSG_SESSION_INFO = LibrayGlobals.MODE == "USB" ? (byte)0xC0 : (byte)0x80;

        /// <summary>
        /// Size of the Byte with TCP SYNC Start of a TCP Transmission
        /// </summary>
        public static int SyncSize = 1;

        /// <summary>
        /// Size of the field in the TCP Transmission which specifies the Message Length
        /// </summary>
        public static int MessageLenSize = LibrayGlobals.MODE == "USB" ? 2 : 1; 
        #endregion
    }

    /// <summary>
    /// This class provides a model for a TCP Transmission (For a description of the fields in a TCP Trasnmission
    /// see the Description in the class TCP
    /// </summary>
    public class TCPMessage
    {
        /// <summary>
        /// TCP Marker for the start of a TCP transmission
        /// </summary>
        public byte syncByte = 0;
        /// <summary>
        /// The Total number of bytes in a TCP transmission (excluding the SYNC and message length byte itself)
        /// </summary>
        public ushort messageLength = 0;
        /// <summary>
        /// The actual payload of the TCP transmission
        /// </summary>
        public List<byte> messageBody = new List<byte>();
        /// <summary>
        /// CRC for the transmission (Considered as two bytes).
        /// </summary>
        public ushort CRC = 0;

        /// <summary>
        /// Leaves every field zero and the body empty; callers fill them.
        /// </summary>
        public TCPMessage()
        {

        }

        /// <summary>
        /// Copies the body into a new list, so later edits to either message's body do not affect
        /// the other.
        /// </summary>
        public TCPMessage (TCPMessage paramTCPMessage)
        {
            this.syncByte = paramTCPMessage.syncByte;
            this.messageLength = paramTCPMessage.messageLength;
            // Throws if the source body is null.
            this.messageBody.AddRange(paramTCPMessage.messageBody.ToArray());
            this.CRC = paramTCPMessage.CRC;
        }
    }
}
