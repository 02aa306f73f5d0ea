/*
 * Serializes a response header as the session-key bytes followed by the response ID as one byte.
 * Since SessionKey yields no bytes, the result is a single byte whose value is the low eight bits
 * of ResponseID.
 */
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class ResponseHeader : ICommandField
    {
        #region ICommandField Members

        public ResponseID ResponseID
        {
            get; set;
        }

        public byte[] GetBytes()
        {
            List<byte> responseBytes = new List<byte>();

            // SK goes first
            responseBytes.AddRange(sessionKey.GetBytes());
            responseBytes.Add((byte)ResponseID);

            return responseBytes.ToArray();
        }

        #endregion

        public SessionKey sessionKey = new SessionKey();
    }
}
