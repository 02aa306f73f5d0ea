/*
 * Defines no fields; the constructor only forwards the TCPMessage to ResponseBase for its
 * processing.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WriteSingleMiscEventRecordResponse : ResponseBase, IResponse
    {
        public WriteSingleMiscEventRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
