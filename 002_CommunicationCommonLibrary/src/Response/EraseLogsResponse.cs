/*
 * Passes the TCPMessage to ResponseBase unchanged; this type interprets no body bytes.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class EraseLogsResponse : ResponseBase, IResponse
    {
        public EraseLogsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
