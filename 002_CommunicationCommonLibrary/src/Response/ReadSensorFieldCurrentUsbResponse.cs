/*
 * Passes the TCPMessage unchanged to ResponseBase; this response type adds no fields and parses
 * nothing.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class ReadSensorFieldCurrentUsbResponse : ResponseBase, IResponse
    {
        public ReadSensorFieldCurrentUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
