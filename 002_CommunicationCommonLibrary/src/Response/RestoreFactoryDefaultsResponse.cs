/*
 * Passes the TCPMessage straight to ResponseBase; this type defines no payload fields and parses
 * nothing.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class RestoreFactoryDefaultsResponse : ResponseBase, IResponse
    {
        public RestoreFactoryDefaultsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
