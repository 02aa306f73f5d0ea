/*
 * Wraps the begin-glucose-algorithm reply; all parsing is left to the base class, and nothing
 * further is read.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class BeginGlucoseAlgorithmResponse : ResponseBase, IResponse
    {
        public BeginGlucoseAlgorithmResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
