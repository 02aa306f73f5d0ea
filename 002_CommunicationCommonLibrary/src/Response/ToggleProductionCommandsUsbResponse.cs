/*
 * Forwards the received TCPMessage unchanged to ResponseBase; this type adds no fields and reads
 * no body bytes.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class ToggleProductionCommandsUsbResponse : ResponseBase, IResponse
    {
        public ToggleProductionCommandsUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
