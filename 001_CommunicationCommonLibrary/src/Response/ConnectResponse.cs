/*
 * Holds a connect reply; ResponseBase splits off the response ID and payload and rebuilds the
 * frame.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ConnectResponse : ResponseBase, IResponse
    {
        public ConnectResponse(TCPMessage tcpMessage) : base(tcpMessage) { }
    }
}
