/*
 * Represents the glucose-threshold read reply; nothing beyond the base class parses the received
 * message.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class ReadGlucoseThresholdResponse : ResponseBase, IResponse
    {
       
        public ReadGlucoseThresholdResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }
    }
}
