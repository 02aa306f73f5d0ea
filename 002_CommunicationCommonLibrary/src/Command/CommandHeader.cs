/*
 * Builds the header that precedes a command's payload: the session-key bytes followed by the
 * command ID as one byte.
 */
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class SessionKey : ICommandField
    {
        #region ICommandField Members

        public byte[] GetBytes()
        {
            List<byte> cmdBytes = new List<byte>();
            // Always returns an empty array, so a header gets no session-key bytes.
            return cmdBytes.ToArray();
        }

        #endregion
    }

    public class CommandHeader : ICommandField
    {
        #region ICommandField Members

        public CommandID CommandID
        {
            get; set;
        }

        public byte[] GetBytes()
        {
            List<byte> cmdBytes = new List<byte>();
            cmdBytes.AddRange(sessionKey.GetBytes());
            // The cast keeps only the low eight bits of the ID's numeric value.
            cmdBytes.Add((byte)CommandID);

            return cmdBytes.ToArray();
        }

        #endregion

        public SessionKey sessionKey = new SessionKey();
    }
}
