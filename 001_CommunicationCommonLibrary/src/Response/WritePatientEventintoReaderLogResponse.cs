/*
 * Adds no parsing; the constructor forwards the TCPMessage to ResponseBase and nothing else.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WritePatientEventintoReaderLogResponse : ResponseBase, IResponse
    {
        public WritePatientEventintoReaderLogResponse(TCPMessage tcpMessage)
            : base((tcpMessage))
        {
        }
    }
}
