/*
 * Gives the received TCPMessage to ResponseBase as is; this type interprets no body bytes itself.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class ReadSnoozeIntervalResponse : ResponseBase, IResponse
    {
        public ReadSnoozeIntervalResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
