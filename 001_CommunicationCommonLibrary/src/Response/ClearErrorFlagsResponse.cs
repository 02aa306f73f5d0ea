/*
 * Wraps the reader's reply to a clear-error-flags request; the constructor hands the message to
 * ResponseBase for parsing, and GetResponseBytes returns the base frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ClearErrorFlagsResponse : ResponseBase, IResponse
    {
        public ClearErrorFlagsResponse(TCPMessage tcpMessage) : base(tcpMessage) { }
      
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
