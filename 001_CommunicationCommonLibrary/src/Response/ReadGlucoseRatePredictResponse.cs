/*
 * Represents the glucose rate-prediction reply and relies only on the base class for parsing.
 */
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
