/*
 * Passes the TCPMessage unchanged to ResponseBase; this type defines no fields and interprets no
 * body bytes.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class SetSnoozeIntervalResponse : ResponseBase, IResponse
    {
        public SetSnoozeIntervalResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
