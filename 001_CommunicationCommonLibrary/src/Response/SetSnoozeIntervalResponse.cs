/*
 * Represents the set-snooze-interval reply; the base class alone processes the received TCP
 * message.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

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
