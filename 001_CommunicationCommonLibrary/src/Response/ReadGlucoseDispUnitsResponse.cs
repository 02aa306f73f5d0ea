/*
 * Represents the glucose display-units reply; the base class handles the whole message.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    class ReadGlucoseDispUnitsResponse : ResponseBase, IResponse
    {
        public ReadGlucoseDispUnitsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }

    }
}
