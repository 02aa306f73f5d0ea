/*
 * Hands the TCPMessage to ResponseBase without change; this response type defines and parses no
 * payload fields.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class ReadGlucoseRatePredictResponse : ResponseBase, IResponse
    {
        public ReadGlucoseRatePredictResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
