/*
 * Hands the TCPMessage to ResponseBase without change; no payload fields are parsed here.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ShutDownResponse : ResponseBase, IResponse
    {
        public ShutDownResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
