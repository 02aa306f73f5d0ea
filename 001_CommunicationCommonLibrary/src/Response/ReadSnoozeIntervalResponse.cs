/*
 * Represents the snooze-interval read reply; all handling of the TCP message stays in the base
 * class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class ReadSnoozeIntervalResponse : ResponseBase, IResponse
    {
        public ReadSnoozeIntervalResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }
    }
}
