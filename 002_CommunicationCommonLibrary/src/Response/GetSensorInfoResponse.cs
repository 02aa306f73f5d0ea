/*
 * Relies entirely on ResponseBase for the received TCPMessage; no payload fields are read here.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class GetSensorInfoResponse : ResponseBase, IResponse
    {
        public GetSensorInfoResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
