/*
 * Represents the reader's ping reply; ResponseBase extracts the response ID and payload, and
 * GetResponseBytes returns the base frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class PingReaderResponse : ResponseBase, IResponse
    {
        public PingReaderResponse(TCPMessage tcpMessage) : base(tcpMessage) { }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
