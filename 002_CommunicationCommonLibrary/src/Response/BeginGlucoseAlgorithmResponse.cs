/*
 * Hands the received TCPMessage straight to ResponseBase; this type reads no body fields of its
 * own.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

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
