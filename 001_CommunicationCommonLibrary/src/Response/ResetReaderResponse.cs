/*
 * Represents the reader's reset reply; ResponseBase parses the message and GetResponseBytes
 * returns its rebuilt frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ResetReaderResponse : ResponseBase, IResponse
    {
        public ResetReaderResponse(TCPMessage tcpMessage) : base(tcpMessage) { }
        
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
