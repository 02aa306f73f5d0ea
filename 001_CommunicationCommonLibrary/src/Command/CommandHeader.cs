/*
 * Supplies the header bytes placed between the length and the body of command and response frames.
 * A header is the session key bytes followed by one ID byte.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Command
{
    public class SessionKey : ICommandField
    {
        /// <summary>
        /// Returns an empty array, so a header is exactly the one ID byte.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> key = new List<byte>();
            return key.ToArray();
        }
    }
    public class CommandHeader : ICommandField
    {
        public SessionKey sessionKey = new SessionKey();
        public CommandID CommandID { get; set; }

        public byte[] GetBytes()
        {
            List<byte> commandHeader = new List<byte>();
            commandHeader.AddRange(sessionKey.GetBytes());
            // The cast keeps only the low 8 bits of the enum value.
            commandHeader.Add((byte)this.CommandID);
            return commandHeader.ToArray();
        }
    }
    /// <summary>
    /// The layout is the same as CommandHeader, but with a ResponseID byte.
    /// </summary>
    public class ResponseHeader : ICommandField
    {
        public SessionKey sessionKey = new SessionKey();
        public ResponseID ResponseID { get; set; }

        public byte[] GetBytes()
        {
            List<byte> commandHeader = new List<byte>();
            commandHeader.AddRange(sessionKey.GetBytes());
            commandHeader.Add((byte)this.ResponseID);
            return commandHeader.ToArray();
        }
    }
}
