/*
 * Represents the set-glucose-threshold reply, with all message handling left to the base class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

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
