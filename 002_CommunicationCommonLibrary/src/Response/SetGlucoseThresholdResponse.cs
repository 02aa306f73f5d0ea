/*
 * Hands the received TCPMessage to ResponseBase unchanged; no body fields are read by this type.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class SetGlucoseThresholdResponse : ResponseBase, IResponse
    {
        public SetGlucoseThresholdResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
