/*
 * Forwards the received TCPMessage to ResponseBase; this response type parses no body bytes of its
 * own.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class SetPatientInfoUsbResponse : ResponseBase, IResponse
    {
        public SetPatientInfoUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
